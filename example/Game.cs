// Unity's part at run time: starts the game on the AppAche replacement and turns each typed command
// into what the player does, then runs a frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Name of the last scene Frame announced. It starts empty, so the first frame after a load
    /// prints that scene's heading.
    /// </summary>
    static string scene = "";

    public static void Start()
    {
        Application.identifier = "com.example.orcarcher";
        // Points the ad API at the local server. A second Start call would return the same
        // address.
        AppAcheAds.ApiURL = AppAcheServer.Server.Start();
        // Scenes and prefabs are registered before LoadScene asks for Initializer by name.
        Scenes.Register();
        SceneManager.LoadScene("Initializer");
        // Half a second for the boot, before the player can touch anything.
        for (int i = 0; i < 30; i++)
            Frame();
    }

    // tap <Component>.<method> [arg], move <x> <y>, release, hit <object> <target>, key <KeyCode>, wait <seconds>, show
    public static void Do(string line)
    {
        // RemoveEmptyEntries makes runs of spaces count as one. An empty line gives no words,
        // which Command treats as nothing to do.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A missing word, a bad number or an unknown key name throws here and lands in the
            // catch, which prints the usage.
            Command(words);
        }
        catch (Exception)
        {
            Console.WriteLine("commands: tap <Component>.<method> [arg], move <x> <y>, release, hit <object> <target>, key Escape, wait <seconds>, show");
        }
        // A frame runs after every line, even an empty or failed one, so each command also costs
        // one frame.
        Frame();
    }

    static void Command(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case "tap":
                // For "tap Hero.shot 2", name is [Hero, shot] and the argument is "2". A name
                // without a dot throws and prints the usage.
                var name = words[1].Split('.');
                Tap(name[0], name[1], words.Length > 2 ? words[2] : null);
                break;
            case "move":
                // Numbers are read with a dot whatever the machine's culture, so "move 100.5 200"
                // always parses.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "release":
                EngineHost.Release();
                // Release is followed by a tap on Hero.shot. With no Hero on screen, this prints
                // the "no ... on the screen" line.
                Tap("Hero", "shot", null);
                break;
            case "hit":
                Hit(GameObject.Find(words[1]), GameObject.Find(words[2]));
                break;
            case "key":
                EngineHost.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // Do runs one more frame after this, so the run is one frame time shorter and
                // "wait 1" comes to one second in all.
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture) - EngineHost.FrameTime);
                break;
            case "show":
                Show();
                break;
            // An empty line: only the frame in Do runs.
            case null:
                break;
            default:
                // An unknown command throws, so Do prints the usage.
                throw new ArgumentException(words[0]);
        }
    }

    static void Frame()
    {
        EngineHost.Frame();
        // A heading is printed only when the active scene changes, so each load shows once.
        if (SceneManager.GetActiveScene().name != scene)
            Console.WriteLine("== " + (scene = SceneManager.GetActiveScene().name) + " ==");
    }

    // A button press: the public method of the active component of that type.
    static void Tap(string component, string method, string arg)
    {
        // Takes the first MonoBehaviour, in EngineHost's order, whose type name matches. If
        // several match, the earliest wins.
        var target = EngineHost.Objects().SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().Name == component);
        // Only checks that a public method of that name exists; the arguments are left to
        // EngineHost.Call.
        if (target == null || target.GetType().GetMethod(method) == null)
            Console.WriteLine("no " + component + "." + method + " on the screen");
        else
            EngineHost.Call(target, method, int.TryParse(arg, out var number) ? number : arg);
    }

    // Physics contact, as the engine reports it between two enabled colliders while time runs.
    static void Hit(GameObject obj, GameObject target)
    {
        if (Time.timeScale > 0 && obj && target && obj.GetComponent<Collider>().enabled && target.GetComponent<Collider>().enabled)
            obj.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        else
            Console.WriteLine("no contact");
    }

    /// <summary>
    /// Lists each object that has a Text or Image by its path of parent names, e.g.
    /// Canvas/GO/GameOver(Clone)/txtResult.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var g in EngineHost.Objects())
        {
            var path = g.name;
            // Walks up the parents, prepending each name, so the path reads root first.
            for (var t = g.transform.parent; t != null; t = t.parent)
                path = t.gameObject.name + "/" + path;
            var text = g.GetComponent<Text>();
            var image = g.GetComponent<Image>();
            // An object with both a Text and an Image shows only its text. An image shows its
            // sprite name in brackets and its z rotation when not zero, e.g. "[bow_1] turned 45".
            if (text)
                Console.WriteLine("  " + path + ": " + (text.enabled ? "\"" + text.text + "\"" : "(hidden)"));
            else if (image)
                Console.WriteLine("  " + path + ": " + (image.enabled ? "[" + (image.sprite ? image.sprite.name : "") + "]"
                    + (g.transform.eulerAngles.z != 0 ? " turned " + g.transform.eulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture) : "") : "(hidden)"));
        }
    }
}
