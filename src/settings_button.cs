using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a settings mute button: shows the on or off sprite for its volume when it appears, and swaps
/// between them when pressed.
/// </summary>
public class settings_button : MonoBehaviour
{
    public Sprite[] on_off_sprites;
    public bool is_sound_button;

    void OnEnable()
    {
        float volume = is_sound_button ? GameManager1.sound_volume : GameManager1.music_volume;
        GetComponent<Image>().sprite = on_off_sprites[volume == 0 ? 1 : 0];
    }

    public void sprite_swap()
    {
        Image image = GetComponent<Image>();
        image.sprite = image.sprite == on_off_sprites[0] ? on_off_sprites[1] : on_off_sprites[0];
    }

    /// <summary>
    /// The sound button's name for the same swap.
    /// </summary>
    public void sprite_swap2()
    {
        sprite_swap();
    }
}
