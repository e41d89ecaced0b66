/*
 * Mirrors a slider onto the "music_value" pref and GameManager1.music_volume, refreshing on
 * enable, on start and on every slider change.
 */
using UnityEngine;
using UnityEngine.UI;

public class music_value : MonoBehaviour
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
        // Saves the value clamped to 0 to 1, then set_value reloads it, so the slider, pref and
        // volume all end up holding the same number.
        newlevel = Mathf.Clamp(newlevel, 0, 1);
        PlayerPrefs.SetFloat("music_value", newlevel);
        set_value();
    }
    public void set_value()
    {
        float music_value;
        // When the pref is missing, 0.5 is stored and used for both the slider and the volume.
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
