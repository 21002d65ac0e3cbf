// One short test for each thing the menu does, through the scene that the start builds, then the rules
// those rest on. The engine stand-in is static: each test starts from an empty scene and empty
// PlayerPrefs, and the tests of this one class run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// xUnit makes a new instance for each test, so the constructor rebuilds the scene every time, and
/// Dispose removes it afterwards.
/// </summary>
public class menu_tests : IDisposable
{
    /// <summary>
    /// Collects everything written to Console during this test; printed counts lines in it.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly main_menu_1 menu;

    public menu_tests()
    {
        // PlayerPrefs and the two flags are static and shared across the process. Without this
        // reset, a value such as first_time=1 from an earlier test would change what Start does
        // here.
        PlayerPrefs.DeleteAll();
        GameManager.make_weapon_selection = false;
        read_date.dev_release = false;
        // Redirected before the scene is built, so every line printed afterwards lands in this
        // test's writer.
        Console.SetOut(output);
        menu = menu_scene.build();
    }

    public void Dispose()
    {
        // Removes the canvas and everything under it from the object list. Without this, lookups
        // by tag or type in the next test could return this test's objects first.
        Object.Destroy(menu.gameObject);
    }

    nec_selection shop => menu.nec_panel.GetComponent<nec_selection>();
    GameObject[] characters => menu.Weapon_Selection.GetComponent<weapon_selection>().characters;

    /// <summary>
    /// Returns null while the button's panel is hidden, so tests open the settings panel before
    /// using it.
    /// </summary>
    static GameObject button(string tag) => GameObject.FindGameObjectWithTag(tag);
    /// <summary>
    /// An alpha of 1 means shown and 0.5 means dimmed, as assert_clicked expects.
    /// </summary>
    static float alpha(string tag) => button(tag).GetComponent<Image>().color.a;
    /// <summary>
    /// TrimEnd removes a trailing '\r', so a line matches whichever line ending Console uses.
    /// </summary>
    int printed(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    //the exit flow's outcome: one of its panels opened, or the app quit
    void assert_opened(string opened)
    {
        // Exactly the named panel must be active. "quit" means none of them is active and exactly
        // one Quit line was printed.
        foreach (GameObject panel in new[] { menu.share_panel, menu.rate_us_panel, menu.want_to_rate })
        {
            Assert.Equal(panel.name == opened, panel.activeSelf);
        }
        Assert.Equal(opened == "quit" ? 1 : 0, printed("Application.Quit"));
    }

    [Fact]
    public void start_opens_the_main_menu_with_defaults()
    {
        // These non-default values are set first, so each assert below shows what Start itself
        // wrote.
        PlayerPrefs.SetInt("total_coins", 250);
        Time.timeScale = 0;
        Screen.sleepTimeout = 0;
        Screen.orientation = ScreenOrientation.Portrait;
        menu_scene.start(menu);
        // Start is expected to store yes_no_rate_us=1 and first_time=0 when neither key exists.
        Assert.Equal(1, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.True(PlayerPrefs.HasKey("first_time"));
        Assert.Equal(0, PlayerPrefs.GetInt("first_time"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
        Assert.True(menu.main_menu_panel.activeSelf);
        Assert.True(menu.adv_panel.activeSelf);
        Assert.False(menu.Weapon_Selection.activeSelf);
        Assert.Equal("250", menu.coins_text.text);
    }

    [Fact]
    public void start_keeps_stored_exit_and_first_time_values()
    {
        // Stored values must survive Start: -1 stays -1 and 1 stays 1.
        PlayerPrefs.SetInt("yes_no_rate_us", -1);
        PlayerPrefs.SetInt("first_time", 1);
        menu_scene.start(menu);
        Assert.Equal(-1, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.Equal(1, PlayerPrefs.GetInt("first_time"));
    }

    [Fact]
    public void start_after_a_game_opens_weapon_selection_only()
    {
        GameManager.make_weapon_selection = true;
        menu_scene.start(menu);
        // Start is expected to clear the flag, so the next visit to the menu opens the main menu
        // again.
        Assert.False(GameManager.make_weapon_selection);
        Assert.True(menu.Weapon_Selection.activeSelf);
        Assert.False(menu.main_menu_panel.activeSelf);
        Assert.False(menu.adv_panel.activeSelf);
    }

    [Fact]
    public void play_opens_level_selection()
    {
        menu_scene.start(menu);
        menu.play_btn_presssed();
        Assert.True(menu.level_selection_panel.activeSelf);
        Assert.All(menu.anim.Append(menu.main_menu_panel).Append(menu.adv_panel).Append(menu.close_btn),
            g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void level_pick_keeps_the_level_and_opens_weapon_selection()
    {
        menu_scene.start(menu);
        menu.play_btn_presssed();
        menu.level_btn_pressed(3);
        // game_data.Instance is static and the constructor does not reset it, so the test sets the
        // level itself before reading it back.
        Assert.Equal(3, game_data.Instance.get_level_no());
        Assert.False(menu.level_selection_panel.activeSelf);
        Assert.False(menu.adv_panel.activeSelf);
        Assert.True(menu.Weapon_Selection.activeSelf);
    }

    [Fact]
    public void back_from_level_selection_opens_the_main_menu()
    {
        menu_scene.start(menu);
        menu.play_btn_presssed();
        menu.back_of_level_selection_pressed();
        Assert.False(menu.level_selection_panel.activeSelf);
        Assert.All(new[] { menu.main_menu_panel, menu.close_btn, menu.adv_panel }, g => Assert.True(g.activeSelf));
    }

    [Fact]
    public void settings_dim_the_state_not_chosen()
    {
        // Stored "yes" for Music is expected to dim musicOnbtn. Sound is never set, so "" is
        // expected to dim soundOffbtn.
        PlayerPrefs.SetString("Music", "yes");
        menu_scene.start(menu);
        menu.setting_btn_pressed();
        Assert.True(menu.setting_menu_panel.activeSelf);
        Assert.Equal((0.5f, 1f), (alpha("musicOnbtn"), alpha("musicOffbtn")));
        Assert.Equal((0.5f, 1f), (alpha("soundOffbtn"), alpha("soundOnbtn")));
    }

    //the clicked button shows, the other is dimmed, the state is stored
    static void assert_clicked(string key, string stored, string clicked, string other)
    {
        Assert.Equal(stored, PlayerPrefs.GetString(key));
        Assert.Equal((1f, 0.5f), (alpha(clicked), alpha(other)));
    }

    [Fact]
    public void music_and_sound_buttons_store_their_state()
    {
        menu_scene.start(menu);
        menu.setting_btn_pressed();
        // Each handler receives its own button, as press passes it. An off click stores "yes" and
        // an on click stores "no".
        menu.music_clicked_off(button("musicOffbtn"));
        assert_clicked("Music", "yes", "musicOffbtn", "musicOnbtn");
        menu.music_clicked_on(button("musicOnbtn"));
        assert_clicked("Music", "no", "musicOnbtn", "musicOffbtn");
        menu.sound_clicked_off(button("soundOffbtn"));
        assert_clicked("Sound", "yes", "soundOffbtn", "soundOnbtn");
        menu.sound_clicked_on(button("soundOnbtn"));
        assert_clicked("Sound", "no", "soundOnbtn", "soundOffbtn");
    }

    /// <summary>
    /// rate_us_pressed 1 opens share. Otherwise yes_no_rate_us 1 opens rate us, -1 asks the
    /// question, and 0 quits.
    /// </summary>
    [Theory]
    [InlineData(1, 1, "share_panel")]
    [InlineData(0, 1, "rate_us_panel")]
    [InlineData(0, -1, "want_to_rate")]
    [InlineData(0, 0, "quit")]
    public void exit_follows_the_stored_values(int rate_us_pressed, int yes_no_rate_us, string opened)
    {
        PlayerPrefs.SetInt("rate_us_pressed", rate_us_pressed);
        PlayerPrefs.SetInt("yes_no_rate_us", yes_no_rate_us);
        menu_scene.start(menu);
        menu.exit();
        assert_opened(opened);
    }

    [Fact]
    public void second_exit_after_asking_quits()
    {
        PlayerPrefs.SetInt("yes_no_rate_us", -1);
        menu_scene.start(menu);
        menu.exit();
        menu.want_to_rate.SetActive(false);
        // After the question has been shown once, a second exit is expected to quit instead of
        // asking again.
        menu.exit();
        assert_opened("quit");
    }

    /// <summary>
    /// Answer 1 stores 1 and opens rate us, 0 stores 0 and quits, and 2 leaves -1 with the question
    /// still open.
    /// </summary>
    [Theory]
    [InlineData(1, 1, "rate_us_panel")]
    [InlineData(0, 0, "quit")]
    [InlineData(2, -1, "want_to_rate")]
    public void yes_or_no_answers_the_question(int answer, int stored, string opened)
    {
        PlayerPrefs.SetInt("yes_no_rate_us", -1);
        menu_scene.start(menu);
        menu.exit();
        menu.yes_or_no(answer);
        Assert.Equal(stored, PlayerPrefs.GetInt("yes_no_rate_us"));
        assert_opened(opened);
    }

    [Fact]
    public void close_buttons_quit()
    {
        menu_scene.start(menu);
        // The share panel is shown first so the test can check that closing hides it. Each of the
        // three close handlers is expected to quit once.
        menu.share_panel.SetActive(true);
        menu.close_btn_rate_us();
        menu.close_btn_share_us();
        menu.close_share_btn();
        Assert.Equal(3, printed("Application.Quit"));
        Assert.False(menu.share_panel.activeSelf);
    }

    [Fact]
    public void rate_us_opens_the_store_link()
    {
        menu_scene.start(menu);
        menu.rate_us_main_menu();
        // This is the value that sends a later exit to the share panel in the exit table.
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
        Assert.Equal(1, printed("Application.OpenURL " + links.rate_us_link));
    }

    [Fact]
    public void link_buttons_open_their_address()
    {
        menu_scene.start(menu);
        menu.more_game_pressed();
        menu.fb_link();
        menu.privacy_link();
        Assert.All(new[] { links.more_games_link, links.fb_link, links.privacy_link },
            link => Assert.Equal(1, printed("Application.OpenURL " + link)));
    }

    [Fact]
    public void share_shares_the_store_link()
    {
        menu_scene.start(menu);
        menu.simple_share();
        // Share escapes the link before putting it in the body, so the escaped form is what
        // appears.
        Assert.Contains(Uri.EscapeDataString(links.rate_us_link), output.ToString());
    }

    [Fact]
    public void ads_are_asked_of_the_ads_object()
    {
        menu_scene.start(menu);
        menu.show_ads();
        menu.show_ads_dev();
        Assert.Equal(1, printed("ads: a video ad would show"));
        Assert.Equal(1, printed("ads: a dev ad would show"));
    }

    [Theory]
    [InlineData(true, 1, 3)]
    [InlineData(true, 0, 0)]
    [InlineData(false, 1, 0)]
    public void dev_ads_only_in_a_dev_release_after_the_first_time(bool dev_release, int first_time, int dev_ads)
    {
        // Exit, level pick and settings each ask for one dev ad, but only in a dev release with
        // first_time 1. That gives 3 in that case and 0 in the other two.
        read_date.dev_release = dev_release;
        PlayerPrefs.SetInt("first_time", first_time);
        menu_scene.start(menu);
        menu.exit();
        menu.level_btn_pressed(1);
        menu.setting_btn_pressed();
        Assert.Equal(dev_ads, printed("ads: a dev ad would show"));
    }

    [Fact]
    public void remove_ads_finds_a_late_ads_object_and_stays_unpaid()
    {
        GameObject ads = GameObject.FindGameObjectWithTag("ads_obj");
        // With the ads object hidden, the output must stay empty: no ad lines and no "no receiver"
        // error, so nothing is sent. After it is shown again, remove_adds still reaches it, so the
        // object is looked up at each press.
        ads.SetActive(false);
        menu_scene.start(menu);
        menu.show_ads();
        menu.show_ads_dev();
        Assert.Equal("", output.ToString());
        ads.SetActive(true);
        menu.remove_adds();
        Assert.Equal(1, printed("store: remove ads not paid, ads stay"));
    }

    [Fact]
    public void coin_shop_opens_over_weapon_selection_without_characters()
    {
        GameManager.make_weapon_selection = true;
        menu_scene.start(menu);
        // The characters are expected to be hidden while the shop covers weapon selection.
        menu.nec_open();
        Assert.True(menu.nec_panel.activeSelf);
        Assert.All(characters, g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void coin_shop_shows_its_packs()
    {
        menu_scene.start(menu);
        Assert.Equal(shop.coins_count.Select(c => c.ToString()), shop.pack_coins_text_fields.Select(t => t.text));
        Assert.Equal(shop.buy_prices, shop.pack_price_text_fields.Select(t => t.text));
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, false)]
    [InlineData(true, true)]
    public void coin_shop_ok_restores_what_it_covered(bool weapon_selection_open, bool settings_open)
    {
        GameManager.make_weapon_selection = weapon_selection_open;
        menu_scene.start(menu);
        // adv_panel is switched off before the shop opens. After OK it is expected back on only
        // when the menu had not come from weapon selection. Characters are expected to be visible
        // only when weapon selection was open and settings were closed.
        menu.adv_panel.SetActive(false);
        menu.setting_menu_panel.SetActive(settings_open);
        menu.nec_open();
        shop.ok_pressed();
        Assert.False(menu.nec_panel.activeSelf);
        Assert.Equal(!weapon_selection_open, menu.adv_panel.activeSelf);
        Assert.All(characters, g => Assert.Equal(weapon_selection_open && !settings_open, g.activeInHierarchy));
    }

    [Fact]
    public void coin_displays_show_the_stored_total()
    {
        menu_scene.start(menu);
        menu.nec_open();
        // The total changes after the shop opens, so both displays have to be refreshed by
        // update_coins and show_val. show_values is found only while nec_panel is still active.
        PlayerPrefs.SetInt("total_coins", 900);
        menu.update_coins();
        shop.gameObject.SendMessage("show_val");
        Assert.Equal("900", menu.coins_text.text);
        Assert.Equal("900", ((show_values)Object.FindObjectOfType(typeof(show_values))).value_text.text);
    }
}
