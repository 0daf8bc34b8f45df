using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine: nothing loaded, a fresh persistentDataPath, and the
/// game's static fields as at the program's start.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        Engine.Reset();
        // The same random numbers in every run.
        UnityEngine.Random.InitState(1);
        ResetStatics(typeof(SaveDataManager).Assembly);
        ResetStatics(typeof(SceneTable).Assembly);
        SceneTable.Register();
    }

    /// <summary>Starts the game in the given scene, as the start does with "Load Scene".</summary>
    protected static void StartGame(string firstScene)
    {
        Engine.Start(firstScene, typeof(SaveDataManager).Assembly);
    }

    /// <summary>The player presses and releases a button over two frames.</summary>
    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Engine.Frame();
        Input.SetButton(button, false);
        Engine.Frame();
    }

    /// <summary>The player presses and releases a key over two frames.</summary>
    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
    }

    /// <summary>A pointer click on the visible object of that name, as the event system sends it.</summary>
    protected static void Click(string name)
    {
        Assert.NotNull(GameObject.Find(name));
        Program.Click(name);
        Engine.Frame();
    }

    /// <summary>The player quits and starts the program again in that scene.</summary>
    protected static void Restart(string scene)
    {
        Application.Quit();
        Engine.Reset();
        SpawnManagerContainer.s_created = false;
        StartGame(scene);
        Engine.Frame();
    }

    /// <summary>The player holds a button for the given seconds, then lets it go.</summary>
    protected static void Hold(string button, float seconds)
    {
        Input.SetButton(button, true);
        Engine.Seconds(seconds);
        Input.SetButton(button, false);
        Engine.Frame();
    }

    /// <summary>The test (only it) buys the DLC.</summary>
    protected static void Own() => Steamworks.SteamApps.SetDlcOwnedForTest(new Steamworks.AppId_t(0), true);

    /// <summary>The City after a finished tutorial (thrill counts), a second in.</summary>
    protected static void StartCity()
    {
        ES3.Save(SaveKeyUtility.TutorialDone, true);
        StartGame(SceneName.City);
        Engine.Seconds(1);
    }

    /// <summary>The player deer's hit box collider.</summary>
    protected static Collider DeerHitbox => SceneTable.Deer.GetComponentInChildren<DHitbox>().GetComponent<Collider>();

    /// <summary>The deer's attack collider (switched on by its animation) touching the target, a frame each time.</summary>
    protected static void DeerHits(string attack, Collider target, int times = 1)
    {
        var hit = DeeeerManager.Instance.GetComponentsInChildren<DHitCollider>(true).First(h => h.name == attack);
        for (int i = 0; i < times; i++)
        {
            hit.Enable();
            hit.gameObject.SendMessage("OnTriggerEnter", target);
            Engine.Frame();
        }
    }

    /// <summary>The deer stands in, or leaves, the zone's trigger, as the physics engine reports it.</summary>
    protected static void Zone(ZoneType type, string message = "OnTriggerStay")
    {
        var zone = Object.FindObjectsOfType<EventZone>().First(z => z.zoneType == type);
        Object.FindObjectOfType<DZoneChecker>().gameObject.SendMessage(message, zone.GetComponent<Collider>());
        Engine.Frame();
    }

    /// <summary>Runs frames until the scene is loaded and the loading screen gone.</summary>
    protected static void RunUntil(string scene)
    {
        for (int i = 0; i < 1000 && (SceneManager.GetActiveScene().name != scene || LoadSceneAcync.IsLoading()); i++) Engine.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Engine.Frames(2);
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }

    static readonly Dictionary<FieldInfo, object> s_Start = new Dictionary<FieldInfo, object>();

    /// <summary>
    /// Sets every static field of the assembly back to its value at the program's start (taken
    /// the first time); collections get their start contents back.
    /// </summary>
    static void ResetStatics(Assembly assembly)
    {
        foreach (var type in assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral) continue;
                object start;
                if (!s_Start.TryGetValue(f, out start))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    s_Start[f] = start = Copy(f.GetValue(null));
                }
                if (!f.IsInitOnly) f.SetValue(null, Copy(start));
                else if (f.GetValue(null) is Array array) Array.Copy((Array)start, array, array.Length);
                else if (f.GetValue(null) is IList list) { list.Clear(); foreach (var x in (IList)start) list.Add(x); }
                else if (f.GetValue(null) is IDictionary dict) { dict.Clear(); foreach (DictionaryEntry e in (IDictionary)start) dict[e.Key] = e.Value; }
                else f.GetValue(null)?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(f.GetValue(null), null);
            }
        }
    }

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }
}
