/*
 * Keeps a slider, the "sound_value" pref and GameManager1.sound_volume in step on enable, on start
 * and on slider changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class sound_value : MonoBehaviour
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
        // Saves the value limited to 0 to 1, then goes through set_value so every copy holds the
        // stored number.
        newlevel = Mathf.Clamp(newlevel, 0, 1);
        PlayerPrefs.SetFloat("sound_value", newlevel);
        set_value();
    }
    public void set_value()
    {
        float sound_value;
        // With no saved key, 0.5 is written and used for the slider and the volume.
        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", .5f);
            sound_value = .5f;
        }
        else
        {
            sound_value = PlayerPrefs.GetFloat("sound_value");
            sound_value /= 1;
        }

        sen_slider.value = sound_value;
        GameManager1.sound_volume = sound_value;
    }
}
