/*
 * Moves an Animator-based enemy to the first transform of its assigned spot entry, then loops the
 * shooting and crouch animator states while facing the player, without spawning bullets itself.
 * Start requests the spot, Update runs the enemy there and hands over to start_attack, and
 * check_end_state advances the cycle each time the animator leaves the awaited state. play_hit_2
 * can interrupt a run with the hit state, after which check_end_state resumes running.
 */
using UnityEngine;

public class enemy_attacking_active_sol : MonoBehaviour {

    public Animator anim_controller;

    public GameObject bullet_prefab;
    public Transform bullet_fire_pos;
    private Transform cam_transform;
    private int bullet_count;

    private position_distributor pos_distributor;
    private Transform target_transform;

    public float speed = 5f; //Set to control the speed of the object.
    private int mover_pos_number = -1;

    private bool waiting_end_state;
    private bool wait_for_anim_start;

    /// <summary>
    /// Names checked with IsName on animator layer 0: index 0 is shooting, 1 is crouch and 2 is
    /// hit.
    /// </summary>
    private string[] states = new string[] { "shooting_state", "crouch_state", "hit_state" };
    private string current_state_name = System.String.Empty;

    private int counter;
    private dest_positions attacking_pos_class;

    private bool is_running;

    /// <summary>
    /// Public index into the dest_positions entries found under the dest_pos_active tag; it must be
    /// valid before Start, which uses it at once.
    /// </summary>
    public int my_spawn_id_is = -1;

    private int shoot_counter;
    private int max_shooting_allowed = 5;

    private Transform player_transform;
    private bool golden_bullet_start;

    void Awake()
    {
        // Uses the dest_pos_active tag, a separate set of spots from the one enemy_attacking_1
        // uses.
        attacking_pos_class = GameObject.FindGameObjectWithTag("dest_pos_active").GetComponent<dest_positions>();
    }

    public void start_action()
    {

    }


    void Start()
    {
        // player_transform is first read by start_attack, which only runs from Update after Start
        // has finished.
        request_for_next_attacking_pos();
        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        cam_transform = Camera.main.transform;
    }

    void Update()
    {

        // Runs every frame regardless of golden_bullet_start, which is only reset here.
        golden_bullet_start = false;
        start_movement();

     
        
        if (is_running)
        {

            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target_transform.position, step);
            transform.LookAt(target_transform);
            counter++;

            // Arrival is checked every fifth frame. Within 0.2 units the run ends and the shooting
            // round begins.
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
        if (waiting_end_state)
        {
            if (wait_for_anim_start)
            {
                if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
                {
                    // The state has begun, so the following frames wait in check_end_state for it
                    // to end. Entering the shooting state also turns the enemy toward the player.
                    wait_for_anim_start = false;
                    if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(states[0]))
                    {

                        transform.LookAt(player_transform.position);
                    }
                }
            }
            else
            {
                check_end_state();
            }
        }
    }

    public void start_attack()
    {
        is_running = false;
        // Random.Range with ints excludes the top, so this gives 5 to 14 extra passes. With 5, the
        // shooting state plays 6 times before crouch.
        max_shooting_allowed = Random.Range(5, 15);

        anim_controller.SetBool("hide", true);
        anim_controller.SetBool("attack", true);
        anim_controller.SetBool("shoot", true);


        waiting_end_state = true;
        wait_for_anim_start = true;
        current_state_name = states[0];
        transform.LookAt(player_transform.position);
    }

    public void check_end_state()
    {
        if (!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
        {
            waiting_end_state = false;
            if (current_state_name == states[0])
            {
                shoot_counter += 1;
                // shoot_counter carries across passes until it exceeds the limit, then resets to 0
                // for the next round.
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
                    anim_controller.SetBool("attack", false);
                    waiting_end_state = true;
                    wait_for_anim_start = true;
                    current_state_name = states[1];
                }
            }
            else if (current_state_name == states[1])
            {
                // Crouch ends by starting a new round with a fresh random pass count.
                start_attack();
            }
            else if (current_state_name == states[2])
            {
                is_running = true;
                anim_controller.SetBool("being_hit", false);

            }
        }
    }


    public void move_to_next_pos()
    {
        is_running = true;
        anim_controller.SetBool("running", true);
        anim_controller.SetFloat("rand_running", 0f);
    }

    void OnEnable()
    {
        // Detaching from any parent means that parent's movement no longer carries the enemy.
        transform.parent = null;
    }

    public void request_for_next_attacking_pos()
    {
        Transform req_next_pos = attacking_pos_class.array_class_of_trans[my_spawn_id_is].trasn[0];
        next_pos_is(req_next_pos, 1);
    }
    public void next_pos_is(Transform target_transform_is, int next_pos_number)
    {

        target_transform = target_transform_is;
        move_to_next_pos();
    }

    /// <summary>
    /// A hit during a run is tracked as the hit state, and the run resumes when it ends. Otherwise
    /// being_hit is pulsed for 0.2 s via make_hit_false.
    /// </summary>
    public void play_hit_2()
    {
        if (is_running)
        {
            is_running = false;
            anim_controller.SetBool("being_hit", true);


            waiting_end_state = true;
            wait_for_anim_start = true;
            current_state_name = states[2];
        }
        else
        {
            anim_controller.SetBool("being_hit", true);
            Invoke("make_hit_false", 0.2f);
        }
    }

    public void make_hit_false()
    {
        anim_controller.SetBool("being_hit", false);
    }



    internal static AnimationClip GetAnimationClipFromAnimatorByName(Animator animator, string name)
    {
        if (animator == null)
        {
            return null;
        }

        // Returns the first clip with the exact name. A null animator returns null silently; a
        // miss logs an error.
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


    public void stop_movement()
    {
        is_running = false;
    }

    public void start_movement()
    {
    }

    public void release_position()
    {
    }
}
