using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// UpdateFromEx / UpdateFromExSerialized の UpdateMe などを order 順にまとめて呼ぶ。
/// </summary>
public class UpdateManager : SingletonMonoBehaviour<UpdateManager>
{
    // 登録は UpdateManager の Awake より前に起こりうるので static に持つ。
    static readonly List<MonoBehaviour> list = new List<MonoBehaviour>();
    static readonly HashSet<MonoBehaviour> registered = new HashSet<MonoBehaviour>();
    static bool needSort;

    public static void Add(MonoBehaviour item)
    {
        if (registered.Add(item))
        {
            list.Add(item);
            needSort = true;
        }
    }

    public static void Remove(MonoBehaviour item)
    {
        if (registered.Remove(item)) list.Remove(item);
    }

    /// <summary>
    /// 登録をすべて外す（シーン切替時）。
    /// </summary>
    public void ClearList()
    {
        list.Clear();
        registered.Clear();
    }

    static int Order(MonoBehaviour item)
    {
        // A type test, not == null: a destroyed item that never unregistered still has its order.
        return item is UpdateFromEx ex ? ex.order : ((UpdateFromExSerialized)item).order;
    }

    static void Call(System.Action<MonoBehaviour> action)
    {
        if (needSort)
        {
            // 同じ order なら登録順のまま（OrderBy は安定）。
            var sorted = list.OrderBy(Order).ToList();
            list.Clear();
            list.AddRange(sorted);
            needSort = false;
        }
        foreach (var item in list.ToArray())
        {
            // 途中で外されたものや破棄されたものは呼ばない。
            if (registered.Contains(item) && item != null) action(item);
        }
    }

    void Update()
    {
        Call(item => { if (item is UpdateFromEx ex) ex.UpdateMe(); else ((UpdateFromExSerialized)item).UpdateMe(); });
    }

    void FixedUpdate()
    {
        Call(item => { if (item is UpdateFromEx ex) ex.FixedUpdateMe(); else ((UpdateFromExSerialized)item).FixedUpdateMe(); });
    }

    void LateUpdate()
    {
        Call(item => { if (item is UpdateFromEx ex) ex.LateUpdateMe(); });
    }
}
