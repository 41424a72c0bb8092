using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean slate: no saved prefs, a seeded Random, the example's scenes.
/// </summary>
public abstract class GameTest
{
    protected StringWriter shown = new StringWriter();

    protected GameTest()
    {
        Scenes.Register();
        Engine.output = shown;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Application.isMobilePlatform = false;
        Application.quitCalled = false;
        // What a first visit to the menu saves.
        PlayerPrefs.SetString("Setting_AggressionLevel", "MODERATE");
        PlayerPrefs.SetString("Setting_SoundCues", "On");
    }

    protected static T Get<T>(string name)
    {
        return Engine.Find(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return Engine.Find(name).activeSelf;
    }

    protected static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    protected static NightController Night(string map, int night)
    {
        PlayerPrefs.SetString("SelectedMap", map);
        PlayerPrefs.SetInt("SelectedNight", night);
        Engine.LoadFirstScene("NS_" + map);
        return Get<NightController>("NightController");
    }

    // A custom night from the menu: levels in the order of CustomNightManager.CustomNightCharacters.
    protected static NightController CustomNight(string challenge, params int[] levels)
    {
        string[] keys = { "Baldi", "Playtime", "Principal", "Bully", "Sweep", "Crafters", "GoldenBaldi", "FirstPrize", "ShadowBaldi", "NULL", "Beans", "PlaceFace" };
        for (int i = 0; i < keys.Length; i++)
        {
            PlayerPrefs.SetInt("CustomNight_" + keys[i] + "AI", i < levels.Length ? levels[i] : 0);
        }
        PlayerPrefs.SetString("CustomNight_ChallengeName", challenge);
        return Night("ClassicSchool", 6);
    }

    protected static void RunUntil(Func<bool> condition, float limit = 200f)
    {
        for (float t = 0; !condition(); t += Engine.step)
        {
            Assert.True(t < limit, "timed out");
            Engine.Frame();
        }
    }
}
