/// <summary>
/// Game scene manager; only the flag that the menu reads is here.
/// </summary>
public class GameManager
{
    //set by the game scene to come back to weapon selection instead of the main menu
    public static bool make_weapon_selection;
}
