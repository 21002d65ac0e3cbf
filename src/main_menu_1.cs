/*
 * Drives the main menu scene: Start restores the saved mute flags, the coin total and the chosen
 * level, and opens either the main menu or, when GameManager.make_weapon_selection is set, the
 * weapon selection panel. UI button handlers switch panels on and off, store settings in
 * PlayerPrefs, open outside links, and pass ad requests by message name to an object tagged
 * "ads_obj". The exit button runs a chain of rate-us and share prompts that depends on saved
 * PlayerPrefs flags. The dev ad is shown only when read_date.dev_release is set and "first_time"
 * equals 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class main_menu_1 : MonoBehaviour
{
    //Coins
    public Text coins_text;

    //Music and sound
    bool isMusicMute;
    /// <summary>
    /// A stored value of "yes" under "Music" or "Sound" means muted. So true here matches "yes" in
    /// PlayerPrefs.
    /// </summary>
    bool isSoundMute;

    //GameObject for enabling and disabling
    public GameObject close_btn;
    public GameObject level_selection_panel;
    public GameObject setting_menu_panel;
    public GameObject main_menu_panel;
    public GameObject Weapon_Selection;

    //Unlocking Levels
    int levels_unlocked = 1;

    //GameObjects for pop up or sharing
    public GameObject rate_us_panel;
    public GameObject adv_panel;
    public GameObject nec_panel;
    public GameObject want_to_rate;
    public GameObject share_panel;

    //temp values
    int total_coins;

    //discretion Level
    int level_no;

    //ads obj
    GameObject ads_obj;

    //check if you want to rate us
    bool once;

    //weapon indicator
    public GameObject[] anim;

    //this is the value you get at the shop
    public static int mission_no = 0;

    //Start()
    void Start()
    {
        // Resets the time scale so the menu does not stay frozen when the scene is entered with
        // time scaled to zero.
        Time.timeScale = 1;

        // These defaults are written only when the key is missing, so a saved answer is never
        // overwritten. On a first launch "yes_no_rate_us" is 1, so exit opens the rate-us panel
        // straight away.
        if (!PlayerPrefs.HasKey("yes_no_rate_us"))
        {
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
        }
        if (!PlayerPrefs.HasKey("first_time"))
        {
            PlayerPrefs.SetInt("first_time", 0);
        }

        if (PlayerPrefs.GetString("Music") == "yes")
        {
            isMusicMute = true;
        }
        else
        {
            isMusicMute = false;
        }
        
        if (PlayerPrefs.GetString("Sound") == "yes")
        {
            isSoundMute = true;
        }
        else
        {
            isSoundMute = false;
        }
        
        // Reads the level from the game_data singleton, so the selection made before the scene was
        // reloaded is kept.
        level_no = game_data.Instance.get_level_no();

        // The static flag is used once. Clearing it makes the next load of this scene open the
        // main menu again rather than the weapon screen.
        if (GameManager.make_weapon_selection)
        {
            GameManager.make_weapon_selection = false;
            main_menu_panel.SetActive(false);
            Weapon_Selection.SetActive(true);
        }
        else
        {
            main_menu_panel.SetActive(true);
            adv_panel.SetActive(true);
        }

        // Without an ads_obj, show_ads and show_ads_dev do nothing. remove_adds searches for it
        // again.
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        // Stops the screen dimming or sleeping while the menu is idle.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.Landscape;
        total_coins = PlayerPrefs.GetInt("total_coins");
        coins_text.text = total_coins.ToString();
    }

    //button clicked
    //Play Btn=> making the level selection screen visible
    public void play_btn_presssed()
    {
        main_menu_panel.SetActive(false);
        adv_panel.SetActive(false);
        level_selection_panel.SetActive(true);

        // Hides every weapon indicator while levels are listed. Going back from level selection
        // brings back close_btn but not these indicators.
        if (anim.Length > 0)
        {
            foreach (GameObject temp in anim)
            {
                temp.SetActive(false);
            }
        }
        close_btn.SetActive(false);
    }

    //btn pressed to show rate us panel
    public void show_pop_up()
    {
        rate_us_panel.SetActive(true);
    }
    

    //exit btn pressed
    public void exit()
    {
        // The same dev-ad check is used in exit, level_btn_pressed and setting_btn_pressed.
        if (read_date.dev_release)
        {
            if (PlayerPrefs.GetInt("first_time") == 1)
            {
                show_ads_dev();
            }
        }
        
        // The order of checks matters. Once the player has pressed rate-us, only the share panel
        // appears. Otherwise a -1 answer asks the question once per scene load, because of the
        // once flag. An answer of 1 shows the rate panel, and any other value quits.
        if(PlayerPrefs.GetInt("rate_us_pressed")==1)
        {
            //show share panel
            share_panel.SetActive(true);
        }
        else
        {
            if (once == false && PlayerPrefs.GetInt("yes_no_rate_us") == -1)
            {
                //ask the user whether he wants to rate us or not
                want_to_rate.SetActive(true);
                once = true;
            }
            else
            {
                if (PlayerPrefs.GetInt("yes_no_rate_us") == 1)
                {
                    show_pop_up();
                }
                else
                {
                    Application.Quit();
                }
            }
        }
    }

    /// <summary>
    /// Only 1 or 0 does anything. Any other value leaves the question panel open.
    /// </summary>
    public void yes_or_no(int answer)
    {
        if (answer == 1)
        {
            //rate us
            want_to_rate.SetActive(false);
            // Saving 1 means later exits go straight to the rate panel without asking again.
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
            show_pop_up();
        }
        else if (answer == 0)
        {
            want_to_rate.SetActive(false);
            // Saving 0 makes later exits quit at once, unless rate_us_pressed has been set.
            PlayerPrefs.SetInt("yes_no_rate_us", 0);
            Application.Quit();       
        }
    }

    //more game pressed
    public void more_game_pressed()
    {
        Application.OpenURL(links.more_games_link);
    }
    
    //select level screen settings
    public void level_btn_pressed(int level_no_pressed)
    {
        // The level is stored both here and on game_data, so that code outside this scene can read
        // the chosen level.
        level_no = level_no_pressed;
        game_data.Instance.level_no = level_no;

        level_selection_panel.SetActive(false);

        if (read_date.dev_release)
        {
            if (PlayerPrefs.GetInt("first_time") == 1)
            {
                show_ads_dev();
            }
        }

        Weapon_Selection.SetActive(true);

        adv_panel.SetActive(false);
    }

    //back btn pressed to main menu
    public void back_of_level_selection_pressed()
    {
        level_selection_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        close_btn.SetActive(true);
        adv_panel.SetActive(true);
    }
    
    /// <summary>
    /// Music and sound buttons
    /// </summary>
    public void music_clicked_on(GameObject button_clicked)
    {
        // Dims the "off" music button to half alpha and shows the clicked button at full alpha, so
        // the brighter button marks the active state. FindGameObjectWithTag finds only active
        // objects, so the settings panel must be open, or temp is null and GetComponent throws.
        Image tempImage;
        Color tempcolor;

        GameObject temp = GameObject.FindGameObjectWithTag("musicOffbtn");
        tempImage = temp.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 0.5f;
        tempImage.color = tempcolor;

        tempImage = button_clicked.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 1.0f;
        tempImage.color = tempcolor;

        isMusicMute = false;

        PlayerPrefs.SetString("Music", "no");
    }

    public void music_clicked_off(GameObject button_clicked)
    {
        Image tempImage;
        Color tempcolor;

        GameObject temp = GameObject.FindGameObjectWithTag("musicOnbtn");
        tempImage = temp.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 0.5f;
        tempImage.color = tempcolor;

        tempImage = button_clicked.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 1.0f;
        tempImage.color = tempcolor;

        // Muting stores "yes", the same encoding that Start and setting_btn_pressed read.
        isMusicMute = true;

        PlayerPrefs.SetString("Music", "yes");
    }

    public void sound_clicked_on(GameObject sound_btnClicked)
    {
        Image tempImage;
        Color tempcolor;

        GameObject temp = GameObject.FindGameObjectWithTag("soundOffbtn");
        tempImage = temp.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 0.5f;
        tempImage.color = tempcolor;

        tempImage = sound_btnClicked.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 1.0f;
        tempImage.color = tempcolor;

        isSoundMute = false;

        PlayerPrefs.SetString("Sound", "no");
    }

    public void sound_clicked_off(GameObject sound_btnClicked)
    {
        Image tempImage;
        Color tempcolor;

        // Works the same as the music handlers, using the sound tags and the "Sound" key.
        GameObject temp = GameObject.FindGameObjectWithTag("soundOnbtn");
        tempImage = temp.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 0.5f;
        tempImage.color = tempcolor;

        tempImage = sound_btnClicked.GetComponent<Image>();
        tempcolor = tempImage.color;
        tempcolor.a = 1.0f;
        tempImage.color = tempcolor;

        isSoundMute = true;

        PlayerPrefs.SetString("Sound", "yes");
    }

    //check whether to show ads or not
    public void show_ads()
    {
        if (ads_obj != null)
        {
            // SendMessage calls a method by name on the tagged object. It raises a Unity error if
            // that object has no such method.
            ads_obj.SendMessage("start_ad");
        }
    }

    public void show_ads_dev()
    {
        if (ads_obj != null)
        {
            ads_obj.SendMessage("start_ad_dev");
        }
    }

    //bying gold 
    public void nec_open()
    {
        // When the weapon panel is visible its character is hidden while the coin panel is open.
        // nec_selection.ok_pressed sends make_character_enable to bring it back.
        if(nec_panel.activeSelf==false)
            nec_panel.SetActive(true);

        if(Weapon_Selection.activeInHierarchy)
            Weapon_Selection.SendMessage("make_character_disable");
    }

    //close rate us
    public void close_btn_rate_us()
    {
        Application.Quit();
    }
    public void close_btn_share_us()    
    {
        Application.Quit();
    }

    //rate us btn press
    public void rate_us_main_menu()
    {
        // The flag is saved before the store page opens. From then on exit shows the share panel
        // instead of the rate prompt.
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Application.OpenURL(links.rate_us_link);
    }

    //share game 
    public void simple_share()
    {
        // FindObjectOfType returns null when the scene has no Share component, and the next call
        // then throws.
        Share sp = FindObjectOfType(typeof(Share)) as Share;
        sp.share_game();
    }

    //fb open game
    public void fb_link()
    {
        Application.OpenURL(links.fb_link);
    }

    //privacy open game
    public void privacy_link()
    {
        Application.OpenURL(links.privacy_link);
    }

    //update coins
    public void update_coins()
    {
        // Reads the saved total directly rather than the total_coins field. That field is set only
        // in Start, so purchases made later still appear.
        coins_text.text = PlayerPrefs.GetInt("total_coins").ToString();
    }

    //close share btn pressed
    public void close_share_btn()
    {
        share_panel.SetActive(false);
        Application.Quit();
    }

    //remove ads
    public void remove_adds()
    {
        // Searches again in case the ads object did not exist when Start ran.
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }

    //setting btn presed
    public void setting_btn_pressed()
    {
        if (read_date.dev_release)
        {
            if (PlayerPrefs.GetInt("first_time") == 1)
            {
                show_ads_dev();
            }
        }
        
        //show setting panel
        setting_menu_panel.SetActive(true);
        // The panel is turned on first, since the tag searches below find only active objects. The
        // button for the state that is not active is dimmed. With "Music" equal to "yes" (muted),
        // the "on" button drops to alpha 0.5.
        if (PlayerPrefs.GetString("Music") == "yes")
        {
            //music on
            GameObject temp = GameObject.FindGameObjectWithTag("musicOnbtn");
            Image tempImage = temp.GetComponent<Image>();
            Color tempcolor = tempImage.color;
            tempcolor.a = 0.5f;
            tempImage.color = tempcolor;

        }
        else
        {
            //music off
            GameObject temp = GameObject.FindGameObjectWithTag("musicOffbtn");
            Image tempImage = temp.GetComponent<Image>();
            Color tempcolor = tempImage.color;
            tempcolor.a = 0.5f;
            tempImage.color = tempcolor;
        }

        if (PlayerPrefs.GetString("Sound") == "yes")
        {//sound on
            GameObject temp = GameObject.FindGameObjectWithTag("soundOnbtn");
            Image tempImage = temp.GetComponent<Image>();
            Color tempcolor = tempImage.color;
            tempcolor.a = 0.5f;
            tempImage.color = tempcolor;
        }
        else
        {//sound off
            GameObject temp = GameObject.FindGameObjectWithTag("soundOffbtn");
            Image tempImage = temp.GetComponent<Image>();
            Color tempcolor = tempImage.color;
            tempcolor.a = 0.5f;
            tempImage.color = tempcolor;
        }
    }

}
