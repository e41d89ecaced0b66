/*
 * Drives the main menu through a scene from menu_scene.build, calling its button handlers directly
 * and checking which panels are active, the PlayerPrefs it writes, the static GameManager fields
 * and the captured log. Each test inherits scene_test, so it starts from empty PlayerPrefs and
 * reset statics, counts Application.quitting calls in quits, and ends by failing if any message
 * found no receiver. Work the menu does later, such as scene loads, audio volume and label text,
 * is checked only after frames or Engine.Frame advances the engine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class menu_tests : scene_test
{
    [Fact]
    public void first_launch_writes_defaults_and_consent_is_asked_until_given()
    {
        // Building on empty PlayerPrefs is a first launch, so the defaults below are written, and
        // the coins label shows the 10 default coins.
        menu_scene scene = menu_scene.build();
        Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
        Assert.Equal(2, PlayerPrefs.GetInt("medic_pack_count"));
        Assert.Equal(2, PlayerPrefs.GetInt("grenade_count"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound_value"));
        Assert.Equal(.5f, PlayerPrefs.GetFloat("sen_value"));
        Assert.Equal(1, PlayerPrefs.GetInt("levels_unlocked"));
        Assert.Equal("10", scene.coins.text);
        Assert.Equal("0", scene.stars.text);
        // Consent has not been given yet, so the dialog opens on enable.
        Assert.True(scene.dialog.activeSelf);

        // Disabling and re-enabling the menu runs its enable logic again, which checks consent
        // afresh each time.
        scene.menu.gameObject.SetActive(false);
        scene.menu.gameObject.SetActive(true);
        Assert.True(scene.dialog.activeSelf);
        // Once yes_consent records consent, later enables keep the dialog hidden.
        scene.menu.yes_consent(0);
        Assert.False(scene.dialog.activeSelf);
        scene.menu.gameObject.SetActive(false);
        scene.menu.gameObject.SetActive(true);
        Assert.False(scene.dialog.activeSelf);
    }

    [Fact]
    public void panels_lead_from_play_through_level_and_character_to_the_battle_scene()
    {
        // sceneLoaded is a static event, so the listener is removed again before the asserts.
        string loaded = null;
        System.Action<Scene, LoadSceneMode> on_loaded = (scene_loaded, mode) => loaded = scene_loaded.name;
        SceneManager.sceneLoaded += on_loaded;
        menu_scene scene = menu_scene.build();
        frames(1);

        scene.menu.setting_btn_pressed();
        Assert.True(scene.settings_panel.activeSelf);
        Assert.False(scene.main_panel.activeSelf);
        scene.menu.back_of_setting_pressed();
        scene.menu.play_btn_presssed();
        Assert.True(scene.level_panel.activeSelf);
        scene.menu.back_of_level_selection_pressed();
        Assert.True(scene.main_panel.activeSelf);
        Assert.False(scene.level_panel.activeSelf);
        // The back and play presses play the game manager's click sound.
        Assert.True(scene.game_manager.click_sound.isPlaying);

        scene.menu.play_btn_presssed();
        scene.menu.level_btn_pressed(3);
        // The chosen level is kept in the static GameManager.level_no for the battle scene to
        // read.
        Assert.Equal(3, GameManager.level_no);
        Assert.True(scene.character_panel.activeSelf);
        Assert.False(scene.level_panel.activeSelf);
        // The loading panel appears at once, but the load itself completes only after a frame.
        scene.menu.play_game();
        Assert.True(scene.loading_panel.activeSelf);
        frames(1);
        SceneManager.sceneLoaded -= on_loaded;
        // Level 3 still loads the scene named "1", and the load removes the menu's main camera.
        Assert.Equal("1", loaded);
        Assert.Null(Camera.main);
    }

    [Fact]
    public void return_flags_open_character_and_level_selection_once()
    {
        // Both flags set before build make the menu open the character and level panels instead of
        // the main panel, and it clears them so this happens only once.
        GameManager1.make_character_selection = true;
        GameManager1.make_weapon_selection = true;
        menu_scene scene = menu_scene.build();
        Assert.True(scene.character_panel.activeSelf);
        Assert.True(scene.level_panel.activeSelf);
        Assert.False(scene.main_panel.activeSelf);
        Assert.False(GameManager1.make_character_selection || GameManager1.make_weapon_selection);
    }

    [Fact]
    public void mute_buttons_store_and_apply_the_volume_and_swap_their_sprite()
    {
        menu_scene scene = menu_scene.build();
        scene.menu.setting_btn_pressed();
        Image music_image = scene.music_button.GetComponent<Image>();
        // The sprite is kept so the swap can be checked by reference.
        Sprite unmuted = music_image.sprite;

        // One click mutes: 0 goes to PlayerPrefs and the static volume, and the button gets the
        // other sprite.
        scene.menu.music_clicked(scene.music_button);
        Assert.Equal(0f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal(0f, GameManager1.music_volume);
        Assert.NotSame(unmuted, music_image.sprite);
        // The music source takes the new volume only after a frame, and it keeps playing at volume
        // 0 rather than stopping.
        frames(1);
        Assert.Equal(0f, scene.game_manager.music_source.volume);
        Assert.True(scene.game_manager.music_source.isPlaying);
        // A second click restores 1 and the same unmuted sprite instance.
        scene.menu.music_clicked(scene.music_button);
        Assert.Equal(1f, GameManager1.music_volume);
        Assert.Same(unmuted, music_image.sprite);

        Sprite sound_unmuted = scene.sound_button.GetComponent<Image>().sprite;
        scene.menu.sound_clicked(scene.sound_button);
        Assert.Equal(0f, PlayerPrefs.GetFloat("sound_value"));
        Assert.Equal(0f, GameManager1.sound_volume);
        Assert.NotSame(sound_unmuted, scene.sound_button.GetComponent<Image>().sprite);
    }

    [Fact]
    public void store_and_coin_shop_return_to_the_panel_that_opened_them()
    {
        menu_scene scene = menu_scene.build();
        // ok_pressed on the store returns to whichever panel was active when the store opened,
        // here the main panel.
        scene.menu.store_open();
        Assert.False(scene.main_panel.activeSelf);
        scene.store_panel.SendMessage("ok_pressed");
        Assert.True(scene.main_panel.activeSelf);
        Assert.False(scene.store_panel.activeSelf);

        // Settings, then store, then coin shop: each ok_pressed steps back one panel, so the main
        // panel stays hidden.
        scene.menu.setting_btn_pressed();
        scene.menu.store_open();
        Assert.False(scene.settings_panel.activeSelf);
        scene.menu.nec_open();
        Assert.False(scene.store_panel.activeSelf);
        scene.nec_panel.SendMessage("ok_pressed");
        Assert.True(scene.store_panel.activeSelf);
        scene.store_panel.SendMessage("ok_pressed");
        Assert.True(scene.settings_panel.activeSelf);
        Assert.False(scene.main_panel.activeSelf);
    }

    [Fact]
    public void coin_packs_and_remove_ads_are_answered_unpaid()
    {
        menu_scene scene = menu_scene.build();
        scene.menu.nec_open();
        // Both packs are sent, but total_coins stays at its default of 10 because no payment is
        // made.
        scene.nec_panel.SendMessage("buy_coins_pack_one");
        scene.nec_panel.SendMessage("buy_coins_pack_fifth");
        scene.menu.remove_adds();
        Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
        Assert.Contains("cash pack 5: not paid", log.ToString());
        Assert.Contains("remove ads: not paid", log.ToString());
    }

    [Fact]
    public void exit_rate_asks_for_a_rating_only_past_two_levels_before_rate_is_pressed()
    {
        menu_scene scene = menu_scene.build();
        // exit itself only opens the rate panel.
        scene.menu.exit();
        Assert.True(scene.rate_panel.activeSelf);
        scene.rate_panel.SetActive(false);

        // With the default of 1 level unlocked, exit_rate quits at once.
        scene.menu.exit_rate();
        Assert.Equal(1, quits);
        // At 3 levels unlocked, exit_rate opens the rate panel instead of quitting, until
        // rate_us_btn_pressed has been called.
        PlayerPrefs.SetInt("levels_unlocked", 3);
        scene.menu.exit_rate();
        Assert.Equal(1, quits);
        Assert.True(scene.rate_panel.activeSelf);
        scene.menu.rate_us_btn_pressed();
        scene.menu.exit_rate();
        Assert.Equal(2, quits);
        scene.menu.quit();
        Assert.Equal(3, quits);
    }

    [Fact]
    public void yes_or_no_opens_the_rate_panel_or_quits()
    {
        menu_scene scene = menu_scene.build();
        // A 1 swaps the question for the rate panel without quitting; a 0 stores 0 under
        // yes_no_rate_us and quits.
        scene.menu.yes_or_no(1);
        Assert.False(scene.want_to_rate.activeSelf);
        Assert.True(scene.rate_panel.activeSelf);
        Assert.Equal(0, quits);
        scene.menu.yes_or_no(0);
        Assert.Equal(0, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.Equal(1, quits);
    }

    [Fact]
    public void labels_show_the_stored_counts_and_the_stars_sum()
    {
        // Each key holds one digit per level: 30 threes plus 30 ones give 120, and the leading 0
        // adds nothing.
        PlayerPrefs.SetString("stars_value1", "0" + new string('3', 30));
        PlayerPrefs.SetString("stars_value2", "0" + new string('1', 30));
        PlayerPrefs.SetInt("medic_pack_count", 7);
        menu_scene scene = menu_scene.build();
        Assert.Equal("120", scene.stars.text);
        scene.menu.store_open();
        // The store labels are filled after a frame: medic from the stored 7, the other counts
        // from first-launch defaults.
        frames(1);
        Assert.Equal("7", scene.medic.text);
        Assert.Equal("1", scene.air_strike.text);
        Assert.Equal("2", scene.grenade.text);
        Assert.Equal("50", scene.price.text);
    }

    [Fact]
    public void the_second_mission_unlocks_at_twenty_levels()
    {
        // 19 levels keep the second mission locked, and 20 unlock it.
        PlayerPrefs.SetInt("levels_unlocked", 19);
        menu_scene scene = menu_scene.build();
        scene.menu.play_btn_presssed();
        Assert.True(scene.missions_unlocked[0].activeSelf);
        Assert.True(scene.missions_locked[1].activeSelf);
        Assert.False(scene.missions_unlocked[1].activeSelf);

        PlayerPrefs.SetInt("levels_unlocked", 20);
        // Re-enabling the level panel makes it read levels_unlocked again.
        scene.level_panel.SetActive(false);
        scene.level_panel.SetActive(true);
        Assert.True(scene.missions_unlocked[1].activeSelf);
        Assert.False(scene.missions_locked[1].activeSelf);
    }

    [Fact]
    public void more_games_shows_the_next_promo_each_time_and_loading_shows_a_tip()
    {
        menu_scene scene = menu_scene.build();
        // Each enable of the main panel shows the next of the three promos, wrapping around, with
        // only one shown.
        int shown = System.Array.FindIndex(scene.promos, promo => promo.activeSelf);
        scene.main_panel.SetActive(false);
        scene.main_panel.SetActive(true);
        Assert.True(scene.promos[(shown + 1) % 3].activeSelf);
        Assert.Single(scene.promos, promo => promo.activeSelf);

        scene.menu.play_game();
        // One frame lets the loading panel show a tip taken from its texts array.
        Engine.Frame(.05f);
        Assert.Contains(scene.loading_text.text, scene.loading_panel.GetComponent<show_random_texts>().texts);
    }
}
