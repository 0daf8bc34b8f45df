using UnityEngine;

/// <summary>
/// The boss HP bar on the screen. The bar is made from the prefab "Prefabs/Boss HP Bar" the first
/// time a boss shows it in a scene, and goes with the scene. HP is 0..100, as on every bar.
/// </summary>
public static class BossHPManager
{
    const string PrefabPath = "Prefabs/Boss HP Bar";

    static EnergyBar bar;
    static GameObject namePlate;

    /// <summary>
    /// Shows the bar at hp. A child of the bar named after the enemy type (the boss's name plate)
    /// is shown, and the plate of the previous boss hidden.
    /// </summary>
    public static void DisplayHealthBar(int hp, EnemyType enemyType)
    {
        if (!bar && !CreateBar())
        {
            return;
        }

        bar.gameObject.SetActive(true);
        bar.SetValueCurrent(Mathf.Clamp(hp, 0, 100));

        Transform plate = bar.transform.Find(enemyType.ToString());
        if (namePlate && (!plate || namePlate != plate.gameObject))
        {
            namePlate.SetActive(false);
        }
        namePlate = plate ? plate.gameObject : null;
        if (namePlate)
        {
            namePlate.SetActive(true);
        }
    }

    public static void HideHealthBar()
    {
        if (bar)
        {
            bar.gameObject.SetActive(false);
        }
    }

    static bool CreateBar()
    {
        GameObject barObject = Loader.LoadGameObject(PrefabPath);
        if (!barObject)
        {
            return false;
        }

        bar = barObject.GetComponentInChildren<EnergyBar>();
        namePlate = null;
        return bar;
    }
}
