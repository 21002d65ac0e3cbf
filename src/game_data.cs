/// <summary>
/// Game data shared between scenes: the level picked in the menu, which the game scene reads.
/// </summary>
public class game_data
{
    //one instance for the whole run, so it outlives a scene
    public static readonly game_data Instance = new game_data();

    //level picked in level selection
    public int level_no;

    public int get_level_no()
    {
        return level_no;
    }
}
