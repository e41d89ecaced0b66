using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle HUD: the game mode soldiers check before acting, and the kill label.
/// </summary>
public class InGameGUI : MonoBehaviour
{
    public GameManager.GameMode Mode = GameManager.GameMode.Gameplay;
    public Text soldier_killed_text;

    public void update_soldier_killed()
    {
        soldier_killed_text.text = GameManager.soldier_killed.ToString();
    }
}
