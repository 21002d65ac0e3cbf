using UnityEngine;

/// <summary>
/// Weapon selection panel; holds its extra characters, hidden while the coin shop is over it.
/// </summary>
public class weapon_selection : MonoBehaviour
{
    public GameObject[] characters;

    //coin shop opened
    public void make_character_disable()
    {
        foreach (GameObject temp in characters)
        {
            temp.SetActive(false);
        }
    }

    //coin shop closed
    public void make_character_enable()
    {
        foreach (GameObject temp in characters)
        {
            temp.SetActive(true);
        }
    }
}
