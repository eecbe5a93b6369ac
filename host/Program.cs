// Console host: does the engine's part for the game and no more. It builds the scenes in code, runs
// the frames, turns typed commands into pointer input and button clicks, and prints the scene.
using System;
using System.Globalization;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each command's output is the active scene index, then one line per transform on an active
/// object, in the order objects were made.
/// </summary>
public static class Host
{
    /// <summary>
    /// Frames turns seconds into steps of 1/32 s: "wait 1" runs 32 frames and "wait 0.5" runs 16. A
    /// zero or unreadable time rounds to 0 frames, which Math.Max lifts to 1.
    /// </summary>
    const float Step = 1f / 32f;

    public static void Main()
    {
        // Commands are read until the end of input. Saved prefs go to playerprefs.txt in the
        // working directory.
        Start("playerprefs.txt");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    // Starts afresh, as the engine does, with scene 0.
    public static void Start(string prefsPath)
    {
        PlayerPrefs.path = prefsPath;
        // Reset destroys every object, kept ones included. A scene load instead spares roots
        // marked by DontDestroyOnLoad, so a restart drops them too.
        Engine.Reset();
        Engine.scenes[0] = BuildHome;
        // The three level scenes share one builder, so they differ only in their build index.
        Engine.scenes[1] = Engine.scenes[2] = Engine.scenes[3] = BuildLevel;
        SceneManager.LoadScene(0);
        // One frame runs so that Awake and Start have happened before the first command.
        Frames(0f, false, false);
    }

    public static void Run(string line)
    {
        // The appended space makes Split always give two parts. A bare "tap" gives ["tap", ""],
        // and "wait 1" gives ["wait", "1 "]. NumberStyles.Float allows that trailing space, and a
        // failed parse leaves seconds at 0.
        string[] words = (line + " ").Split(' ', 2);
        float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
        switch (words[0])
        {
            case "tap":
            case "tapui":
                // A tap is a frame with the pointer pressed, then a frame released. Only "tapui"
                // marks the press as over the UI.
                Frames(0f, true, words[0] == "tapui");
                Frames(0f, false, false);
                break;
            case "hold":
            case "wait":
                // "hold" keeps the pointer held for every frame but down only in the first. "wait"
                // runs with it released.
                Frames(seconds, words[0] == "hold", false);
                break;
            case "click":
                // Trim drops the space added before the split.
                Click(words[1].Trim());
                Frames(0f, false, false);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                // An unknown command prints no scene.
                return;
        }
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (var t in Object.FindObjectsOfType<Transform>())
        {
            var text = t.GetComponent<Text>();
            var renderer = t.GetComponent<Renderer>();
            // The conditional tests use Object's bool conversion, so a missing or destroyed Text
            // or Renderer adds nothing to the line.
            Console.WriteLine(t.gameObject.name + " " + t.position + (text ? " " + text.text : "") + (renderer ? " alpha " + renderer.alpha.ToString("F2", CultureInfo.InvariantCulture) : ""));
        }
    }

    // Runs the seconds' frames, at least one; a held pointer goes down in the first.
    static void Frames(float seconds, bool held, bool overUI)
    {
        for (int i = 0; i < Math.Max(1, (int)MathF.Round(seconds / Step)); i++)
        {
            Engine.pointerDown = held && i == 0;
            Engine.pointerHeld = held;
            Engine.pointerOverUI = overUI;
            Engine.Frame(Step);
        }
    }

    // A UI button: calls the public method on the first active component that has it.
    static void Click(string method)
    {
        // GetMethod with Type.EmptyTypes matches a public method taking no arguments. Components
        // are searched on active objects only, in creation order, and the first match wins.
        var button = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null);
        if (button)
        {
            Engine.Call(button, method);
        }
        else
        {
            Console.WriteLine("no button calls " + method);
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent when one is
    /// given.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static void BuildHome()
    {
        var level = Make("Level");
        level.AddComponent<Text>();
        level.AddComponent<Home>();
        var ads = Make("Ads");
        // Both components sit on the Ads object, and AdmobInterface is handed that Example.
        ads.AddComponent<AdmobInterface>().example = ads.AddComponent<Example>();
    }

    static void BuildLevel()
    {
        // A level scene holds the home objects too, so it also has Level and Ads.
        BuildHome();
        var manager = Make("GameManager").AddComponent<gamemanager>();
        manager.levelcomplet = Make("LevelComplete", active: false);
        manager.levelfail = Make("LevelFail", active: false);
        manager.Ingame = Make("Ingame");
        manager.scoreTxt = Make("Score", parent: manager.Ingame).AddComponent<Text>();
        manager.gameplay = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Only Point0 starts active. Each View sits 5 up and 10 × i along z, tilted 20° about
            // x.
            manager.gameplay[i] = Make("Point" + i, active: i == 0);
            Make("View" + i, 0f, 5f, 10f * i, manager.gameplay[i]).transform.rotation = Quaternion.Euler(20f, 0f, 0f);
        }
        // Prefabs are kept out of the scene, so they are never printed or updated; only their
        // copies are.
        manager.p1 = Engine.Prefab("Effect1");
        manager.p2 = Engine.Prefab("Effect2");
        manager.p3 = Engine.Prefab("Effect3");
        Make("Main Camera", 0f, 5f, 0f).tag = "MainCamera";
        Make("Finish", 0f, 0f, 40f).tag = "Finish";

        var play = Make("GamePlay").AddComponent<GamePlay>();
        play.playcars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The cars queue at x 2 and z 0, −3, −6, −9 and −12. Each has a disabled splineMove
            // whose single point lies at z 30.
            play.playcars[i] = Make("Car" + i, 2f, 0f, -3f * i, play.gameObject);
            var move = play.playcars[i].AddComponent<splineMove>();
            move.enabled = false;
            move.points.Add(new Vector3(2f, 0f, 30f));
        }

        var vehicle = Make("Vehicle", -4f);
        vehicle.tag = "Player";
        vehicle.AddComponent<VehicleMovement>();
        // With the default collider radius of 0.5, the vehicle at z 0 touches the coin at z 2.5
        // once it is within 1.0. That is after 1.5 units at speed 2, or 0.75 s (24 frames).
        vehicle.AddComponent<Collider>();
        var coin = Make("Coin", -4f, 0f, 2.5f);
        coin.AddComponent<Collider>();
        coin.AddComponent<Rigidbody>();
        var collection = coin.AddComponent<CoinCollection>();
        collection.moneyEffect = Engine.Prefab("MoneyEffect");
        collection.dollarTxt = Engine.Prefab("DollarTxt");
        // The DollarTxt prefab gets a Renderer so its copies have an alpha for iTween.FadeTo to
        // change.
        collection.dollarTxt.AddComponent<Renderer>();

        var animals = Make("Animals").AddComponent<AnimalsParent>();
        animals.SpeedOfAnimals = 4f;
        animals.Stages = Make("Stages");
        for (int i = 0; i < 3; i++)
        {
            // Stages are placed at z 4, 8 and 12 under Stages, and Animal0 to Animal2 at z 0, −1
            // and −2.
            Make("Stage" + i, 0f, 0f, 4f * (i + 1), animals.Stages);
            animals.AllAnimals.Add(Make("Animal" + i, 0f, 0f, -i).transform);
        }
        // The EventSystem's Awake sets EventSystem.current in the next frame.
        Make("EventSystem").AddComponent<EventSystem>();
    }
}
