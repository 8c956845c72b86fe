// Each test starts the game afresh, as a new run of the example: the game's static state as it was
// before the first start, no saved preferences, the AppAche replacement, then the boot.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly (FieldInfo field, object value)[] statics = typeof(ADS).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();
    protected readonly StringWriter output = new StringWriter();

    // before runs on the fresh state, before the boot: saved preferences, the system language.
    protected void Boot(Action before = null)
    {
        foreach (var (field, value) in statics)
            field.SetValue(null, value);
        EngineHost.Reset();
        Application.systemLanguage = SystemLanguage.English;
        Advertisement.Ready = true;
        Advertisement.Result = ShowResult.Finished;
        Console.SetOut(output);
        before?.Invoke();
        Game.Start();
        // The AppAche ad and its icon come over real HTTP, which may take longer than the boot's frames.
        for (int i = 0; i < 50 && !Find("Canvas/AppAcheAdsIcon"); i++)
            Do("wait 0.1");
    }

    // No script of the game may have thrown.
    public void Dispose() => Assert.Empty(EngineHost.Errors);

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Game.Do(command);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected static string SpriteOf(string name) => Find(name).GetComponent<Image>().sprite?.name;

    // From the start screen to the map, as the Start button does.
    protected static void ToMap() => Do("tap ADS.Show MapScreen", "wait 0.1");

    // From the map into the level's start panel of that map, saved as open, then the level runs.
    protected static void StartLevel(int map)
    {
        PlayerPrefs.SetInt("map_unlocked", System.Math.Max(map, PlayerPrefs.GetInt("map_unlocked")));
        ToMap();
        Do("tap MapScreen.choose_map " + map, "tap btnOnGame.OnGame", "wait 1", "tap GameOver.start_restart");
    }

    protected static GameScreen Level => Find("Canvas").GetComponent<GameScreen>();

    // A shot that hits the orc that stands.
    protected static void Kill()
    {
        var orc = GameObject.FindGameObjectsWithTag("Orc").First(o => o.GetComponent<Collider>().enabled);
        Do("tap Hero.ready_shot", "wait 0.2", "release", "hit arrow(Clone) " + orc.name, "wait 2");
    }
}
