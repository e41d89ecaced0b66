/*
 * Runs a legacy Animation soldier that waits or parachutes in, then loops a shooting clip that
 * fires a bullet each time it restarts. Start sets up references and the first clip. Update keeps
 * the current clip playing, moves a paratrooper down to its landing point, and does nothing while
 * the soldier is dead or the GUI is not in Gameplay mode. Health starts at 100 and drops through
 * trigger hits and the damage, damage_is, explode and die_with_air_strike messages. The first of
 * these to take it to zero or below plays a death clip and calls died_actions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class enemy_controller : MonoBehaviour {

	private GameObject player;
    /// <summary>
    /// Cached once in Start. The soldier faces this point, and every fifth shot aims at it even if
    /// the player has moved since.
    /// </summary>
    private Vector3 player_pos;

    [HideInInspector]
    public int my_pos_id = -1;

    public Transform cam_transform;

    private dest_positions dest_script;
    private NavMeshAgent agent;

    private bool is_running;

    /// <summary>
    /// Clip names by index: 7 plays first, 5 is shooting, 4 is the usual death and 6 is the
    /// explosion death.
    /// </summary>
    public string[] animations;
    private string current_animation;

    public Animation anim;

    public GameObject bullet_prefab;
    public Transform bullet_fire_pos;

    private bool is_dead;

    public GameObject blood_prefab;
    public Transform blood_ins_pos;

    private Vector3 target_point;

    private int health_value = 100;
    /// <summary>
    /// Frame counter for the paratrooper descent, which only moves on every fifth frame.
    /// </summary>
    private int counter;

    public GameObject air_strike_explosion;
    public GameObject arrow_ptr;
    /// <summary>
    /// is_dead stops Update, while is_soldier_dead guards the damage methods so the death actions
    /// run once.
    /// </summary>
    private bool is_soldier_dead;

    private int bullet_count;


    public GameObject health_dis_contrl;

    private InGameGUI gui_script;

    [Header("For Paratrooper Only")]
    [Header("*************")]
    public bool is_paratrooper;

    public GameObject parachute_obj;

    private Rigidbody gameobject_rigid;

    void Awake()
    {
        if (is_paratrooper)
        {
            // Paratroopers drop onto a point 0.3 below where they were placed, starting 50 units
            // above it.
            target_point = new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z);
            transform.position = new Vector3(transform.position.x, transform.position.y + 50, transform.position.z);
        }
    }

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
        player_pos = player.transform.position;
        cam_transform = Camera.main.transform;
        dest_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();

        // An id past the last spot is replaced by a random one.
        if (my_pos_id==-1 || my_pos_id>=dest_script.dest_pos.Length) {
            my_pos_id = Random.Range(0, dest_script.dest_pos.Length);
        }

        is_running = true;

        if (!is_paratrooper)
        {
            target_point = Vector3.zero;
        }
        anim.CrossFade(animations[7],.01f);
        current_animation = animations[7];

        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();

        // The arrow pointer only shows on levels up to 9.
        if(GameManager.level_no<=9 && arrow_ptr!=null)
        {
            arrow_ptr.SetActive(true);
        }
        // Integer Random.Range excludes 360, so the yaw is a whole degree from 0 to 359.
        transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
        gameobject_rigid = GetComponent<Rigidbody>();
	}

	void Update () {
        if(is_dead || gui_script.Mode!=GameManager.GameMode.Gameplay)
        {
            // A dead paratrooper loses its parachute and falls under physics; the useGravity check
            // makes this run only once.
            if (is_paratrooper && is_dead)
            {
                if(parachute_obj!=null && parachute_obj.activeSelf)
                {
                    parachute_obj.SetActive(false);
                }
                if(!gameobject_rigid.useGravity)
                {
                    gameobject_rigid.isKinematic = false;
                    gameobject_rigid.useGravity = true;
                }
            }
            return;
        }
        if(is_running)
        {
            counter++;
            if (counter >= 5)
            {
                counter = 0;

                // Example: at 60 frames per second the step is 0.75 units every fifth frame, about
                // 9 units a second, so the 50.3 unit drop takes about 5.6 seconds.
                if (is_paratrooper)
                {
                    transform.position = Vector3.MoveTowards(transform.position, target_point, 45f * Time.deltaTime);
                    float dis = Vector3.Distance(target_point,transform.position);

                    transform.LookAt(player_pos);

                    if (dis <= 0.2f)
                    {
                        // Started by name on each fifth frame while within 0.2 and still running.
                        // Each copy waits 0.5 s and sets the same shooting state.
                        StartCoroutine("start_shooting_paraTrooper");
                        if(parachute_obj!=null)
                        {
                            parachute_obj.SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            transform.LookAt(player_pos);
        }

        // Each time the current clip finishes it is restarted, so the shooting clip fires one
        // bullet per play.
        if (!(anim.IsPlaying(current_animation)))
        {
            anim.CrossFade(current_animation, .01f);
            if (current_animation == animations[5])
            {
                GameObject bullet_instantiate =
                Instantiate(bullet_prefab, bullet_fire_pos.position, Quaternion.identity);

                enemy_bullet_mover enemy_bullet = bullet_instantiate.GetComponent<enemy_bullet_mover>();

                // Aims near the camera, and every fifth shot at the player.
                enemy_bullet.target = new Vector3(cam_transform.position.x + Random.Range(-2, 2),
                    cam_transform.position.y + Random.Range(-1.5f, .5f), cam_transform.position.z);
                
                // Integer Random.Range(-2, 2) gives an x offset from -2 to 1, and the float y
                // offset spans -1.5 to 0.5. This replaces the target the bullet chose in its Awake
                // before its Start runs, and shots 5, 10, 15 and so on use player_pos instead.
                bullet_count += 1;
                if (bullet_count % 5 == 0)
                {
                    enemy_bullet.target = player_pos;
                }
            }
        }
	}

    /// <summary>
    /// Delay between landing and starting to shoot.
    /// </summary>
    IEnumerator start_shooting_paraTrooper()
    {
        yield return new WaitForSeconds(0.5f);
        is_running = false;
        current_animation = animations[5];
    }

    public void start_shooting()
    {
        // Paratroopers only start shooting from their landing coroutine.
        if(is_paratrooper)
        {
            return;
        }
        is_running = false;
        current_animation = animations[5];

    }

	void OnTriggerEnter(Collider other){

		// Hits keep lowering health and spawning blood after death, but the death branch runs only
		// once because of is_soldier_dead.
		if (other.CompareTag ("Bullet")) {						
            Damage bullet_dsm = other.gameObject.GetComponent<Damage>();
            if (bullet_dsm!=null)
            {
                health_value -= bullet_dsm.Damage;
                health_dis_contrl.SendMessage("change_health", health_value);
                // A hit over 80 damage sends explode with this soldier's position to every other
                // enemy_soldier. Dead soldiers have been retagged, so they are not reached.
                if(bullet_dsm.Damage>80)
                {
                    GameObject [] allEnemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
                    if (allEnemies.Length > 0) {
                        foreach (GameObject enemy in allEnemies) {
                            if(enemy!=null && enemy!=this.gameObject)
                            enemy.SendMessage("explode",transform.position);
                        }
                    }
                }
            }
            else {
                // A Bullet without a Damage component takes 50, so two such hits kill from full
                // health.
                health_value -= 50;
                health_dis_contrl.SendMessage("change_health", health_value);
             }
            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
            if (health_value<=0 && !is_soldier_dead)
            {
                is_dead = true;
                anim.Stop();
                anim.CrossFade(animations[4],.1f);
                current_animation =animations[4];
				died_actions ();

                // Sends Active to the bullet object that made the kill.
                other.gameObject.SendMessage("Active");
            }

		}		
	}



    public void damage()
    {
        if(!is_soldier_dead)
        {
            // 200 is more than the starting 100, so one call kills from full health.
            health_value -= 200;
            print("damage is called "+health_value);
            health_dis_contrl.SendMessage("change_health", health_value);
            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
            if (health_value <= 0)
            {
                is_dead = true;
                anim.CrossFade(animations[4], .01f);
                current_animation = animations[4];
                died_actions();
            }          
        }
    }

    public void damage_is(float damage_done)
    {
        if (!is_soldier_dead)
        {
            // The cast truncates toward zero, so 33.9 removes 33.
            health_value -= (int)damage_done;
            health_dis_contrl.SendMessage("change_health", health_value);
            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
            if (health_value <= 0)
            {
                is_dead = true;
                anim.CrossFade(animations[4], .01f);
                current_animation = animations[4];
                died_actions();
            }
        }
    }
    public void explode(Vector3 point)
    {
        if (!is_soldier_dead)
        {
            float dis = Vector3.Distance(transform.position, point);
            // Only soldiers within 15 units take the 100 blast damage. Their Rigidbody switches to
            // physics even if they survive.
            if (dis <= 15)
            { 
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().useGravity = true;
                health_value -= 100;
                health_dis_contrl.SendMessage("change_health", health_value);
                Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
                if (health_value <= 0)
                {
                    is_dead = true;
                    // The explosion death clip plays at 0.8 speed.
                    anim.GetComponent<Animation>()[animations[6]].speed = .8f;
                    anim.CrossFade(animations[6], .01f);
                    current_animation = animations[6];
                    died_actions();
                }
            }
        }
    }

    public void die_with_air_strike()
    {
        if (!is_soldier_dead)
        { 
            // Health starts at 100 and only goes down, so 1000 always takes it to zero or below
            // and the air strike kills in one call.
            health_value -= 1000;
            health_dis_contrl.SendMessage("change_health", health_value);
            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
            if (health_value <= 0)
            {
                is_dead = true;
                anim.CrossFade(animations[4], .01f);
                current_animation = animations[4];
                if(air_strike_explosion!=null)
                {
                    Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
                }
                died_actions();
            }
        }
    }

    public void died_actions()
    {
        is_soldier_dead = true;
        // The new tag takes this soldier out of FindGameObjectsWithTag("enemy_soldier") lookups
        // and is the tag that enemy_attacking_1.Update checks.
        transform.tag = "dead_soldier";
        GameManager.soldier_killed++;
        InGameGUI gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        gui_script.update_soldier_killed();

        // The object and all its components are removed 4 seconds later.
        Destroy(gameObject, 4f);


    }

    public void my_spawn_id(int id)
    {
        // Takes effect only when called before Start, which checks the range.
        my_pos_id = id;
    }


}
