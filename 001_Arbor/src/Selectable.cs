/*
 * Value holder that calls mChanged when the value is set. The callback can be skipped, or limited
 * to real changes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 選択項目。それぞれ地味に使われている。
/// </summary>
public class Selectable<T>
{
    public Action<T> mChanged;
    T mValue;
    /// <summary>
    /// The setter always calls mChanged, even when the new value equals the old one.
    /// </summary>
    public T Value { get { return mValue; } set { mValue = value; OnChanged(mValue); } }

    public Selectable()
    {
        mValue = default(T);
    }
    /// <summary>
    /// Neither constructor calls mChanged.
    /// </summary>
    public Selectable(T value)
    {
        mValue = value;
    }

    public void SetValueWithoutCallback(T value)
    {
        mValue = value;
    }
    public void SetValueIfNotEqual(T value)
    {
        // Uses EqualityComparer<T>.Default, so nulls and value types are compared without an
        // exception.
        if (EqualityComparer<T>.Default.Equals(mValue, value)) return;

        mValue = value;
        OnChanged(mValue);
    }

    void OnChanged(T value)
    {
        // Does nothing when no handler is attached.
        mChanged?.Invoke(value);
    }
}
