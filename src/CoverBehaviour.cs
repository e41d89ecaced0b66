using UnityEngine;

/// <summary>
/// On the player: whether the player is in cover, which changes where enemy bullets aim.
/// </summary>
public class CoverBehaviour : MonoBehaviour
{
    public bool isCovering;
}
