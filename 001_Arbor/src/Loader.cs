using UnityEngine;

/// <summary>
/// Loads objects from Resources outside any pool.
/// </summary>
public static class Loader
{
    /// <summary>
    /// A new copy of the prefab at the Resources path; null (with an error) if there is none.
    /// </summary>
    public static GameObject LoadGameObject(string path)
    {
        var prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("Loader: no prefab at " + path);
            return null;
        }

        return Object.Instantiate(prefab);
    }
}
