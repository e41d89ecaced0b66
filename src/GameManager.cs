using UnityEngine;

/// <summary>
/// Game-wide state read across scenes: the chosen level, the kill count and the game mode.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static int level_no;
    public static int soldier_killed;

    public enum GameMode
    {
        Gameplay
    };
}
