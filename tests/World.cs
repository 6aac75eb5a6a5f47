// Test fixture: a fresh world with the host's scene for every test, the log captured, and the race steps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Dreamteck.Splines;
using Host;
using TJ.DevKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared helpers for every test; all state lives in statics, which is why the assembly attribute
/// above turns off parallel test runs.
/// </summary>
static class World
{
    /// <summary>
    /// Holds every message logged since the latest Fresh; Count searches it.
    /// </summary>
    public static List<string> Log;

    public static GameController Gc => GameController.Instance;

    public static GameData Data => GameData.Instance;

    public static ClodeMessageInit Cloud => ClodeMessageInit._instance;

    public static ClodeController Cfg => Cloud.waterParkMessage;

    public static GameController.GameState Now => GameController.gameState;

    // Resets the engine, the game's statics that outlive it and the SDK settings; before runs just ahead of the build.
    public static void Fresh(Action before = null)
    {
        Engine.Reset();
        // For each listed type, nulls the first non-public static field whose name starts with an
        // underscore; First throws if a type has none.
        foreach (Type type in new[] { typeof(UIManager), typeof(GameDataManage), typeof(Table<missionsData>) })
        {
            type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).First(f => f.Name.StartsWith("_")).SetValue(null, null);
        }
        TJApp.channel = "";
        TJAds.fill = false;
        TJAds.tags.Clear();
        TJCfg.file = null;
        TJCfg.adOpen = false;
        Log = new List<string>();
        // The handler reads the Log field when a message arrives, so messages land in the list the
        // latest Fresh created.
        Application.logMessageReceived += (text, stack, type) => Log.Add(text);
        // Runs before Build so anything it sets is in place while the scene is built; one frame
        // then follows.
        before?.Invoke();
        Host.Scene.Build();
        Engine.Frame();
    }

    // A fresh world whose remote settings serve this JSON.
    public static void Serve(string json)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json);
        Fresh(() => TJCfg.file = file);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Lines run in the given order, one Commands.Do call each.
            Commands.Do(line);
        }
    }

    /// <summary>
    /// Counts log lines that contain text as a substring, so a message logged twice counts 2.
    /// </summary>
    public static int Count(string text) => Log.Count(line => line.Contains(text));

    public static GameObject Find(string name) => Commands.Find(name);

    public static string Text(string name) => Find(name).GetComponent<Text>().text;

    public static IEnumerable<Transform> Children(string name)
    {
        Transform parent = Find(name).transform;
        // Direct children only, in sibling order.
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild);
    }

    public static bool Active(string name)
    {
        // An ArgumentException from Find counts as not present.
        try
        {
            return Find(name) != null;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    /// <summary>
    /// Counts root objects with exactly this name; 2 means a duplicate.
    /// </summary>
    public static int Roots(string name) => Engine.Roots().Count(r => r.name == name);

    /// <summary>
    /// Uses Vector3 ==, which in Unity is an approximate comparison.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, expected + " != " + actual);

    public static void Race() => Do("click StartBtn", "click TryCloseBtn");

    // Starts a race and, during the countdown, puts place - 1 AIs ahead of the player and the rest behind.
    public static void Place(int place)
    {
        Race();
        SplineFollower[] f = Gc.followers;
        for (int i = 1; i < f.Length; i++)
        {
            // With place 3 and five followers, f[1] and f[2] go to 0.5 and f[3] and f[4] to 0.1;
            // the player at 0.3 is then third.
            f[i].SetPercent(i < place ? 0.5 : 0.1);
        }
        f[0].SetPercent(0.3);
        Engine.Frame();
    }

    public static void Finish(int place)
    {
        Place(place);
        // Completes the level with the positions Place set.
        Do("send GameController SetLevelComplete");
    }

    public static string ShopView() => string.Concat(Children("ShopPanel(Clone)/Content")
        .Select(c => c.Find("BtnSelected").gameObject.activeSelf ? 'S' : c.Find("BtnOwned").gameObject.activeSelf ? 'O' : 'L'));

    /// <summary>
    /// Mission IDs of the list's items in child order, joined by commas.
    /// </summary>
    public static string Order(string list) => string.Join(",", Children(list).Select(c => c.GetComponent<MissionItem>().missionData.ID));
}
