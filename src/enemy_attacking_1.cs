/*
 * Drives an Animator-based enemy that either runs to an assigned spot or attacks from where it
 * stands, then cycles through the shooting and crouch animator states while firing at the player.
 * Start chooses how it opens. Update moves the enemy toward target_transform until it is within
 * 0.2 units, and start_attack arms a state wait that Update and check_end_state resolve by polling
 * layer 0 of the animator. While the awaited shooting state plays, Update spawns
 * enemy_bullet_mover bullets aimed at the player and raises the static counters on
 * enemy_alarm_manager. Other objects steer it through public methods such as my_spawn_id,
 * play_hit_2, make_shoot_true and make_shoot_false.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.TerrainToMesh;

public class enemy_attacking_1 : MonoBehaviour
{

    public bool stand_attack;
    public bool i_am_alarmed;
    private int mover_pos_number = -1;
    public float speed = 5f; //Set to control the speed of the object.

    /// <summary>
    /// State names compared with IsName on animator layer 0; check_end_state branches on index 0
    /// (shooting), 1 (crouch) and 2 (hit).
    /// </summary>
    private string[] states = new string[] { "shooting_state", "crouch_state", "hit_state", "idle_1" };
    private string current_state_name = System.String.Empty;

    /// <summary>
    /// Index into attacking_pos_class.array_class_of_trans, set only through my_spawn_id.
    /// </summary>
    private int my_spawn_id_is = -1;
    private bool once = false;
    public Animator anim_controller;


    public GameObject bullet_prefab;
    public Transform bullet_fire_pos;
    public Transform muzzle;
    private Transform cam_transform;
    private int bullet_count;
    private GameObject enemy_alarm_manager_obj;

    private position_distributor pos_distributor;
    private Transform target_transform;

    /// <summary>
    /// Number of extra shooting passes before the crouch state. start_attack and
    /// start_attack_standing both leave it at 1, so each attack round plays the shooting state
    /// twice.
    /// </summary>
    private int max_shooting_allowed = 5;

    /// <summary>
    /// waiting_end_state means a state is being tracked. wait_for_anim_start splits that into
    /// waiting for the state to begin, handled in Update, and waiting for it to end, handled in
    /// check_end_state.
    /// </summary>
    private bool waiting_end_state;
    private bool wait_for_anim_start;

    private int counter;
    private dest_positions attacking_pos_class;

    private bool is_running;

    private int shoot_counter;
    private int temp_int;
    private Transform player_transform;
    private bool golden_bullet_start;
    private Vector3 aim_pos;

	private bool pos_bool = true;
	private int pos_int_count;

	[HideInInspector]
	public bool player_is_near = true;

	private int shooting_frames;

	/// <summary>
	/// Set by true_bool and cleared by the firing branch in Update, so at most one bullet is
	/// spawned per true_bool call.
	/// </summary>
	private bool wait;
	RaycastHit hit;
	private bool no_player;

	private int hit_bullet_count;

    void Awake()
    {
        // Runs in Awake so the dest_positions reference exists before Start requests a spot.
        attacking_pos_class = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();
    }
   
	void Start ()
    {
        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        cam_transform = Camera.main.transform;
       
        enemy_alarm_manager_obj = GameObject.FindGameObjectWithTag("alarm_manager");

        // A standing enemy goes straight to shooting. Otherwise it runs to the first spot of its
        // spawn entry and starts attacking when it arrives.
        if (stand_attack)
        {
            start_attack_standing();
        }
        else
        {
            request_for_next_attacking_pos();
        }

        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {      
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("start_random_sounds");
        }
    }

    public void start_attack_standing()
    {
        is_running = false;

        max_shooting_allowed = Random.Range(1, 3);
		max_shooting_allowed = 1;

        // These three parameters lead into the shooting state; check_end_state later clears shoot
        // and attack before it waits for the crouch state.
        anim_controller.SetBool("hide", true);
        anim_controller.SetBool("attack", true);
        anim_controller.SetBool("shoot", true);


        waiting_end_state = true;
        wait_for_anim_start = true;
        current_state_name = states[0];
        transform.LookAt(player_transform.position);

        // temp_int flips between 0 and 1 on each attack start; nothing reads it.
        if (temp_int == 0)
        {
            temp_int = 1;
        }
        else if (temp_int == 1)
        {
            temp_int = 0;
        }
    }
	/// <summary>
	/// Clears player_is_near, which makes Update set the Idle parameter instead of firing;
	/// make_shoot_false sets it back.
	/// </summary>
	public void make_shoot_true()
	{
		player_is_near = false;
	}
	public void make_shoot_false()
	{
		player_is_near = true;
	}

   

	void Update ()
    {
		// enemy_controller.died_actions gives a killed soldier this tag, and after that nothing
		// below runs.
		if (this.gameObject.tag=="dead_soldier") {
			return;
		}
        if (game_data.is_game_end)
        {
            return;
        }
        
       
        if (golden_bullet_start)
        {
            golden_bullet_start = false;
            start_movement();
        }

        if (is_running)
        {
            // Example: speed 5 at 60 frames per second moves about 0.083 units per frame.
            // MoveTowards never overshoots, so the enemy settles on the target and the fifth-frame
            // distance check catches the arrival.
            float step = speed * Time.deltaTime; // calculate distance to move

            transform.position = Vector3.MoveTowards(transform.position, target_transform.position, step);
            transform.LookAt(target_transform);
            counter++;

            if (counter >= 5)
            {
                counter = 0;
                float check_dis = Vector3.Distance(transform.position, target_transform.position);
                if (check_dis <= 0.2f)
                {
                    is_running = false;
                    start_attack();
                }
            }
        }

        if(waiting_end_state)
        {
            if(wait_for_anim_start)
            {
                // Runs each frame while the awaited state is playing and wait_for_anim_start is
                // still set.
                if(anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
                {
					if(!player_is_near)
					{
						anim_controller.SetBool ("Idle", true);
					}
					else
					{
						anim_controller.SetBool ("Idle", false);
					
						// shooting_frames counts frames in the shooting state; after
						// max_shooting_allowed + 1 frames (2 with the value 1) a new aim point is
						// picked and the state is left to finish.
						if(shooting_frames<=max_shooting_allowed) {
							shooting_frames++;
						}
						else {
							aim_pos = new Vector3 (cam_transform.position.x + Random.Range (-max_shooting_allowed, max_shooting_allowed), cam_transform.position.y + Random.Range (-max_shooting_allowed, max_shooting_allowed), cam_transform.position.z);
							wait_for_anim_start = false;
							shooting_frames = 0;

							if(no_player)
							{
								this.gameObject.SendMessage ("player_find");
							}
						}
					
						// pos_bool is true only until the first shooting frame, so an aim point
						// near the camera is picked here once; later picks happen when a pass
						// ends.
						if (pos_bool) {
							aim_pos = new Vector3 (cam_transform.position.x + Random.Range (-max_shooting_allowed, max_shooting_allowed), cam_transform.position.y + Random.Range (-max_shooting_allowed, max_shooting_allowed), cam_transform.position.z);
							pos_bool = false;
						}
						// Spawns one bullet, counts this enemy once in the static enemy_alarmed
						// total, adds to bullets_count_enemy and asks the alarm manager object to
						// check its sound.
						if(wait){
							wait = false;
							transform.LookAt (player_transform.position);

							anim_controller.speed = .7f;

							if (!i_am_alarmed) 
							{
								i_am_alarmed = true;
								enemy_alarm_manager.enemy_alarmed++;
							}
							GameObject bullet_instantiate = 
								Instantiate (bullet_prefab, bullet_fire_pos.position, Quaternion.identity);
							enemy_alarm_manager.bullets_count_enemy++;
							enemy_alarm_manager_obj.SendMessage ("check_for_sound");
							enemy_bullet_mover enemy_bullet = bullet_instantiate.GetComponent<enemy_bullet_mover> ();
							StartCoroutine (flash_the_muzzel ());

							if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
								GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_fire_sound");
							}

							bullet_count += 1;

							// Aims at the player.
							enemy_bullet.target = player_transform.transform.position;

						}
						// Scheduled on every shooting frame. true_bool re-arms wait only while the
						// attack parameter is still true, so no shot is armed during crouch.
						Invoke ("true_bool",0.005f);
					}

                }
                else
                {
					// Until the animator reaches the awaited state, the enemy keeps facing the
					// player and refreshes player_transform through player_find.
					transform.LookAt (player_transform);
                    this.gameObject.SendMessage ("player_find");
                }
            }
            else
            {
                check_end_state();
            }
        }
	}
		void true_bool(){
			if (!anim_controller.GetBool ("attack")) {
				return;
			}
			wait = true;
		}

	/// <summary>
	/// Shows the muzzle object briefly; 0.01 s is shorter than most frames, so it hides on the next
	/// frame or soon after.
	/// </summary>
	private IEnumerator flash_the_muzzel()
	{
		muzzle.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.01f);
		muzzle.gameObject.SetActive (false);
	}

   

    /// <summary>
    /// Runs on arrival and after each crouch, so an enemy keeps cycling between shooting and crouch
    /// until something stops it.
    /// </summary>
    public void start_attack()
    {
        is_running = false;
		max_shooting_allowed = Random.Range(1, 3);
		max_shooting_allowed = 1;

        anim_controller.SetBool("hide", true);
        anim_controller.SetBool("attack", true);
        anim_controller.SetBool("shoot", true);


        waiting_end_state = true;
        wait_for_anim_start = true;
        current_state_name = states[0];
		transform.LookAt (player_transform.position);

        if (temp_int == 0)
        {
            temp_int = 1;
        }
        else if (temp_int == 1)
        {
            temp_int = 0;
        }
    }
    

    public void check_end_state()
    {
        // Acts only once the animator has left the awaited state; the state that just finished
        // decides the next one.
        if(!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
        {
            waiting_end_state = false;
            if (current_state_name == states[0])
            {
                shoot_counter += 1;
                // With max_shooting_allowed at 1, the first pass ends with shoot_counter 1 and
                // repeats. The second ends with 2, which resets the counter and moves on to
                // crouch.
                if (shoot_counter <= max_shooting_allowed)
                {
                    waiting_end_state = true;
                    wait_for_anim_start = true;
                    current_state_name = states[0];
                }
                else
                {
                    shoot_counter = 0;
                    anim_controller.SetBool("shoot", false);
                    // Clearing wait stops an already armed shot from firing when the next round's
                    // shooting state starts.
                    wait = false;
                    anim_controller.SetBool("attack", false);
                    waiting_end_state = true;
                    wait_for_anim_start = true;
                    current_state_name = states[1];
                }
            }
			else if (current_state_name == states [1])
			{
				// After crouch the cycle starts over with a fresh shooting round.
				start_attack ();
			}
			else if (current_state_name == states [2])
			{
				// A hit taken while running ends here, and the run to target_transform resumes.
				is_running = true;
				anim_controller.SetBool ("being_hit", false);

			}
        }
    }

    public void stop_movement()
    {
        is_running = false;
    }

    public void move_to_next_pos()
    {
        is_running = true;
        anim_controller.SetBool("running", true);
        anim_controller.SetFloat("rand_running", 0f);
    }

    public void request_for_next_attacking_pos()
    {
        // Takes the first transform listed for this enemy's spawn entry.
        Transform req_next_pos = attacking_pos_class.array_class_of_trans[my_spawn_id_is].trasn[0];
        next_pos_is(req_next_pos, 1);
    }
    public void next_pos_is(Transform target_transform_is, int next_pos_number)
    {
        target_transform = target_transform_is;
        move_to_next_pos();
    }

    /// <summary>
    /// While running, the hit animation is tracked as a state so check_end_state can resume the
    /// run. Otherwise being_hit is only pulsed for 0.2 s through make_hit_false.
    /// </summary>
    public void play_hit_2()
    {
        if (is_running)
        {
            is_running = false;
            anim_controller.SetBool("being_hit", true );


            waiting_end_state = true;
            wait_for_anim_start = true;
            current_state_name = states[2];
        }
        else
        {
            anim_controller.SetBool("being_hit", true);       
            Invoke("make_hit_false",0.2f);
        }
    }
    public void make_hit_false()
    {
        anim_controller.SetBool("being_hit",false);
    }



    internal static AnimationClip GetAnimationClipFromAnimatorByName(Animator animator, string name)
    {
        if (animator == null)
        {
            return null;
        }

        // Linear search of the controller's clips where the first exact name match wins. A miss
        // logs an error and returns null; a null animator returns null without logging.
        for (int i = 0; i < animator.runtimeAnimatorController.animationClips.Length; i++)
        {
            if (animator.runtimeAnimatorController.animationClips[i].name == name)
            {
                return animator.runtimeAnimatorController.animationClips[i];
            }
        }

        Debug.LogError("Animation clip: " + name + " not found");
        return null;
    }

    public void golden_bullet()
    {
        // Update clears this flag and calls start_movement on its next frame.
        golden_bullet_start = true;
    }

	public void start_movement()
	{
	}

	public void release_position()
	{
	}

    public void my_spawn_id(int id)
    {
        // Must run before Start on an enemy without stand_attack, because Start reads the id at
        // once through request_for_next_attacking_pos.
        my_spawn_id_is = id;
    }

    /// <summary>
    /// Finds the player again; no_player stays true while there is none.
    /// </summary>
    public void player_find()
    {
        // Reached through SendMessage from Update while the awaited state has not started, and
        // when no_player is set as a shooting pass ends. If no player is found, the old
        // player_transform stays in place.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        no_player = player == null;
        if (!no_player)
        {
            player_transform = player.transform;
        }
    }
}
