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

    /// <summary>
    /// Gives each serialised object field of the component that is still empty a child object of
    /// its type (a GameObject, or one holding that component), named after the field: the
    /// plainest form of the UI elements a scene holds for it.
    /// </summary>
    public static T Fill<T>(T component, params string[] except) where T : Component
    {
        for (var t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || Array.IndexOf(except, f.Name) >= 0) continue;
                if (f.GetValue(component) is UnityEngine.Object existing && existing) continue;
                if (f.FieldType == typeof(GameObject)) f.SetValue(component, Object(f.Name, component.transform));
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                {
                    var go = Object(f.Name, component.transform);
                    f.SetValue(component, f.FieldType == typeof(Transform) ? go.transform : go.AddComponent(f.FieldType));
                }
            }
        return component;
    }

    /// <summary>A blank placeholder for missing art or sound.</summary>
    public static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }
}
