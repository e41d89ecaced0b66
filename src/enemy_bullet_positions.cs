/*
 * Holds the standing and covering aim points that enemy bullets pick from.
 */
using UnityEngine;

public class enemy_bullet_positions : MonoBehaviour {

	public GameObject[] positions;
	public GameObject[] covering_positions;
}
