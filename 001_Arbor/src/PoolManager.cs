using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of prefab copies, found by prefab name. A pool keeps its copies inactive under one holder
/// object; taking an object activates it, returning it deactivates it again.
/// </summary>
public static class PoolManager
{
    class Pool
    {
        public GameObject Prefab;
        public Transform Holder;
        public Stack<GameObject> Inactive = new Stack<GameObject>();
    }

    static Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    /// <summary>
    /// Forgets every pool. The holders belong to the scene, so they go with it; call this when a
    /// scene starts, before the pools are created again.
    /// </summary>
    public static void Initialize()
    {
        foreach (var pool in pools.Values)
        {
            if (pool.Holder)
            {
                Object.Destroy(pool.Holder.gameObject);
            }
        }
        pools.Clear();
    }

    /// <summary>
    /// Loads the prefab at Resources folder + prefabName and makes count inactive copies of it.
    /// A pool that already exists is kept as it is.
    /// </summary>
    public static void CreatePool(string folder, string prefabName, int count)
    {
        if (DoesPoolExist(prefabName))
        {
            return;
        }

        var prefab = Resources.Load<GameObject>(folder + prefabName);
        if (prefab == null)
        {
            Debug.LogWarning("PoolManager: no prefab at " + folder + prefabName);
            return;
        }

        var pool = new Pool();
        pool.Prefab = prefab;
        pool.Holder = new GameObject("Pool " + prefabName).transform;
        pools[prefabName] = pool;

        for (int i = 0; i < count; i++)
        {
            pool.Inactive.Push(CreateCopy(pool, prefabName));
        }
    }

    public static bool DoesPoolExist(string prefab)
    {
        // A pool whose holder went with its scene counts as gone.
        return prefab != null && pools.TryGetValue(prefab, out var pool) && pool.Holder;
    }

    /// <summary>
    /// Returns an active copy from the pool. When every copy is in use, one more is made, so the
    /// pool grows to what the game needs. Null if there is no such pool.
    /// </summary>
    public static GameObject GetObjectFromPool(string prefab)
    {
        if (!DoesPoolExist(prefab))
        {
            Debug.LogWarning("PoolManager: no pool " + prefab);
            return null;
        }

        var pool = pools[prefab];
        GameObject pooledObject = null;
        // Copies destroyed while out of the pool are skipped.
        while (pooledObject == null && pool.Inactive.Count > 0)
        {
            pooledObject = pool.Inactive.Pop();
        }
        if (pooledObject == null)
        {
            pooledObject = CreateCopy(pool, prefab);
        }

        pooledObject.SetActive(true);
        return pooledObject;
    }

    /// <summary>
    /// Puts the object back into its pool, inactive. An object of no pool is destroyed instead.
    /// </summary>
    public static void ReturnObjectToPool(string prefab, GameObject gameObject)
    {
        if (gameObject == null)
        {
            return;
        }

        if (!DoesPoolExist(prefab))
        {
            Object.Destroy(gameObject);
            return;
        }

        var pool = pools[prefab];
        gameObject.SetActive(false);
        gameObject.transform.SetParent(pool.Holder);

        // A second return of the same object must not hand it out twice.
        if (!pool.Inactive.Contains(gameObject))
        {
            pool.Inactive.Push(gameObject);
        }
    }

    static GameObject CreateCopy(Pool pool, string prefabName)
    {
        var copy = Object.Instantiate(pool.Prefab, pool.Holder);
        copy.name = prefabName;
        copy.SetActive(false);
        return copy;
    }
}
