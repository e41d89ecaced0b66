/*
 * Links a slider to the "sound_value" pref and GameManager1.sound_volume, refreshing on enable, on
 * start and on each slider change.
 */
using UnityEngine;
using UnityEngine.UI;

public class sound_senstivity_value : MonoBehaviour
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
        // The clamped value is saved, then set_value reloads it so the slider and the game volume
        // agree.
        newlevel = Mathf.Clamp(newlevel, 0, 1);
        PlayerPrefs.SetFloat("sound_value", newlevel);
        set_value();
    }
    public void set_value()
    {
        float sound_value;
        // A missing key gets 0.5, which is applied straight away.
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
