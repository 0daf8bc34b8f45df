/*
 * Defines the storage backend contract as virtual methods with do-nothing defaults. Saves are
 * ignored, every Load returns the supplied defaultValue, and KeyExists reports false. A subclass
 * overrides only what it supports, and anything it leaves alone behaves as empty storage.
 */
using System.Collections.Generic;

public class SaveImplBase
{
    public virtual void Initialize() { }
    public virtual void OnDestroy() { }

    public virtual void Save<T, U>(string key, Dictionary<T, U> value) { }

    public virtual void Save<T>(string key, List<T> value) { }

    public virtual void Save<T>(string key, T[] value) { }

    public virtual void Save<T>(string key, T value) { }

    public virtual Dictionary<T, U> Load<T, U>(string key, Dictionary<T, U> defaultValue)
    {
        return defaultValue;
    }

    public virtual List<T> Load<T>(string key, List<T> defaultValue)
    {
        return defaultValue;
    }

    public virtual T[] Load<T>(string key, T[] defaultValue)
    {
        return defaultValue;
    }

    public virtual T Load<T>(string key, T defaultValue)
    {
        return defaultValue;
    }

    public virtual bool KeyExists(string key)
    {
        return false;
    }

    public virtual void DeleteKey(string key) { }

    public virtual void DeleteFile() { }
}
