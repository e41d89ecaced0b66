using UnityEngine;

/// <summary>
/// Hands attack spots out to soldiers; the enemy scripts only name the type.
/// </summary>
public class position_distributor : MonoBehaviour
{
}
