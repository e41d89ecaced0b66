/*
 * Keeps a slider in step with the "music_value" pref and GameManager1.music_volume, on enable, on
 * start and whenever the slider moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class music_senstivity_value : MonoBehaviour
{
    public Slider sen_slider;
    void OnEnable()
    {
        set_value();
    }
    // Use this for initialization
    void Start()
    {
        set_value();
    }
    public void on_slider_change()
    {
        float newlevel = sen_slider.value * 1;
        // Clamped to 0 to 1 before saving, and set_value then reloads the pref and pushes it to
        // the slider and the game volume.
        newlevel = Mathf.Clamp(newlevel, 0, 1);
        PlayerPrefs.SetFloat("music_value", newlevel);
        set_value();
    }
    public void set_value()
    {
        float music_value;
        // A missing key is seeded with 0.5, and that value is used right away.
        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", .5f);
            music_value = .5f;
        }
        else
        {
            music_value = PlayerPrefs.GetFloat("music_value");
            music_value /= 1;
        }

        sen_slider.value = music_value;
        GameManager1.music_volume = music_value;
    }
}
