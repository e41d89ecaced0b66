using UnityEngine;

/// <summary>
/// Holds the player bullet's damage value; C# does not let Damage hold a member of its own name.
/// </summary>
public class bullet_damage : MonoBehaviour
{
    public int Damage = 20;
}
