using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class slider_tests
{
    static void check_slider<T>(string key, Func<float> applied, float low) where T : MonoBehaviour, new()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        GameObject slider_obj = new GameObject("slider");
        slider_obj.SetActive(false);
        Slider slider = slider_obj.AddComponent<Slider>();
        dynamic script = slider_obj.AddComponent<T>();
        script.sen_slider = slider;
        slider_obj.SetActive(true);
        Assert.Equal(.5f, PlayerPrefs.GetFloat(key));
        Assert.Equal(.5f, slider.value);

        slider.value = .8f;
        script.on_slider_change();
        Assert.Equal(.8f, PlayerPrefs.GetFloat(key));
        Assert.Equal(.8f, applied());

        slider.value = 1.7f;
        script.on_slider_change();
        Assert.Equal(1f, applied());
        slider.value = -1f;
        script.on_slider_change();
        Assert.Equal(low, PlayerPrefs.GetFloat(key));
        Assert.Equal(low, slider.value);
    }

    [Fact]
    public void each_slider_stores_clamps_and_applies_its_value()
    {
        check_slider<music_value>("music_value", () => GameManager1.music_volume, 0f);
        check_slider<music_senstivity_value>("music_value", () => GameManager1.music_volume, 0f);
        check_slider<sound_value>("sound_value", () => GameManager1.sound_volume, 0f);
        check_slider<sound_senstivity_value>("sound_value", () => GameManager1.sound_volume, 0f);
        check_slider<sensitivity_value>("sen_value", () => CamaraJugador.sensitivity, .1f);
    }

    [Fact]
    public void the_camera_turns_faster_at_a_higher_sensitivity()
    {
        Engine.Clear();
        GameObject slider_obj = new GameObject("sensitivity");
        slider_obj.SetActive(false);
        sensitivity_value script = slider_obj.AddComponent<sensitivity_value>();
        script.sen_slider = slider_obj.AddComponent<Slider>();
        slider_obj.SetActive(true);
        Transform cam = new GameObject("camera").AddComponent<CamaraJugador>().transform;

        script.sen_slider.value = .2f;
        script.on_slider_change();
        Engine.Frame(.02f, 10f, 0f);
        float slow_turn = cam.rotation.eulerAngles.y;
        script.sen_slider.value = 1f;
        script.on_slider_change();
        Engine.Frame(.02f, 10f, 0f);
        Assert.True(cam.rotation.eulerAngles.y - slow_turn > slow_turn);
    }
}
