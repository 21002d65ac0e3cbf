// The start: does the engine's part for the menu scene, since engine scenes are not written. It
// builds the scene as the inspector wires it, sends Awake and Start, and delivers button presses.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public static class menu_scene
{
    /// <summary>
    /// Creates a named object under parent and sets only its own active flag; activeInHierarchy
    /// also checks every parent. A child of a hidden panel therefore stays invisible to
    /// FindGameObjectWithTag and FindObjectOfType until that panel is shown, even when the child's
    /// own flag is true.
    /// </summary>
    static GameObject add(string name, GameObject parent, bool active = true)
    {
        GameObject temp = new GameObject(name);
        temp.transform.SetParent(parent.transform);
        temp.SetActive(active);
        return temp;
    }

    /// <summary>
    /// Gives a child object a Text component and returns it, so the caller can assign it straight
    /// into a text field.
    /// </summary>
    static Text add_text(string name, GameObject parent)
    {
        return add(name, parent).AddComponent<Text>();
    }

    //the scene, everything under the menu object; panels but the main menu inactive
    public static main_menu_1 build()
    {
        // The canvas is the root of everything built below. Destroying it removes the whole scene
        // from the object list, which the tests' Dispose relies on.
        GameObject canvas = new GameObject("canvas");
        main_menu_1 menu = canvas.AddComponent<main_menu_1>();
        menu.main_menu_panel = add("main_menu_panel", canvas);
        menu.level_selection_panel = add("level_selection_panel", canvas, false);
        menu.setting_menu_panel = add("setting_menu_panel", canvas, false);
        // Each button is tagged with its own name, so it can be looked up by tag. Its Image holds
        // the alpha that the settings tests read. Because the buttons sit under the hidden
        // settings panel, they can only be found once that panel is active.
        foreach (string tag in new[] { "musicOnbtn", "musicOffbtn", "soundOnbtn", "soundOffbtn" })
        {
            GameObject button = add(tag, menu.setting_menu_panel);
            button.tag = tag;
            button.AddComponent<Image>();
        }
        menu.Weapon_Selection = add("Weapon_Selection", canvas, false);
        menu.Weapon_Selection.AddComponent<weapon_selection>().characters =
            new[] { add("character_1", menu.Weapon_Selection), add("character_2", menu.Weapon_Selection) };
        menu.rate_us_panel = add("rate_us_panel", canvas, false);
        menu.adv_panel = add("adv_panel", canvas, false);
        menu.want_to_rate = add("want_to_rate", canvas, false);
        menu.share_panel = add("share_panel", canvas, false);
        menu.close_btn = add("close_btn", canvas);
        menu.anim = new[] { add("weapon_indicator_1", canvas), add("weapon_indicator_2", canvas) };
        menu.coins_text = add_text("coins_text", canvas);
        add("share", canvas).AddComponent<Share>();
        // The tag "ads_obj" is how the menu reaches this object. The ad_network methods are
        // private, so only SendMessage, which binds non-public methods, can call them.
        GameObject ads = add("ads_obj", canvas);
        ads.tag = "ads_obj";
        ads.AddComponent<ad_network>();

        menu.nec_panel = add("nec_panel", canvas, false);
        // The shop is handed the panels it covers, so closing it can restore them.
        nec_selection shop = menu.nec_panel.AddComponent<nec_selection>();
        shop.adv_panel = menu.adv_panel;
        shop.main_menu_panel = menu.main_menu_panel;
        shop.weapon_selection_panel = menu.Weapon_Selection;
        shop.settings_panel = menu.setting_menu_panel;
        // These four arrays are matched by index, three packs each. For example, pack 2 is
        // expected to show "1200" in pack_coins_text_fields[1] and "$1.99" in
        // pack_price_text_fields[1].
        shop.coins_count = new[] { 500, 1200, 3000 };
        shop.buy_prices = new[] { "$0.99", "$1.99", "$3.99" };
        shop.pack_coins_text_fields = new[] { add_text("pack_1_coins", menu.nec_panel), add_text("pack_2_coins", menu.nec_panel), add_text("pack_3_coins", menu.nec_panel) };
        shop.pack_price_text_fields = new[] { add_text("pack_1_price", menu.nec_panel), add_text("pack_2_price", menu.nec_panel), add_text("pack_3_price", menu.nec_panel) };
        // Because show_values sits under nec_panel, FindObjectOfType finds it only while the shop
        // is open, so print shows shop coins only then.
        add("shop_coins", menu.nec_panel).AddComponent<show_values>().value_text = add_text("shop_coins_text", menu.nec_panel);
        return menu;
    }

    //Awake, then Start, on the objects that have them
    public static void start(main_menu_1 menu)
    {
        // Every Awake is sent before any Start, as the engine orders them. SendMessage ignores
        // active flags, so the hidden nec_panel still receives both calls. An object with no
        // receiver gets an error line and the run continues.
        menu.nec_panel.SendMessage("Awake");
        menu.gameObject.SendMessage("Start");
        menu.nec_panel.SendMessage("Start");
    }

    //a button press: a handler of main_menu_1, else of nec_selection, with ":N" for an int
    static void press(main_menu_1 menu, string press)
    {
        // For example, "level_btn_pressed:3" splits into the handler name and "3".
        string[] parts = press.Split(':');
        // DeclaredOnly matches methods on the class itself and none inherited from MonoBehaviour
        // or Object.
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        Component target = menu;
        // main_menu_1 is searched first, so a name declared on both classes goes to main_menu_1
        // and never reaches the shop.
        MethodInfo handler = typeof(main_menu_1).GetMethod(parts[0], flags);
        if (handler == null)
        {
            target = menu.nec_panel.GetComponent<nec_selection>();
            handler = typeof(nec_selection).GetMethod(parts[0], flags);
        }
        if (handler == null)
        {
            System.Console.WriteLine(press + ": no such button, skipped");
            return;
        }

        ParameterInfo[] parameters = handler.GetParameters();
        object[] arguments = null;
        if (parameters.Length > 0 && parameters[0].ParameterType == typeof(int))
        {
            // For example, ":3" becomes the argument 3.
            arguments = new object[] { int.Parse(parts[1]) };
        }
        else if (parameters.Length > 0)
        {
            //the music and sound handlers get their own button, as OnClick hands it
            arguments = new object[] { GameObject.FindGameObjectWithTag(parts[0].Replace("_clicked_on", "Onbtn").Replace("_clicked_off", "Offbtn")) };
        }
        try
        {
            // Invoke wraps anything the handler throws in a TargetInvocationException. Catching it
            // lets the remaining presses still run.
            handler.Invoke(target, arguments);
        }
        catch (TargetInvocationException e)
        {
            //the engine logs a handler's exception and goes on
            System.Console.WriteLine(press + " failed: " + e.InnerException.GetType().Name);
        }
        // Printed after every press, including one that failed.
        print(press, menu);
    }

    //the step, the active panels, the coins texts, the stored music and sound flags
    static void print(string step, main_menu_1 menu)
    {
        // A character is listed only if it, its Weapon_Selection parent and the canvas are all
        // active.
        GameObject[] panels = { menu.main_menu_panel, menu.level_selection_panel, menu.setting_menu_panel, menu.Weapon_Selection,
            menu.rate_us_panel, menu.adv_panel, menu.nec_panel, menu.want_to_rate, menu.share_panel, menu.close_btn };
        var shown = panels.Concat(menu.anim).Concat(menu.Weapon_Selection.GetComponent<weapon_selection>().characters)
            .Where(g => g.activeInHierarchy).Select(g => g.name);
        // This is null while the shop is closed, and then the shop coins part is left out.
        show_values shop_coins = GameObject.FindObjectOfType(typeof(show_values)) as show_values;
        // GetString returns "" for a key never set, so before any settings click the line ends
        // "Music  Sound ".
        System.Console.WriteLine($"{step}: {string.Join(" ", shown)} | coins {menu.coins_text.text}"
            + (shop_coins == null ? "" : $" | shop coins {shop_coins.value_text.text}")
            + $" | Music {PlayerPrefs.GetString("Music")} Sound {PlayerPrefs.GetString("Sound")}");
    }

    //key=N arguments first: stored ints, or the flags the game scene and the release set; then presses
    static void Main(string[] args)
    {
        int i = 0;
        // Arguments are read as key=value until the first one without '='; every later argument is
        // a press. For example, "total_coins=250 play_btn_presssed" stores 250, then presses play.
        // Values must parse as int, and for the two flags only 1 means true.
        for (; i < args.Length && args[i].Contains('='); i++)
        {
            string[] pair = args[i].Split('=');
            int value = int.Parse(pair[1]);
            if (pair[0] == "make_weapon_selection")
                GameManager.make_weapon_selection = value == 1;
            else if (pair[0] == "dev_release")
                read_date.dev_release = value == 1;
            else
                PlayerPrefs.SetInt(pair[0], value);
        }
        // Prefs and flags are set before build and start, so Start reads them.
        main_menu_1 menu = build();
        start(menu);
        print("Start", menu);
        for (; i < args.Length; i++)
        {
            press(menu, args[i]);
        }
    }
}
