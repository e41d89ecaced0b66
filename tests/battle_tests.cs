using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class battle_tests : scene_test
{
    /// <summary>
    /// Holds the scene's named pieces (soldiers, paratrooper, attacker, player health, aim points,
    /// cover, alarm, kill text) that the tests drive and inspect.
    /// </summary>
    readonly battle_scene scene;

    // Built after the base constructor has emptied the scene.
    public battle_tests()
    {
        scene = battle_scene.build();
    }

    /// <summary>
    /// Puts the bullet's 0.2 sphere on the target's position so the frame's overlap check reports
    /// the hit; with damage 0 no Damage component is added, which the tests below treat as the
    /// default hit of fifty.
    /// </summary>
    static GameObject player_bullet(enemy_controller target, int damage = 0)
    {
        GameObject bullet = menu_scene.make("player_bullet", null, true, "Bullet");
        if (damage > 0)
        {
            bullet.AddComponent<Damage>().Damage = damage;
        }
        bullet.AddComponent<SphereCollider>().radius = .2f;
        bullet.transform.position = target.transform.position;
        bullet.SetActive(true);
        Engine.Frame(.05f);
        return bullet;
    }

    /// <summary>
    /// Reads the soldier's health bar slider, so a fresh soldier shows 100 and each hit shows 100
    /// minus the damage taken.
    /// </summary>
    static float health(enemy_controller soldier) => soldier.health_dis_contrl.GetComponent<Slider>().value;

    /// <summary>
    /// Spawns the scene's enemy bullet prefab at (0, 1.5, 20) and runs one frame, returning the
    /// mover so callers can read the point it aimed at.
    /// </summary>
    enemy_bullet_mover enemy_bullet()
    {
        GameObject bullet = Object.Instantiate(scene.bullet_prefab, new Vector3(0f, 1.5f, 20f), Quaternion.identity);
        Engine.Frame(.05f);
        return bullet.GetComponent<enemy_bullet_mover>();
    }

    [Fact]
    public void a_placed_soldier_fires_once_each_time_its_shooting_clip_ends()
    {
        frames(2);
        scene.soldier.start_shooting();
        // The 10- and 11-frame waits straddle the ends of the first and second shooting clips: 1
        // health lost after the first wait, 2 after the second.
        frames(10);
        int after_first_clip = 100 - scene.player_health.health;
        frames(11);
        Assert.Equal(1, after_first_clip);
        Assert.Equal(2, 100 - scene.player_health.health);
    }

    [Fact]
    public void bullets_hurt_by_their_damage_or_fifty_and_a_kill_counts_once()
    {
        frames(1);
        // Health trace: 100 - 40 = 60, the bullet without Damage takes 50 more to 10, then a 20
        // hit kills and marks that bullet's Damage as has_killed.
        player_bullet(scene.soldier, 40);
        Assert.Equal(60, health(scene.soldier));
        Assert.NotNull(GameObject.FindGameObjectWithTag("blood"));
        player_bullet(scene.soldier);
        Assert.Equal(10, health(scene.soldier));
        Assert.True(player_bullet(scene.soldier, 20).GetComponent<Damage>().has_killed);
        Assert.Equal("dead_soldier", scene.soldier.tag);

        // More hits, damage() and an air strike on the already dead soldier must leave the kill
        // count and the kills text at 1.
        player_bullet(scene.soldier, 20);
        scene.soldier.damage();
        scene.soldier.die_with_air_strike();
        Assert.Equal(1, GameManager.soldier_killed);
        Assert.Equal("1", scene.kills.text);
        // After 80 more frames no object tagged dead_soldier is left, so the body has been removed
        // by then.
        frames(80);
        Assert.Empty(GameObject.FindGameObjectsWithTag("dead_soldier"));
    }

    [Fact]
    public void damage_calls_hurt_or_kill_and_an_air_strike_explodes()
    {
        frames(1);
        // 100 - 30 = 70 on the paratrooper's bar; the kill count of 2 below comes from its air
        // strike plus the soldier's damage().
        scene.paratrooper.damage_is(30f);
        Assert.Equal(70, health(scene.paratrooper));
        scene.paratrooper.die_with_air_strike();
        Assert.NotNull(GameObject.FindGameObjectWithTag("explosion"));
        scene.soldier.damage();
        Assert.Equal(2, GameManager.soldier_killed);
        Assert.Equal("2", scene.kills.text);
    }

    [Fact]
    public void a_hit_over_80_explodes_only_the_soldiers_within_15()
    {
        // The extra soldier is added with 10f, inside the 15 range named by the test; the 90 hit
        // leaves the target at 10 but kills this one, which is the single counted kill, while the
        // paratrooper keeps 100.
        enemy_controller near = scene.add_soldier("near", 10f, false);
        frames(1);
        player_bullet(scene.soldier, 90);
        Assert.Equal(10, health(scene.soldier));
        Assert.Equal("dead_soldier", near.tag);
        Assert.Equal(100, health(scene.paratrooper));
        Assert.Equal(1, GameManager.soldier_killed);
    }

    [Fact]
    public void the_paratrooper_lands_then_shoots()
    {
        // After 100 frames the paratrooper is still above y = 1 and has not fired; 40 frames later
        // it rests at y = -0.3, compared to 3 decimals, and the player has lost health.
        frames(100);
        Assert.True(scene.paratrooper.transform.position.y > 1f);
        Assert.Equal(100, scene.player_health.health);
        frames(40);
        Assert.Equal(-.3f, scene.paratrooper.transform.position.y, 3);
        Assert.True(scene.player_health.health < 100);
    }

    [Fact]
    public void a_bullet_blocked_by_cover_does_no_damage_and_leaves_hit_particles()
    {
        GameObject cover = menu_scene.make("cover", null);
        // The Cover layer gets whatever number the layer table hands out; the unit sphere sits at
        // z = 10 on the bullet's line, 10 units from its spawn at z = 20 and at the same height.
        cover.layer = LayerMask.NameToLayer("Cover");
        cover.transform.position = new Vector3(0f, 1.5f, 10f);
        cover.AddComponent<SphereCollider>().radius = 1f;
        cover.SetActive(true);
        enemy_bullet();
        frames(5);
        Assert.Equal(100, scene.player_health.health);
        Assert.NotNull(GameObject.FindGameObjectWithTag("hit_particles"));
    }

    [Fact]
    public void a_turret_bullet_in_the_open_damages_the_player()
    {
        // With no cover the same bullet costs exactly one point of health and leaves no hit
        // particles.
        enemy_bullet();
        frames(5);
        Assert.Equal(99, scene.player_health.health);
        Assert.Null(GameObject.FindGameObjectWithTag("hit_particles"));
    }

    /// <summary>
    /// Twenty bullets, four frames each, and the set of points they aimed at; HashSet uses
    /// Vector3's exact Equals and hash, so only identical targets merge.
    /// </summary>
    HashSet<Vector3> targets_of_twenty_bullets()
    {
        HashSet<Vector3> aimed = new HashSet<Vector3>();
        for (int i = 0; i < 20; i++)
        {
            enemy_bullet_mover bullet = enemy_bullet();
            frames(4);
            aimed.Add(bullet.target);
        }
        return aimed;
    }

    [Fact]
    public void bullets_aim_at_every_position_and_in_cover_at_the_covering_ones()
    {
        HashSet<Vector3> aimed = targets_of_twenty_bullets();
        // Twenty picks are expected to cover both aim points; the second round does the same with
        // the covering points.
        Assert.Equal(2, aimed.Count);
        Assert.Contains(scene.aim_points.positions[1].transform.position, aimed);

        scene.cover.isCovering = true;
        aimed = targets_of_twenty_bullets();
        Assert.Equal(2, aimed.Count);
        Assert.Contains(scene.aim_points.covering_positions[1].transform.position, aimed);
        // Across both rounds of twenty bullets the player loses 20 health in total.
        Assert.Equal(100 - 20, scene.player_health.health);
    }

    [Fact]
    public void the_attacker_runs_to_its_spot_then_shoots_crouches_and_shoots_again()
    {
        Animator animator = scene.attacker.anim_controller;
        frames(45);
        // Assert.Equal uses Vector3's exact Equals, not the approximate ==, which holds here
        // because MoveTowards lands exactly on the target.
        Assert.Equal(new Vector3(-8f, 0f, 20f), scene.attacker.transform.position);
        Assert.True(animator.GetBool("attack"));

        animator.Play("shooting_state");
        frames(3);
        // Entering shooting_state raises the alarm count to 1 and starts the alarm sound; the
        // count still being 1 at the end shows it is raised only once.
        Assert.Equal(1, enemy_alarm_manager.enemy_alarmed);
        Assert.True(scene.alarm.isPlaying);
        animator.Play("idle_1");
        frames(1);
        animator.Play("shooting_state");
        frames(3);
        animator.Play("idle_1");
        frames(1);
        // Two shooting cycles clear attack and fire at least two bullets, whose count is kept for
        // the crouch check.
        Assert.False(animator.GetBool("attack"));
        int fired = enemy_alarm_manager.bullets_count_enemy;
        Assert.True(fired >= 2);

        animator.Play("crouch_state");
        // Crouching fires nothing and sets attack again, so the next shooting_state adds bullets.
        frames(3);
        Assert.Equal(fired, enemy_alarm_manager.bullets_count_enemy);
        animator.Play("idle_1");
        frames(1);
        Assert.True(animator.GetBool("attack"));
        animator.Play("shooting_state");
        frames(3);
        Assert.True(enemy_alarm_manager.bullets_count_enemy > fired);
        Assert.Equal(1, enemy_alarm_manager.enemy_alarmed);
    }

    [Fact]
    public void a_hit_while_running_pauses_the_run_until_the_hit_state_ends()
    {
        foreach ((Animator animator, Transform runner) in new[] {
            (scene.attacker.anim_controller, scene.attacker.transform),
            (scene.active_soldier.anim_controller, scene.active_soldier.transform) })
        {
            frames(5);
            // play_hit_2 sets being_hit at once, and the runner's position is taken to check that
            // it stays put during the hit.
            runner.SendMessage("play_hit_2");
            Assert.True(animator.GetBool("being_hit"));
            Vector3 hit_at = runner.position;
            // enemy_attacking_1 leaves a state's start only after max_shooting_allowed + 1 frames.
            animator.Play("hit_state");
            frames(8);
            Assert.Equal(hit_at, runner.position);
            // Back in run, being_hit clears within 3 frames and the runner moves off the recorded
            // spot.
            animator.Play("run");
            frames(3);
            Assert.False(animator.GetBool("being_hit"));
            Assert.NotEqual(hit_at, runner.position);
        }
    }

    [Fact]
    public void the_active_soldier_runs_to_its_spot_and_bursts_five_to_fourteen_repeats()
    {
        Animator animator = scene.active_soldier.anim_controller;
        frames(45);
        Assert.Equal(new Vector3(16f, 0f, 20f), scene.active_soldier.transform.position);
        int shots = 0;
        // Each shooting-then-idle pair counts one shot until attack clears; the cap of 20 ends the
        // loop if it never does, and 20 is outside the accepted 6 to 15.
        while (animator.GetBool("attack") && shots < 20)
        {
            animator.Play("shooting_state");
            frames(1);
            animator.Play("idle_1");
            frames(1);
            shots++;
        }
        Assert.InRange(shots, 6, 15);
        // A crouch cycle sets attack again for the next burst.
        animator.Play("crouch_state");
        frames(1);
        animator.Play("idle_1");
        frames(1);
        Assert.True(animator.GetBool("attack"));
    }

    [Fact]
    public void the_players_health_running_out_ends_the_game_and_stops_the_attacker()
    {
        // At 1 health a single turret bullet ends the game; the attacker's position then has to
        // stay the same over 5 more frames.
        scene.player_health.health = 1;
        enemy_bullet();
        frames(5);
        Assert.True(game_data.is_game_end);
        Vector3 stopped_at = scene.attacker.transform.position;
        frames(5);
        Assert.Equal(stopped_at, scene.attacker.transform.position);
    }
}
