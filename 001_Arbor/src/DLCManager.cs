/*
 * Holds the DLC check behind a persistent singleton that forwards its calls and its per-frame
 * Update to a DLCCheckerBase. CreateDLCManager builds and initializes it.
 */
using System;
using UnityEngine;

public class DLCManager : SingletonMonoBehaviour<DLCManager>
{
    public enum ContentPackage
    {
        Application,
        DLC_1,
    }

    /// <summary>
    /// Counts the ContentPackage members, which is 2 with Application and DLC_1.
    /// </summary>
    public static int MAX_DLC = Enum.GetNames(typeof(ContentPackage)).Length;

    DLCCheckerBase dlcChecker = new DLCCheckerBase();

    // 子供に任せる
    public static void CreateDLCManager()
    {
        // The new object survives scene loads, and Initialize runs right away so the checker is
        // ready before its first Update.
        GameObject go = new GameObject("DLCManager");
        DLCManager manager = go.AddComponent<DLCManager>();
        DontDestroyOnLoad(go);
        manager.Initialize();
    }

    public void Initialize()
    {
        dlcChecker.Initialize();
    }

    void Update()
    {
        dlcChecker.Update();
    }

    public bool IsDLCUnlocked(int idx)
    {
        return dlcChecker.CheckDLC(idx);
    }

    public void GoToStore()
    {
        dlcChecker.GoToStore();
    }
}
