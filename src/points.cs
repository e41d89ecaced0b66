/*
 * Data holder for a mission point: a reference object plus mission id, name, description and hint
 * strings.
 */
using UnityEngine;

public class points : MonoBehaviour {
    public GameObject point_obj;
    public string mission;
    public string mission_name;
    public string mission_desc;
    public string mission_hint;
}
