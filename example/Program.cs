using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part on a first launch: builds the menu, runs frames, presses what a player
/// would and prints what each shows; scene "1" then builds and plays the battle.
/// </summary>
public static class Program
{
    static void frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(.05f);
        }
    }

    public static void Main()
    {
        bool battle_loaded = false;
        SceneManager.sceneLoaded += (scene, mode) => battle_loaded = scene.name == "1";
        Application.quitting += () => Console.WriteLine("quit");

        menu_scene menu = menu_scene.build();
        frames(2);
        Console.WriteLine($"first launch: coins {menu.coins.text}, stars {menu.stars.text}, consent dialog shown {menu.dialog.activeSelf}");
        menu.menu.yes_consent(0);

        menu.menu.setting_btn_pressed();
        menu.menu.music_clicked(menu.music_button);
        menu.sensitivity.value = .8f;
        menu.sensitivity.SendMessage("on_slider_change");
        Console.WriteLine($"settings: music volume {GameManager1.music_volume}, sensitivity {CamaraJugador.sensitivity}");

        menu.menu.store_open();
        frames(1);
        Console.WriteLine($"store: medic {menu.medic.text}, air strike {menu.air_strike.text}, grenade {menu.grenade.text}, item price {menu.price.text}");
        menu.store_panel.SendMessage("ok_pressed");
        menu.menu.back_of_setting_pressed();

        menu.menu.nec_open();
        menu.nec_panel.SendMessage("buy_coins_pack_one");
        menu.nec_panel.SendMessage("ok_pressed");
        Console.WriteLine($"coins after a pack: {menu.coins.text}, back on the main panel {menu.main_panel.activeSelf}");

        menu.menu.play_btn_presssed();
        menu.menu.level_btn_pressed(3);
        menu.menu.play_game();
        frames(1);
        Console.WriteLine($"level {GameManager.level_no}: loading \"{menu.loading_text.text}\", battle loaded {battle_loaded}");
    }
}
