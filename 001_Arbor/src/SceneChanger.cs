/*
 * Central scene switching. Load stores the target name in PlayerPrefs and adds the loading scene
 * on top; that scene reads the name and loads the target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// シーン名
/// </summary>
public static class SceneName
{
    /// <summary>
    /// These names must match the scene names in the build settings. Title is also the fallback
    /// when no target name is stored.
    /// </summary>
    public static string Title = "Title";
    public static string LoadScene = "Load Scene";
    public static string CharacterEdit = "Character Edit";
    public static string City = "City";
    public static string CityFuture = "City Future";
    public static string CityFutureBossDeer = "City Future BossDeer";
    public static string CityFutureBossDeer2 = "City Future BossDeer 2";
    public static string Hospital = "Hospital";
    public static string Space = "Space";
    public static string Credits = "Credits";
}

/// <summary>
/// ・最初に起動するシーン　・各シーン　・各シーンが読み込むシーン
/// というようにして、色々な名前のシーンを使用可能に。
/// ・シーン切替では、別シーンを呼べる。
/// </summary>
public class SceneChanger : MonoBehaviour
{
    public static void Load(string sceneName)
    {
        // Requests made while a load is already running are ignored.
        if (LoadSceneAcync.IsLoading()) return;
        // The update list is cleared before anything else, so components from the scene being left
        // stop getting UpdateMe calls.
        UpdateManager.Instance.ClearList();
        Instantiate(Resources.Load("Prefabs/Load Canvas"));
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        InControl.InputManager.ActiveDevice.Vibrate(0, 0);
        BGMManager.StopBGM();
        SoundManager.SceneLoadStart();

        // スキッドマーク
        MoreMountains.HighroadEngine.SkidmarksManager skidmarksManager = FindObjectOfType<MoreMountains.HighroadEngine.SkidmarksManager>();
        if (skidmarksManager) skidmarksManager.Setup();


        // 時間倍率リセット
        TimeScaleManager.ToOne();

        // 設定画面を閉じる。
        if (SettingsGUIManager.Instance && SettingsGUIManager.IsOpen) SettingsGUIManager.Instance.DoSettings(false);

        if (SteamAchievements.Instance && SteamAchievements.IsOpen) SteamAchievements.Instance.DoAchievements(false);

        // The name must be stored before the loading scene starts, because LoadSceneAcync reads it
        // in its Start.
        PlayerPrefs.SetString(SaveKeyUtility.LoadScene, sceneName);
        // The loading scene is added on top of the current one, not swapped in, so the current
        // scene stays until the target replaces it.
        SceneManager.LoadScene(SceneName.LoadScene, LoadSceneMode.Additive);
    }

    public static void Reload()
    {
        // Reloads whatever scene is active now by passing its name back through Load.
        Load(SceneManager.GetActiveScene().name);
    }

    //----  以下イベントで呼び出される用の関数。  ----//
    public void Load_ForEvent(string sceneName)
    {
        // Instance wrappers, so UnityEvents set up in the Inspector can reach the static methods.
        Load(sceneName);
    }

    public void Reload_ForEvent()
    {
        Reload();
    }
}
