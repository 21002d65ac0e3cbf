using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Coin shop panel. Fills pack amount and price texts from the inspector arrays and, on OK,
/// restores whatever it covered.
/// </summary>
public class nec_selection : MonoBehaviour 
{
    //if the main menu is active or not
    public GameObject adv_panel;
    public GameObject main_menu_panel;

    //Values
    public int[] coins_count;
    public string[] buy_prices;

    //sets for text fields
    public Text[] pack_coins_text_fields;
    public Text[] pack_price_text_fields;

    //value for item no.2
    public static int pack_one_coins;

    //the gameobject that activate or deactivates the extra characters
    public GameObject weapon_selection_panel;
    public GameObject settings_panel;

    //to track who prev panel was
    GameObject prev_panel;

    //ads game object
    GameObject ads_obj;

    void Start()
    {
        assign_values();
        ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
    }

    /// <summary>
    /// Fills texts before the first frame; Start fills them again.
    /// </summary>
    void Awake()
    {
        assign_values();
    }

    //onclick event pressed for nec
    public void ok_pressed()
    {
        if (main_menu_panel != null)
        {
            // The ad panel comes back only when the main menu is the panel underneath.
            if (main_menu_panel.activeInHierarchy == true)
            {
                if (adv_panel != null)
                {
                    adv_panel.SetActive(true);
                }
            }
        }
        

        if(weapon_selection_panel.activeInHierarchy)
        {
            // Characters reappear only if settings is not also open over weapon selection.
            if(settings_panel.activeInHierarchy==false)
                weapon_selection_panel.SendMessage("make_character_enable");
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// in ios after purchasing the value is not showing to overcoem it lets show it again
    /// </summary>
    void show_val()
    {
        // Refreshes every active show_values in the scene.
        show_values[] temparray;
        temparray = GameObject.FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values temp in temparray)
        {
            temp.show();
        }
    }

    /// <summary>
    /// from which panel nec was opened will assign it
    /// </summary>
    /// <param name="setter_obj"></param>
    public void set_prev_panel(GameObject setter_obj)
    {
        prev_panel = setter_obj;
    }

    //process to assign values to texts
    public void assign_values()
    {
        // coins_count and buy_prices need at least as many entries as their text fields, or
        // indexing throws.
        for (int i = 0; i < pack_coins_text_fields.Length; i++)
        {
            pack_coins_text_fields[i].text = coins_count[i].ToString();
        }

        for (int i = 0; i < pack_price_text_fields.Length; i++)
        {
            pack_price_text_fields[i].text = buy_prices[i];
        }

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
    }
}
