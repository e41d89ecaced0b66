using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and a first launch, and ends with no message left unreceived.
/// </summary>
public class scene_test : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected int quits;
    readonly TextWriter console = Console.Out;

    public scene_test()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        GameManager1.make_character_selection = false;
        GameManager1.make_weapon_selection = false;
        game_data.is_game_end = false;
        GameManager.soldier_killed = 0;
        enemy_alarm_manager.enemy_alarmed = 0;
        enemy_alarm_manager.bullets_count_enemy = 0;
        Console.SetOut(log);
        Application.quitting += count_quit;
    }

    void count_quit() => quits++;

    protected static void frames(int count, float delta_time = .05f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(delta_time);
        }
    }

    public void Dispose()
    {
        Application.quitting -= count_quit;
        Console.SetOut(console);
        Assert.DoesNotContain("has no receiver", log.ToString());
    }
}
