using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What Unity's scene files and serialiser would do: make objects and set their serialised fields
/// (private [SerializeField] ones too), as the inspector holds them.
/// </summary>
public static class Build
{
    /// <summary>A new GameObject with the given components, under the parent when there is one.</summary>
    public static GameObject Object(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Adds a component and sets its serialised fields: Add&lt;T&gt;(go, "field", value, ...).</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    /// <summary>Sets a field or property by name, wherever in the class hierarchy it is declared.</summary>
    public static void Set(object target, string member, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var f = t.GetField(member, flags);
            if (f != null) { f.SetValue(target, value); return; }
            var p = t.GetProperty(member, flags);
            if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
        }
        throw new MissingMemberException(target.GetType().Name, member);
    }

    /// <summary>Reads a field or property by name (for tests and wiring).</summary>
    public static T Get<T>(object target, string member)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var f = t.GetField(member, flags);
            if (f != null) return (T)f.GetValue(target);
            var p = t.GetProperty(member, flags);
            if (p != null) return (T)p.GetValue(target);
        }
        throw new MissingMemberException(target.GetType().Name, member);
    }

    /// <summary>A data asset (ScriptableObject) with its fields set.</summary>
    public static T Asset<T>(params object[] fields) where T : ScriptableObject
    {
        var a = ScriptableObject.CreateInstance<T>();
        a.name = typeof(T).Name;
        for (int i = 0; i < fields.Length; i += 2) Set(a, (string)fields[i], fields[i + 1]);
        return a;
    }

    /// <summary>A blank placeholder for missing art or sound.</summary>
    public static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }
}
