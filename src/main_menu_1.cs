/*
 * Drives the main menu scene: when it is enabled it seeds missing PlayerPrefs defaults, loads the
 * stored music and sound volumes into GameManager1, decides which panel opens first and looks up
 * the tagged ads object. Button handlers then switch between the main, settings, level, character,
 * store and coin-pack panels. Most of them tell banner_panel "screen_change" and play the camera's
 * "Click" sound. Store and coin-pack screens are told which panel was visible through
 * "set_prev_panel", so their back buttons can bring it back. The exit flow moves through the
 * rate-us pop-up to Application.Quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class main_menu_1 : MonoBehaviour
{
    public GameObject native_banner;
    /// <summary>
    /// Static copy of the inspector flag can_ignore_country, filled in Awake before OnEnable starts
    /// check_for_native, which reads it.
    /// </summary>
    public static bool ignore_country = false;
    public bool can_ignore_country;

    public GameObject dialog;

    public Sprite[] header_player_sprites;

    public GameObject banner_panel;

    /// <summary>
    /// Loaded from the "levels_unlocked" pref on each enable; set_player_prefs and OnEnable seed it
    /// with 1 when missing.
    /// </summary>
    int levels_unlocked = 1;
    public static int mission_no;
    bool isMusicMute;
    bool isSoundMute;

    //Panels for menu navigation
    public GameObject level_selection_panel;
    public GameObject setting_menu_panel;
    public GameObject main_menu_panel;
    public GameObject character_Selection;
    public GameObject rate_us_panel;
    public GameObject adv_panel;
    public GameObject store_penel_play;
    public GameObject nec_panel;

    int level_no = 0;
    GameObject ads_obj;



    /// <summary>
    /// Decorative objects that are hidden when the player leaves the main menu for level selection
    /// or settings.
    /// </summary>
    public GameObject[] anim;
    bool once;
    public GameObject want_to_rate;

    public GameObject[] settings_music_btn;
    public GameObject[] settings_sound_btn;
    Color default_color;
    public GameObject loading_panel;
    // Use this for initialization
    void Awake()
    {
        // Awake runs before OnEnable on the same object, so the static already holds this scene's
        // setting when check_for_native reads it two frames later.
        ignore_country = can_ignore_country;
        game_data.is_game_end = false;
    }

    private void OnEnable()
    {
        // SendMessageOptions.DontRequireReceiver keeps the call from logging an error when no
        // script on banner_panel has screen_change.
        banner_panel.SetActive(true);
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);

        set_player_prefs();
        // set_player_prefs stores 1 here on a fresh install, so the consent dialog shows;
        // yes_consent writes 2, which keeps it hidden on later enables.
        if (PlayerPrefs.GetInt("consent_taken_or_not") == 1)
        {
            dialog.SetActive(true);
        }
        else
        {
            dialog.SetActive(false);
        }


        // set_player_prefs has already written 1 for a missing sound_value or music_value, so on a
        // first run the volumes read below come out as 1, not 0.5.
        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", .5f);
            GameManager1.sound_volume = 0.5f;
        }
        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", .5f);
            GameManager1.music_volume = 0.5f;
        }

        if (PlayerPrefs.HasKey("music_value"))
        {
            GameManager1.music_volume = PlayerPrefs.GetFloat("music_value");
        }
        else
        {
            PlayerPrefs.SetString("music_value", "0.5f");
            GameManager1.music_volume = 0.5f;
        }

        if (PlayerPrefs.HasKey("sound_value"))
        {
            GameManager1.sound_volume = PlayerPrefs.GetFloat("sound_value");
        }
        else
        {
            PlayerPrefs.SetString("sound_value", "0.5f");
            GameManager1.sound_volume = 0.5f;
        }
        // The mute toggles start from the stored volumes.
        isMusicMute = GameManager1.music_volume == 0;
        isSoundMute = GameManager1.sound_volume == 0;


        // Seeding only when the key is missing never lowers the progress already stored.
        if (!PlayerPrefs.HasKey("levels_unlocked"))
        {
            PlayerPrefs.SetInt("levels_unlocked", 1);
        }
        if (!PlayerPrefs.HasKey("yes_no_rate_us"))
        {
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
        }
        PlayerPrefs.SetString("like_game", "yes");



        // Read after seeding, so this is at least 1 on a fresh install.
        levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");

        // Both flags are one-shot requests left in GameManager1 statics; each is cleared as it is
        // handled, so the next visit to the menu opens normally.
        if (GameManager1.make_character_selection)
        {
            GameManager1.make_character_selection = false;
            main_menu_panel.SetActive(false);
            character_Selection.SetActive(true);
        }
        // Only the weapon flag's else branch shows adv_panel, so a character-selection request
        // with no weapon request still turns adv_panel on.
        if (GameManager1.make_weapon_selection)
        {
            GameManager1.make_weapon_selection = false;
            main_menu_panel.SetActive(false);
            level_selection_panel.SetActive(true);
        }
        else
        {
            adv_panel.SetActive(true);
        }

        // ads_obj may stay null here; remove_adds looks it up again, and Show_Banner and
        // Hide_Banner do nothing while it is null.
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        // The screen is kept awake and locked to landscape while the menu is active.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        show_values[] objs = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values script in objs)
        {
            script.show();
        }
        // The banner is requested now and again one second later through lateshowbanner; both
        // calls go through Show_Banner's dev_release and null checks.
        Show_Banner();

        StartCoroutine("check_for_native");
        Invoke("lateshowbanner", 1f);
    }

    void lateshowbanner()
    {
        Show_Banner();
    }
    /// <summary>
    /// Waits two frames, then hides native_banner only when the stored "which_country" string
    /// equals the literal and ignore_country is false.
    /// </summary>
    IEnumerator check_for_native()
    {
        yield return null;
        yield return null;
        if (PlayerPrefs.GetString("which_country") == "Pakistan" && !ignore_country)
        {
            native_banner.SetActive(false);
        }
    }

    /// <summary>
    /// Storing 2 moves the consent pref off the value 1 that OnEnable checks, so the dialog does
    /// not come back.
    /// </summary>
    public void yes_consent(int temp)
    {
        PlayerPrefs.SetInt("consent_taken_or_not", 2);
        dialog.SetActive(false);
    }

    /// <summary>
    /// Opens level selection with adv_panel and hides the decorative anim objects.
    /// </summary>
    public void play_btn_presssed()
    {
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        main_menu_panel.SetActive(false);
        adv_panel.SetActive(true);
        level_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");
        if (anim.Length > 0)
        {
            int j = 0;
            for (j = 0; j < anim.Length; j++)
            {
                anim[j].SetActive(false);
            }
        }
    }

    public void open_character_panel()
    {
        main_menu_panel.SetActive(false);
        character_Selection.SetActive(true);
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("Click");
    }
    public void setting_btn_pressed()
    {
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);

        main_menu_panel.SetActive(false);
        // set_player_prefs seeds Playing_first_time with 1, so this ad call runs only in
        // dev_release builds where that pref has been set to 0.
        if (read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0)
        {
            show_ads();
        }
        setting_menu_panel.SetActive(true);
        
        Camera.main.SendMessage("Click");



        if (anim.Length > 0)
        {
            int i = 0;
            for (i = 0; i < anim.Length; i++)
            {
                anim[i].SetActive(false);
            }
        }
    }
    public void exit()
    {
        if (read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0)
        {
            show_ads();
        }
        rate_us_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }
    public void rate_us_btn_pressed()
    {
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Camera.main.SendMessage("Click");
    }
    public void more_game_pressed()
    {
        Camera.main.SendMessage("Click");
    }
    /// <summary>
    /// Stores the chosen level in the static GameManager.level_no, then goes to character selection
    /// instead of starting play.
    /// </summary>
    public void level_btn_pressed(int level_no_pressed)
    {
        level_no = level_no_pressed;
        GameManager.level_no = level_no;


        if (read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0)
        {
            show_ads();
        }
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        level_selection_panel.SetActive(false);
        character_Selection.SetActive(true);
        Camera.main.SendMessage("Click");

    }

    #region play button
    /// <summary>
    /// Starts the loading panel by sending "start_loading" with the string argument "1".
    /// </summary>
    public void play_game()
    {
        loading_panel.SetActive(true);
        loading_panel.SendMessage("start_loading", "1");
    }
    
    /// <summary>
    /// Reverses play_btn_presssed, though the anim objects stay hidden.
    /// </summary>
    public void back_of_level_selection_pressed()
    {
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        adv_panel.SetActive(true);
        level_selection_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    #endregion
    #region settings menu function
    /// <summary>
    /// Toggles between exactly 0 and 1, not back to an earlier slider level; for example, 0.4 mutes
    /// to 0 and then unmutes to 1.
    /// </summary>
    public void music_clicked(GameObject button_clicked)
    {
        // isMusicMute is read from the stored volume on each enable, so a press after a muted
        // return unmutes.
        if (isMusicMute == false)
        {
            Camera.main.SendMessage("Click");
            isMusicMute = true;
            PlayerPrefs.SetFloat("music_value", 0f);
            GameManager1.music_volume = 0;
        }
        else
        {
            Camera.main.SendMessage("Click");
            isMusicMute = false;
            PlayerPrefs.SetFloat("music_value", 1f);
            GameManager1.music_volume = 1;
        }
        // The clicked button gets "sprite_swap" to change its own icon after the state flips.
        button_clicked.SendMessage("sprite_swap");
    }
    /// <summary>
    /// Works the same way as music_clicked but on sound_value, with "sprite_swap2" sent to the
    /// button.
    /// </summary>
    public void sound_clicked(GameObject sound_btnClicked)
    {
        if (isSoundMute == false)
        {
            Camera.main.SendMessage("Click");
            isSoundMute = true;
            PlayerPrefs.SetFloat("sound_value", 0f);
            GameManager1.sound_volume = 0;


        }
        else
        {
            Camera.main.SendMessage("Click");
            isSoundMute = false;
            PlayerPrefs.SetFloat("sound_value", 1f);
            GameManager1.sound_volume = 1;
        }
        sound_btnClicked.SendMessage("sprite_swap2");
    }

    public void back_of_setting_pressed()
    {
        setting_menu_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("Click");
    }
    #endregion
    #region ads
    public void show_ads()
    {
    }
    #endregion

    #region more games
    public void open_more_games1()
    {
    }
    /// <summary>
    /// store_penel_play is activated before the lookups because FindGameObjectWithTag returns only
    /// active objects. Each visible panel is then sent to the "store" object and hidden, so that
    /// object can reopen it later.
    /// </summary>
    public void store_open()
    {
        store_penel_play.SetActive(true);
        // If several panels are active, each is sent in turn in this order and all of them are
        // hidden.
        if (main_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", main_menu_panel);
            main_menu_panel.SetActive(false);

        }
        if (setting_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", setting_menu_panel);
            setting_menu_panel.SetActive(false);

        }
        if (level_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", level_selection_panel);
            level_selection_panel.SetActive(false);
        }
        if (character_Selection.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", character_Selection);
            character_Selection.SetActive(false);
        }
        if (nec_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", nec_panel);
            nec_panel.SetActive(false);
        }
    }
    public void show_pop_up()
    {
        rate_us_panel.SetActive(true);
    }

    public void quit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Quits straight away once the player has pressed rate-us. Otherwise the pop-up appears only
    /// past level 2: for example, levels_unlocked 3 shows the pop-up, while 2 quits.
    /// </summary>
    public void exit_rate()
    {
        if (read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0)
        {
            show_ads();
        }
        if (PlayerPrefs.GetInt("rate_us_pressed", 0) == 0)
        {
            if (PlayerPrefs.GetInt("levels_unlocked") > 2)
            {
                show_pop_up();
            }
            else
            {
                Application.Quit();
            }
        }
        else
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// An answer of 1 stores 1 and shows the pop-up, 0 stores 0 and quits, and any other value
    /// changes nothing.
    /// </summary>
    public void yes_or_no(int answer)
    {
        if (answer == 1)
        {
            //he wants to rete
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
            show_pop_up();
        }
        else if (answer == 0)
        {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 0);
            Application.Quit();
        }
    }
    #endregion
    #region nec

    /// <summary>
    /// Same pattern as store_open, but it reports to the "nec" tagged object, and the store panel
    /// is also a possible previous panel.
    /// </summary>
    public void nec_open()
    {
        nec_panel.SetActive(true);
        if (main_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", main_menu_panel);
            main_menu_panel.SetActive(false);

        }
        if (setting_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", setting_menu_panel);
            setting_menu_panel.SetActive(false);

        }
        if (level_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", level_selection_panel);
            level_selection_panel.SetActive(false);
        }
        if (character_Selection.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", character_Selection);
            character_Selection.SetActive(false);
        }
        if (store_penel_play.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", store_penel_play);
            store_penel_play.SetActive(false);
        }
    }

    #endregion
    #region share_games
    public void share_game()
    {
    }
    #endregion
    #region FBMSG
    public void privacy()
    {
    }
    #endregion
    #region remove adds
    /// <summary>
    /// The ads object is looked up again here, in case OnEnable ran before it existed.
    /// </summary>
    public void remove_adds()
    {
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }
    #endregion
    #region FB_page
    public void Fb_open()
    {
    }
    #endregion

    /// <summary>
    /// Writes defaults only for keys that are missing, so saved coins, item counts and settings are
    /// never overwritten; it then refreshes every show_values display.
    /// </summary>
    void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey("consent_taken_or_not"))
        {
            PlayerPrefs.SetInt("consent_taken_or_not", 1);
        }
        if (!PlayerPrefs.HasKey("sen_value"))
        {
            PlayerPrefs.SetFloat("sen_value", .5f);
        }
        if (!PlayerPrefs.HasKey("Playing_first_time"))
        {
            PlayerPrefs.SetInt("Playing_first_time", 1);
        }
        if (!PlayerPrefs.HasKey("total_coins"))
        {
            PlayerPrefs.SetInt("total_coins", 10);
        }
        if (!PlayerPrefs.HasKey("air_strike_count"))
        {
            PlayerPrefs.SetInt("air_strike_count", 1);
        }
        if (!PlayerPrefs.HasKey("medic_pack_count"))
        {
            PlayerPrefs.SetInt("medic_pack_count", 2);
        }
        if (!PlayerPrefs.HasKey("grenade_count"))
        {
            PlayerPrefs.SetInt("grenade_count", 2);
        }
        if (!PlayerPrefs.HasKey("tut"))
        {
            PlayerPrefs.SetInt("tut", 0);
        }
        if (!PlayerPrefs.HasKey("rate_us_pressed"))
        {
            PlayerPrefs.SetInt("rate_us_pressed", 0);
        }
        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", 1);
        }
        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", 1);
        }
        // show_values.cal_stars reads positions 1 to 30 of each mission's stars string.
        for (int mission = 1; mission <= 3; mission++)
        {
            // 31 characters make index 30 valid; index 0 is never read.
            if (!PlayerPrefs.HasKey("stars_value" + mission))
            {
                PlayerPrefs.SetString("stars_value" + mission, new string('0', 31));
            }
        }

        show_values[] objs = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values script in objs)
        {
            script.show();
        }
    }

    /// <summary>
    /// The custom banner is requested only in dev_release builds and only when an ads object was
    /// found.
    /// </summary>
    void Show_Banner()
    {
        if (ads_obj != null && read_date.dev_release)
        {
            ads_obj.SendMessage("show_fb_custom_banner");
        }
    }




    /// <summary>
    /// Asks the ads object to dispose of the custom banner, if one was found.
    /// </summary>
    void Hide_Banner()
    {
        if (ads_obj != null)
        {
            ads_obj.SendMessage("dispose_custom_banner");
        }
    }

}
