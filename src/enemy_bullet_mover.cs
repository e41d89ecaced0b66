/*
 * Moves an enemy bullet toward a point near the player at 150 units per second and decides on
 * arrival whether it harms the player. Awake picks a random aim point from enemy_bullet_positions,
 * using the cover list when the player's CoverBehaviour reports covering, and a spawner may
 * overwrite target before Start. Start rechecks covering, and Find_Target moves the aim onto the
 * first blocking collider.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy bullet; it flies to the aim its spawner gives, else to its own pick on the player, then
/// on past it.
/// </summary>
public class enemy_bullet_mover : MonoBehaviour
{

	GameObject player;
    public float damage = 2f;
    public GameObject hit_particles;

    [HideInInspector]
	public Vector3 target;

    public bool is_rocket;

    public bool is_turret;
    public bool on_boat;

	private bool is_no_damage_bullet;

	private int random_value;

	private bool is_cover_bullet;

	private bool if_reached;

	void Awake(){
		player = GameObject.FindGameObjectWithTag("Player").transform.Find("firing_target").gameObject;
		if(player.transform.parent.GetComponent<CoverBehaviour>().isCovering)
		{
			is_cover_bullet = true;
			// Random.Range with ints excludes the upper bound, so any entry can be chosen.
			random_value = Random.Range (0, GameObject.FindGameObjectWithTag ("Player").GetComponent<enemy_bullet_positions> ().covering_positions.Length);
			target = GameObject.FindGameObjectWithTag ("Player").GetComponent<enemy_bullet_positions> ().covering_positions [random_value].transform.position;
		}
		else
		{
			is_cover_bullet = false;
			random_value = Random.Range (0, GameObject.FindGameObjectWithTag ("Player").GetComponent<enemy_bullet_positions> ().positions.Length);
			target = GameObject.FindGameObjectWithTag ("Player").GetComponent<enemy_bullet_positions> ().positions [random_value].transform.position;
		}
		transform.LookAt (target);
	}
    void Start()
    {
		// Keeps the target, Awake's choice or the aim that the spawner set since.
		player = GameObject.FindGameObjectWithTag("Player").transform.Find("firing_target").gameObject;
		is_cover_bullet = player.transform.parent.GetComponent<CoverBehaviour>().isCovering;
		transform.LookAt (target);
		Find_Target ();
    }

	void Find_Target(){
		RaycastHit hit;
		// Linecast reports the first collider between the bullet and its aim. A hit not tagged
		// Player, or a Player-tagged collider on the Cover layer, becomes the new target at that
		// object's pivot, and the bullet stops doing damage.
		if (Physics.Linecast (transform.position, target, out hit)) {
			if (hit.collider.tag != "Player") {
				target = hit.collider.gameObject.transform.position;
				is_no_damage_bullet = true;
			}
			else if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Cover")) {
				target = hit.collider.gameObject.transform.position;
				is_no_damage_bullet = true;
			}
		}
	}

		

	void Update()
	{
		// A zero target means no aim was set, so the bullet stays put until destroy_after removes
		// it.
		if (target != Vector3.zero)
		{
			// MoveTowards lands exactly on the target, so equality holds on arrival. A bullet
			// fired while the player was not covering ends here, damaging the player by 1 only
			// when is_turret is set.
			if (transform.position == target && !is_cover_bullet)
			{
				if(!is_no_damage_bullet)
				{
					if(is_turret) {
						player.GetComponentInParent<player_damage_controller>().make_damage(1);
					}
				}
				else
                {
                    Instantiate(hit_particles, target, Quaternion.identity);
                }
                Destroy(gameObject);
				return;
			}

			if (transform.position == target && !if_reached) {
				if_reached = true;
			}
			if (!if_reached) {
				transform.position = Vector3.MoveTowards (transform.position, target, 150 * Time.deltaTime);
				transform.LookAt (target);
			} else {	
				// Past the target it flies straight on in the direction it faces.
				transform.position = Vector3.MoveTowards (transform.position, transform.position + transform.forward * 150f, 150 * Time.deltaTime);
			}

		}

		// A new timer starts each frame; the first one, started on the first frame, destroys the
		// bullet after 5 seconds.
		StartCoroutine (destroy_after ());
	}

	void OnTriggerEnter(Collider other)
	{	
		// Touching cover shows particles at the aim point rather than at the contact, and the
		// bullet keeps flying.
		if (other.gameObject.layer == LayerMask.NameToLayer ("Cover")) {
			Instantiate (hit_particles, target, Quaternion.identity);
		}
	}

	IEnumerator destroy_after()
	{
		yield return new WaitForSeconds (5f);
		Destroy (gameObject);
	}
}
