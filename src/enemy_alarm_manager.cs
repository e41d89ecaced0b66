using UnityEngine;

/// <summary>
/// Counts alarmed soldiers and their bullets, and sounds the alarm while they shoot.
/// </summary>
public class enemy_alarm_manager : MonoBehaviour
{
    public static int enemy_alarmed;
    public static int bullets_count_enemy;
    public AudioSource alarm_sound;

    public void check_for_sound()
    {
        if (!alarm_sound.isPlaying)
        {
            alarm_sound.volume = GameManager1.sound_volume;
            alarm_sound.Play();
        }
    }
}
