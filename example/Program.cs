/*
 * Drives a whole session against the stub engine: builds the menu, steps frames, calls the menu's
 * methods and sends messages as a player's presses would, and prints the labels and static values
 * left behind. A sceneLoaded handler builds the battle scene when scene "1" loads, and play then
 * steps that battle, drives its Animators and prints the kill and alarm counters.
 */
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
            // Each call adds 0.05 to Time.time, so frames(60) spans 3 seconds and frames(100)
            // spans 5.
            Engine.Frame(.05f);
        }
    }

    public static void Main()
    {
        battle_scene battle = null;
        // Runs on every scene load, so battle is null unless the last scene loaded was named "1".
        SceneManager.sceneLoaded += (scene, mode) => battle = scene.name == "1" ? battle_scene.build() : null;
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
        // Pack one on the nec panel is set up by menu_scene as 100 coins at "$1.99".
        menu.nec_panel.SendMessage("buy_coins_pack_one");
        menu.nec_panel.SendMessage("ok_pressed");
        Console.WriteLine($"coins after a pack: {menu.coins.text}, back on the main panel {menu.main_panel.activeSelf}");

        menu.menu.play_btn_presssed();
        menu.menu.level_btn_pressed(3);
        menu.menu.play_game();
        // Engine.Frame performs a pending scene load at the end of the frame, clearing the menu
        // before the sceneLoaded handler runs.
        frames(1);
        Console.WriteLine($"level {GameManager.level_no}: loading \"{menu.loading_text.text}\", battle loaded {battle != null}");
        play(battle);
    }

    /// <summary>
    /// Runs the battle, moving the Animators' states as their controller would.
    /// </summary>
    static void play(battle_scene battle)
    {
        frames(60);
        // The level tells a placed soldier to open fire.
        battle.soldier.start_shooting();
        Animator[] animators = { battle.attacker.anim_controller, battle.active_soldier.anim_controller };
        // The Animator stub has no controller, so each state is set by hand and held for 4 frames
        // (0.2 s); the seven states take 1.4 s.
        foreach (string state in new[] { "shooting_state", "idle_1", "shooting_state", "idle_1", "crouch_state", "idle_1", "shooting_state" })
        {
            foreach (Animator animator in animators)
            {
                animator.Play(state);
            }
            frames(4);
        }
        // A root from make starts inactive, so the bullet is switched on only after its damage,
        // collider and position are set.
        GameObject bullet = menu_scene.make("player_bullet", null, true, "Bullet");
        bullet.AddComponent<Damage>().Damage = 100;
        bullet.AddComponent<SphereCollider>().radius = .2f;
        bullet.transform.position = battle.soldier.transform.position;
        bullet.SetActive(true);
        battle.paratrooper.die_with_air_strike();
        frames(100);
        Console.WriteLine($"battle: kills {GameManager.soldier_killed}, label {battle.kills.text}, player health {battle.player_health.health}, alarmed soldiers {enemy_alarm_manager.enemy_alarmed}, enemy bullets {enemy_alarm_manager.bullets_count_enemy}");
    }
}
