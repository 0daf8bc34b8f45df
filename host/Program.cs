using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part. It fills the engine's registry with what Unity would load,
/// runs the game's [RuntimeInitializeOnLoadMethod] methods, loads "Load Scene" first and runs
/// frames, printing the log. From the title it goes on as a player would, through the UI handlers.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        SceneTable.Register();
        Engine.Start(SceneName.LoadScene, typeof(SaveDataManager).Assembly);
        if (!RunUntil(SceneName.Title)) return 1;

        // On the first run the player confirms the language (its OK starts the title); then picks
        // the game from the title menu.
        Engine.Frames(10);
        if (!TitleManager.Instance.panel_Title.activeSelf) TitleManager.Instance.StartTitle();
        Engine.Frames(10);
        Click("Start");
        // A new save makes the character first: OK finishes it and goes on to the city.
        if (!SaveDataManager.Instance.Load(SaveKeyUtility.DoneCharaEdit, false))
        {
            if (!RunUntil(SceneName.CharacterEdit)) return 1;
            Engine.Frames(10);
            Click("OK");
        }
        if (!RunUntil(SceneName.City)) return 1;
        Engine.Seconds(2);
        return Engine.Exceptions.Count == 0 ? 0 : 1;
    }

    /// <summary>A pointer click on the visible object of that name, as the event system sends it.</summary>
    public static void Click(string name)
    {
        ExecuteEvents.Execute(GameObject.Find(name), new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    /// <summary>Runs frames until the scene is the active one (at most a minute of game time).</summary>
    static bool RunUntil(string scene)
    {
        for (int i = 0; i < 3000 && !Application.isQuitting; i++)
        {
            if (SceneManager.GetActiveScene().name == scene)
            {
                Console.WriteLine("Scene reached: " + scene);
                return true;
            }
            Engine.Frame();
        }
        Console.Error.WriteLine("Did not reach scene: " + scene);
        return false;
    }
}
