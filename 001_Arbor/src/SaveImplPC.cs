/*
 * Implements the backend with the ES3 static API, passing each key and value straight to ES3 with
 * its default settings. Initialize and OnDestroy need no work. Each Save overload has a matching
 * Load overload, so the dictionary, list, array or single-value form picks the same ES3 call on
 * both sides.
 */
using System.Collections.Generic;

public class SaveImplPC : SaveImplBase
{
    public override void Initialize() { }
    public override void OnDestroy() { }

    public override void Save<T, U>(string key, Dictionary<T, U> value)
    {
        ES3.Save(key, value);
    }

    public override void Save<T>(string key, List<T> value)
    {
        ES3.Save(key, value);
    }

    public override void Save<T>(string key, T[] value)
    {
        ES3.Save(key, value);
    }

    public override void Save<T>(string key, T value)
    {
        ES3.Save(key, value);
    }

    /// <summary>
    /// Returns defaultValue when the key is absent from the save data, so callers should supply a
    /// usable fallback.
    /// </summary>
    public override Dictionary<T, U> Load<T, U>(string key, Dictionary<T, U> defaultValue)
    {
        return ES3.Load(key, defaultValue);
    }

    public override List<T> Load<T>(string key, List<T> defaultValue)
    {
        return ES3.Load(key, defaultValue);
    }

    public override T[] Load<T>(string key, T[] defaultValue)
    {
        return ES3.Load(key, defaultValue);
    }

    public override T Load<T>(string key, T defaultValue)
    {
        return ES3.Load(key, defaultValue);
    }

    public override bool KeyExists(string key)
    {
        return ES3.KeyExists(key);
    }

    public override void DeleteKey(string key)
    {
        ES3.DeleteKey(key);
    }

    public override void DeleteFile()
    {
        // Removes the whole default save file, wiping every key at once, unlike DeleteKey.
        ES3.DeleteFile();
    }
}
