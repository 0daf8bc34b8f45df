/*
 * Before the first scene loads, resets the time scale and, unless the starting scene is "Load
 * Scene", instantiates the manager container prefab from Resources. The static s_created flag lets
 * LoadManagerContainer create it at most once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnManagerContainer : MonoBehaviour
{
    public static bool s_created;

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void Init()
    {
        Time.timeScale = 1f;

        if (SceneManager.GetActiveScene().name != "Load Scene")
        {
            Debug.Log("Not found 'Load Scene' : SpawnManagerContainer");
            LoadManagerContainer();
        }
    }

    public static void LoadManagerContainer()
    {
        if (s_created) { return; }

        s_created = true;

        var prefab = (GameObject)Resources.Load("Prefabs/ManagerContainer (DontDestroy)");
        Instantiate(prefab);

        if (!prefab) { print("ない"); }
    }
}
