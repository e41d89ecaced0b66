using UnityEngine;

/// <summary>
/// Sits on the menu's main camera: keeps the volumes and the return flags, plays the click sound on
/// the Click message, and keeps its music at the music volume.
/// </summary>
public class GameManager1 : MonoBehaviour
{
    public static float music_volume = 1f;
    public static float sound_volume = 1f;
    public static bool make_character_selection;
    public static bool make_weapon_selection;

    public AudioSource click_sound;
    public AudioSource music_source;

    void Start()
    {
        music_source.volume = music_volume;
        music_source.Play();
    }

    void Update()
    {
        music_source.volume = music_volume;
    }

    public void Click()
    {
        click_sound.volume = sound_volume;
        click_sound.Play();
    }
}
