/*
 * Builds the menu scene in code and returns a menu_scene whose fields let Program press menu
 * methods and read labels. build puts GameManager1 and its click and music AudioSources on the
 * camera, hangs every panel under a Canvas carrying main_menu_1, and fills the panels with value
 * labels, mute buttons, volume and sensitivity sliders, coin shops and the loading screen. The
 * camera, ads and Canvas roots stay inactive until the last lines, so every script starts with its
 * references in place. make, label and children only create objects; value_label, slider,
 * mute_button and shop each attach and configure scripts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene in code as its scene asset would: objects made inactive, wired, then
/// activated (the scene asset itself is not written).
/// </summary>
public class menu_scene
{
    public main_menu_1 menu;
    public GameManager1 game_manager;
    public GameObject main_panel, level_panel, character_panel, settings_panel, store_panel, nec_panel;
    public GameObject rate_panel, want_to_rate, dialog, loading_panel, music_button, sound_button;
    public GameObject[] missions_locked, missions_unlocked, promos;
    public Text coins, stars, medic, air_strike, grenade, price, loading_text;
    public Slider music, music_sensitivity, sound, sound_sensitivity, sensitivity;

    /// <summary>
    /// A root is made inactive, so that its scripts wake when the scene is activated.
    /// </summary>
    public static GameObject make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.parent = parent == null ? null : parent.transform;
        // Active only when asked and parented: make("Canvas") is inactive, make("dialog", canvas)
        // is active yet hidden until the Canvas is, and make("loading_panel", canvas, false) is
        // inactive.
        obj.SetActive(active && parent != null);
        return obj;
    }

    public static Text label(GameObject parent, string name)
    {
        return make(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// The label is named after the value, e.g. "coins", and its show_values is told which value to
    /// show and which Text to write.
    /// </summary>
    static Text value_label(GameObject panel, show_values.value_type type)
    {
        Text text = label(panel, type.ToString());
        show_values values = text.gameObject.AddComponent<show_values>();
        values.type = type;
        values.text = text;
        return text;
    }

    static Slider slider<T>(GameObject panel) where T : MonoBehaviour, new()
    {
        GameObject obj = make(typeof(T).Name, panel);
        Slider slider = obj.AddComponent<Slider>();
        // dynamic is needed because the constraint does not expose sen_slider; a T without a
        // settable sen_slider taking a Slider fails only at run time with a binder exception.
        dynamic script = obj.AddComponent<T>();
        script.sen_slider = slider;
        return slider;
    }

    static GameObject mute_button(GameObject panel, string name, bool is_sound_button)
    {
        GameObject button = make(name, panel);
        // The Image comes first because settings_button reads it in OnEnable and sprite_swap.
        button.AddComponent<Image>();
        settings_button swap = button.AddComponent<settings_button>();
        // Two distinct sprites, since sprite_swap compares by reference; index 0 shows for a
        // nonzero volume and index 1 for zero.
        swap.on_off_sprites = new[] { new Sprite(), new Sprite() };
        swap.is_sound_button = is_sound_button;
        return button;
    }

    static nec_selection shop(GameObject panel, int packs)
    {
        nec_selection shop = panel.AddComponent<nec_selection>();
        shop.coins_count = new int[packs];
        shop.buy_prices = new string[packs];
        shop.pack_coins_text_fields = new Text[packs];
        shop.pack_price_text_fields = new Text[packs];
        for (int i = 0; i < packs; i++)
        {
            // Pack i gives 100 * (i + 1) coins for "$" + (i + 1) + ".99": pack 0 is 100 coins at
            // "$1.99", pack 4 is 500 coins at "$5.99".
            shop.coins_count[i] = 100 * (i + 1);
            shop.buy_prices[i] = "$" + (i + 1) + ".99";
            shop.pack_coins_text_fields[i] = label(panel, "pack_coins");
            shop.pack_price_text_fields[i] = label(panel, "pack_price");
        }
        return shop;
    }

    static GameObject[] children(GameObject parent, string name, int count)
    {
        GameObject[] made = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Names run name0, name1 and so on, e.g. promo0 to promo2.
            made[i] = make(name + i, parent);
        }
        return made;
    }

    public static menu_scene build()
    {
        menu_scene scene = new menu_scene();
        GameObject camera = make("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        scene.game_manager = camera.AddComponent<GameManager1>();
        scene.game_manager.click_sound = camera.AddComponent<AudioSource>();
        scene.game_manager.music_source = camera.AddComponent<AudioSource>();
        GameObject ads = make("ads", null, true, "ads_obj");
        ads.AddComponent<ads_stand_in>();

        GameObject canvas = make("Canvas");
        main_menu_1 menu = scene.menu = canvas.AddComponent<main_menu_1>();
        // An empty array rather than null.
        menu.anim = new GameObject[0];
        menu.banner_panel = make("banner_panel", canvas);
        menu.native_banner = make("native_banner", canvas);
        menu.dialog = scene.dialog = make("dialog", canvas);
        menu.adv_panel = make("adv_panel", canvas);
        menu.main_menu_panel = scene.main_panel = make("main_menu_panel", canvas);
        // Every panel but the main one, the dialog, want_to_rate, the banners and adv_panel starts
        // inactive.
        menu.level_selection_panel = scene.level_panel = make("level_selection_panel", canvas, false);
        menu.character_Selection = scene.character_panel = make("character_Selection", canvas, false);
        menu.setting_menu_panel = scene.settings_panel = make("setting_menu_panel", canvas, false);
        menu.store_penel_play = scene.store_panel = make("store_penel_play", canvas, false, "store");
        menu.nec_panel = scene.nec_panel = make("nec_panel", canvas, false, "nec");
        menu.rate_us_panel = scene.rate_panel = make("rate_us_panel", canvas, false);
        menu.want_to_rate = scene.want_to_rate = make("want_to_rate", canvas);
        menu.loading_panel = scene.loading_panel = make("loading_panel", canvas, false);

        scene.coins = value_label(scene.main_panel, show_values.value_type.coins);
        scene.stars = value_label(scene.main_panel, show_values.value_type.stars);
        more_games more = make("more_games", scene.main_panel).AddComponent<more_games>();
        // more_games and the scene share one array of three promo objects.
        more.games_panels = scene.promos = children(more.gameObject, "promo", 3);

        mission_sel_locking locking = scene.level_panel.AddComponent<mission_sel_locking>();
        locking.mission_locked = scene.missions_locked = children(scene.level_panel, "locked", 2);
        locking.mission_unlocked = scene.missions_unlocked = children(scene.level_panel, "unlocked", 2);

        // Each is a one-element array; the music button reads music_volume, the sound button
        // sound_volume, when it is enabled.
        menu.settings_music_btn = new[] { scene.music_button = mute_button(scene.settings_panel, "music_button", false) };
        menu.settings_sound_btn = new[] { scene.sound_button = mute_button(scene.settings_panel, "sound_button", true) };
        scene.music = slider<music_value>(scene.settings_panel);
        scene.music_sensitivity = slider<music_senstivity_value>(scene.settings_panel);
        scene.sound = slider<sound_value>(scene.settings_panel);
        scene.sound_sensitivity = slider<sound_senstivity_value>(scene.settings_panel);
        scene.sensitivity = slider<sensitivity_value>(scene.settings_panel);

        // The store panel gets a shop with zero packs, so its arrays are all empty; the nec panel
        // below gets five.
        shop(scene.store_panel, 0);
        scene.medic = value_label(scene.store_panel, show_values.value_type.medic);
        scene.air_strike = value_label(scene.store_panel, show_values.value_type.airstrike);
        scene.grenade = value_label(scene.store_panel, show_values.value_type.grenade);
        purchase_meta meta = scene.store_panel.AddComponent<purchase_meta>();
        meta.price = 50;
        meta.text_label = scene.price = label(scene.store_panel, "price");
        shop(scene.nec_panel, 5);

        scene.loading_panel.AddComponent<loading_screen>();
        scene.loading_text = scene.loading_panel.AddComponent<Text>();
        // Two hint lines for the loading panel's show_random_texts.
        scene.loading_panel.AddComponent<show_random_texts>().texts = new[] { "Take cover to reload.", "Air strikes clear a whole spot." };

        // Activation comes last; Engine.Frame calls Start only on objects active in the hierarchy,
        // so nothing starts before this.
        camera.SetActive(true);
        ads.SetActive(true);
        canvas.SetActive(true);
        return scene;
    }
}
