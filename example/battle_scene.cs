/*
 * Builds the battle scene's objects in code and returns a battle_scene holding the references
 * Program drives and reads. build makes the player with cover, health and enemy aim points, the
 * camera, the HUD kill label, the alarm and two lists of attack spots. It then makes inactive
 * prefabs, two legacy-Animation soldiers, an attacker copied from a prefab and an Animator-driven
 * active soldier. Roots come out of menu_scene.make inactive and are switched on once wired, so
 * their scripts start with every field set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the battle scene ("1") in code as its scene asset would: the player, the HUD, the attack
/// spots, the alarm, and one soldier of each kind.
/// </summary>
public class battle_scene
{
    public GameObject player;
    public player_damage_controller player_health;
    public CoverBehaviour cover;
    public enemy_bullet_positions aim_points;
    public Text kills;
    public GameObject bullet_prefab, blood_prefab, air_strike_prefab, attacker_prefab;
    public enemy_controller soldier, paratrooper;
    public enemy_attacking_1 attacker;
    public enemy_attacking_active_sol active_soldier;
    public AudioSource alarm;

    /// <summary>
    /// Each name becomes a clip of length 0.5 s, which at speed 1 and 0.05 s frames plays for 10
    /// frames; the same array goes to enemy_controller.animations so the names it asks for exist.
    /// </summary>
    static readonly string[] clips = { "idle", "walk", "run", "hit", "die", "shoot", "explode_die", "start" };

    /// <summary>
    /// Passes active as true, so children come out active while a root still comes out inactive.
    /// </summary>
    static GameObject make(string name, GameObject parent = null, string tag = "Untagged") => menu_scene.make(name, parent, true, tag);

    static GameObject at(GameObject obj, float x, float y, float z)
    {
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// center_y lifts the sphere: radius 1 with center_y 1 spans heights 0 to 2 above the object's
    /// origin.
    /// </summary>
    static SphereCollider collider(GameObject obj, float radius, float center_y = 0f)
    {
        SphereCollider sphere = obj.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.center = new Vector3(0f, center_y, 0f);
        return sphere;
    }

    static dest_positions spots(string tag, float x)
    {
        GameObject obj = make(tag, null, tag);
        dest_positions spots = obj.AddComponent<dest_positions>();
        spots.dest_pos = new[] { at(make("spot", obj), x, 0f, 20f).transform };
        // The single spawn-id list reuses the dest_pos array, so spawn id 0 and placed soldiers
        // share the one spot at (x, 0, 20).
        spots.array_class_of_trans = new[] { new dest_positions.trans_array { trasn = spots.dest_pos } };
        obj.SetActive(true);
        return spots;
    }

    static GameObject[] points(GameObject parent, float y, params float[] xs)
    {
        GameObject[] made = new GameObject[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            made[i] = at(make("aim", parent), xs[i], y, 0f);
        }
        return made;
    }

    /// <summary>
    /// A legacy-Animation soldier, placed or dropped by parachute, with its health display.
    /// </summary>
    public enemy_controller add_soldier(string name, float x, bool is_paratrooper)
    {
        GameObject obj = at(make(name, null, "enemy_soldier"), x, 0f, 30f);
        Animation animation = obj.AddComponent<Animation>();
        foreach (string clip in clips)
        {
            animation.AddClip(new AnimationClip { name = clip, length = .5f }, clip);
        }
        obj.AddComponent<Rigidbody>().useGravity = false;
        collider(obj, 1f, 1f);
        enemy_controller soldier = obj.AddComponent<enemy_controller>();
        soldier.animations = clips;
        soldier.anim = animation;
        soldier.is_paratrooper = is_paratrooper;
        soldier.bullet_prefab = bullet_prefab;
        soldier.blood_prefab = blood_prefab;
        soldier.air_strike_explosion = air_strike_prefab;
        // Fire and blood points sit 1.5 up; the fire point is one unit nearer the player, at z 29
        // against the soldier's 30.
        soldier.bullet_fire_pos = at(make("fire_pos", obj), x, 1.5f, 29f).transform;
        soldier.blood_ins_pos = at(make("blood_pos", obj), x, 1.5f, 30f).transform;
        // Only a paratrooper gets a parachute child; a placed soldier's field stays null.
        soldier.parachute_obj = is_paratrooper ? make("parachute", obj) : null;
        soldier.health_dis_contrl = make("health", obj);
        health_display display = soldier.health_dis_contrl.AddComponent<health_display>();
        display.health_slider = soldier.health_dis_contrl.AddComponent<Slider>();
        display.health_slider.value = 100;
        obj.SetActive(true);
        return soldier;
    }

    public static battle_scene build()
    {
        battle_scene scene = new battle_scene();
        scene.player = at(make("player", null, "Player"), 0f, 0f, 0f);
        scene.cover = scene.player.AddComponent<CoverBehaviour>();
        scene.player_health = scene.player.AddComponent<player_damage_controller>();
        scene.aim_points = scene.player.AddComponent<enemy_bullet_positions>();
        scene.aim_points.positions = points(scene.player, 1.2f, .3f, -.3f);
        scene.aim_points.covering_positions = points(scene.player, 2.6f, .5f, -.5f);
        at(make("firing_target", scene.player), 0f, 1.5f, 0f);
        collider(scene.player, 1f, 1f);

        // The MainCamera tag lets the Camera.main stub find this camera.
        GameObject camera = at(make("Main Camera", null, "MainCamera"), 0f, 1.6f, 0f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CamaraJugador>();
        GameObject gui = make("gui", null, "ingamegui");
        // The chained assignment makes the HUD's label and scene.kills the same Text.
        gui.AddComponent<InGameGUI>().soldier_killed_text = scene.kills = menu_scene.label(gui, "kills");
        GameObject alarm = make("alarm", null, "alarm_manager");
        alarm.AddComponent<enemy_alarm_manager>().alarm_sound = scene.alarm = alarm.AddComponent<AudioSource>();
        foreach (GameObject root in new[] { scene.player, camera, gui, alarm })
        {
            root.SetActive(true);
        }
        // Spots at x -8 and 16 line up with the attacker and the active soldier placed below.
        spots("dest_pos", -8f);
        spots("dest_pos_active", 16f);

        // Prefabs stay inactive, as assets do; Instantiate makes active copies.
        scene.blood_prefab = make("blood", null, "blood");
        scene.air_strike_prefab = make("air_strike", null, "explosion");
        scene.bullet_prefab = make("enemy_bullet");
        enemy_bullet_mover mover = scene.bullet_prefab.AddComponent<enemy_bullet_mover>();
        mover.is_turret = true;
        // Both bullet prefabs share this one hit_particles object.
        mover.hit_particles = make("hit_particles", null, "hit_particles");
        collider(scene.bullet_prefab, .1f);

        // add_soldier reads bullet_prefab, blood_prefab and air_strike_prefab from this instance,
        // so it must run after they are set above.
        scene.soldier = scene.add_soldier("soldier", 0f, false);
        scene.paratrooper = scene.add_soldier("paratrooper", 30f, true);

        scene.attacker_prefab = at(make("attacker"), -8f, 0f, 30f);
        enemy_attacking_1 attacker = scene.attacker_prefab.AddComponent<enemy_attacking_1>();
        attacker.anim_controller = scene.attacker_prefab.AddComponent<Animator>();
        attacker.bullet_prefab = make("attacker_bullet");
        attacker.bullet_prefab.AddComponent<enemy_bullet_mover>().hit_particles = mover.hit_particles;
        attacker.bullet_fire_pos = at(make("fire_pos", scene.attacker_prefab), -8f, 1.5f, 29f).transform;
        attacker.muzzle = make("muzzle", scene.attacker_prefab).transform;
        // As a spawner does: the copy wakes, is given its spawn id, and starts on the next frame.
        scene.attacker = Object.Instantiate(scene.attacker_prefab, scene.attacker_prefab.transform.position, Quaternion.identity).GetComponent<enemy_attacking_1>();
        // 0 is the only index the spot lists made by spots have.
        int spawn_id = 0;
        scene.attacker.SendMessage("my_spawn_id", spawn_id);

        GameObject active = at(make("active_soldier"), 16f, 0f, 30f);
        scene.active_soldier = active.AddComponent<enemy_attacking_active_sol>();
        scene.active_soldier.anim_controller = active.AddComponent<Animator>();
        // Unlike the attacker, this soldier is built directly rather than copied, and its spawn id
        // is set on the field.
        scene.active_soldier.my_spawn_id_is = 0;
        active.SetActive(true);
        return scene;
    }
}
