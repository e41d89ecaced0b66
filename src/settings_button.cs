using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a settings mute button: swaps its Image between the on and off sprites when pressed.
/// </summary>
public class settings_button : MonoBehaviour
{
    public Sprite[] on_off_sprites;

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
