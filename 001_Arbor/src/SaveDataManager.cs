/*
 * Exposes save, load, key-check and delete calls as a singleton component and forwards each one
 * unchanged to a SaveImplBase backend, which defaults to the PC implementation.
 * CreateSaveDataManager builds the component on a GameObject that survives scene loads. Initialize
 * recreates the backend if it is null, then calls its Initialize.
 */
using System.Collections.Generic;
using UnityEngine;
using Packages.AsyncAwaitUtil.Source;

public class SaveDataManager : SingletonMonoBehaviour<SaveDataManager>
{
    public static void CreateSaveDataManager()
    {
        var go = new GameObject("SaveDataManager");
        go.AddComponent<SaveDataManager>();
        DontDestroyOnLoad(go);
    }

    public override void Awake()
    {
        base.Awake();
    }
    
    /// <summary>
    /// Created when the field is initialized, so the PC backend is usable even if Initialize is
    /// never called.
    /// </summary>
    SaveImplBase saveImpl = new SaveImplPC();

    public void Initialize()
    {
        if(saveImpl == null) { saveImpl = new SaveImplPC(); }
        saveImpl.Initialize();
    }

    private void OnDestroy()
    {
        saveImpl.OnDestroy();
    }

    /// <summary>
    /// On quit, Unity also destroys the object, so the backend's OnDestroy runs twice; backends
    /// must tolerate a repeated call.
    /// </summary>
    private void OnApplicationQuit()
    {
        saveImpl.OnDestroy();
    }

    public void Save<T, U>(string key, Dictionary<T, U> value) { saveImpl.Save(key, value); }
    public void Save<T>(string key, List<T> value) { saveImpl.Save(key, value); }
    public void Save<T>(string key, T[] value) { saveImpl.Save(key, value); }
    public void Save<T>(string key, T value) { saveImpl.Save(key, value); }

    public Dictionary<T, U> Load<T, U>(string key, Dictionary<T, U> defaultValue) { return saveImpl.Load(key, defaultValue); }
    public List<T> Load<T>(string key, List<T> defaultValue) { return saveImpl.Load(key, defaultValue); }
    public T[] Load<T>(string key, T[] defaultValue) { return saveImpl.Load(key, defaultValue); }
    public T Load<T>(string key, T defaultValue) { return saveImpl.Load(key, defaultValue); }

    public bool KeyExists(string key) { return saveImpl.KeyExists(key); }

    public void DeleteKey(string key) { saveImpl.DeleteKey(key); }
    public void DeleteFile() { saveImpl.DeleteFile(); }
}
