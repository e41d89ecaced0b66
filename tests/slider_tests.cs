/*
 * Checks that each settings slider saves its value to its PlayerPrefs key, applies it to a static
 * setting and clamps values out of range, and that a higher sensitivity turns a CamaraJugador
 * camera faster. check_slider expects its key to hold the 0.5 default written on enable, and
 * deletes all prefs at the end, so the next slider is re-enabled from a missing key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class slider_tests : scene_test
{
    static void check_slider(Slider slider, string key, Func<float> applied, float low)
    {
        Assert.Equal(.5f, PlayerPrefs.GetFloat(key));
        Assert.Equal(.5f, slider.value);

        slider.value = .8f;
        slider.SendMessage("on_slider_change");
        Assert.Equal(.8f, PlayerPrefs.GetFloat(key));
        Assert.Equal(.8f, applied());

        // Above range, the applied value is capped at 1; below range, it becomes low (0.1 for
        // sensitivity, 0 for volume), written both to PlayerPrefs and back to the slider.
        slider.value = 1.7f;
        slider.SendMessage("on_slider_change");
        Assert.Equal(1f, applied());
        slider.value = -1f;
        slider.SendMessage("on_slider_change");
        Assert.Equal(low, PlayerPrefs.GetFloat(key));
        Assert.Equal(low, slider.value);
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void each_slider_stores_clamps_and_applies_its_value()
    {
        menu_scene scene = menu_scene.build();
        PlayerPrefs.DeleteAll();
        scene.menu.setting_btn_pressed();
        // Each slider wrote the default on enable; they are checked one at a time from a missing key.
        check_slider(scene.sensitivity, "sen_value", () => CamaraJugador.sensitivity, .1f);
        scene.music.SendMessage("OnEnable");
        check_slider(scene.music, "music_value", () => GameManager1.music_volume, 0f);
        scene.music.SendMessage("OnEnable");
        // The second music slider and the second sound slider share their keys and statics with
        // the first ones.
        check_slider(scene.music_sensitivity, "music_value", () => GameManager1.music_volume, 0f);
        scene.sound.SendMessage("OnEnable");
        check_slider(scene.sound, "sound_value", () => GameManager1.sound_volume, 0f);
        scene.sound_sensitivity.SendMessage("OnEnable");
        check_slider(scene.sound_sensitivity, "sound_value", () => GameManager1.sound_volume, 0f);
    }

    [Fact]
    public void the_camera_turns_faster_at_a_higher_sensitivity()
    {
        menu_scene scene = menu_scene.build();
        scene.menu.setting_btn_pressed();
        Transform cam = new GameObject("camera").AddComponent<CamaraJugador>().transform;

        scene.sensitivity.value = .2f;
        scene.sensitivity.SendMessage("on_slider_change");
        // Both frames get the same input, so only the sensitivity differs.
        Engine.Frame(.02f, 10f, 0f);
        float slow_turn = cam.rotation.eulerAngles.y;
        scene.sensitivity.value = 1f;
        scene.sensitivity.SendMessage("on_slider_change");
        Engine.Frame(.02f, 10f, 0f);
        // The yaw gained at sensitivity 1 must exceed the whole yaw reached at 0.2.
        Assert.True(cam.rotation.eulerAngles.y - slow_turn > slow_turn);
    }
}
