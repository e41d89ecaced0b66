/*
 * Keeps a slider in step with the "sen_value" pref and the static CamaraJugador.sensitivity.
 */
using UnityEngine;
using UnityEngine.UI;

public class sensitivity_value : MonoBehaviour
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
        // The lower bound is 0.1, so dragging to 0 saves 0.1, and set_value then moves the slider
        // back to 0.1.
        newlevel = Mathf.Clamp(newlevel, 0.1f, 1f);
        PlayerPrefs.SetFloat("sen_value", newlevel);
        set_value();
    }
    public void set_value()
    {
        float sensitivity_value;
        if (!PlayerPrefs.HasKey("sen_value"))
        {
            PlayerPrefs.SetFloat("sen_value", .5f);
            sensitivity_value = .5f;
        }
        else
        {
            sensitivity_value = PlayerPrefs.GetFloat("sen_value");
            sensitivity_value /= 1;
        }

        sen_slider.value = sensitivity_value;
        // Each refresh also updates the live camera sensitivity, so changes apply at once.
        CamaraJugador.sensitivity = sensitivity_value;
    }
}
