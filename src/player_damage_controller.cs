using UnityEngine;

/// <summary>
/// On the player: enemy hits lower its health, and the game ends when it runs out.
/// </summary>
public class player_damage_controller : MonoBehaviour
{
    public int health = 100;

    public void make_damage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            game_data.is_game_end = true;
        }
    }
}
