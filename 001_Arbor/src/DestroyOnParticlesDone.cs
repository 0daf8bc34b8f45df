/*
 * Returns a pooled effect object to its pool under the given prefab key once every particle system
 * under it, inactive ones included, has stopped and has no particles left.
 */
using UnityEngine;

public class DestroyOnParticlesDone : MonoBehaviour
{
    string prefab;
    ParticleSystem[] systems;


    public void Initialize(string aPrefab)
    {
        prefab = aPrefab;
        systems = this.gameObject.GetComponentsInChildren<ParticleSystem>(true);

        foreach (ParticleSystem system in systems)
        {
            // Looping is switched off so the systems can finish.
            system.loop = false;
        }
    }

    void Update()
    {
        bool isDone = true;

        foreach (ParticleSystem system in systems)
        {
            if (system.IsAlive() || system.particleCount > 0)
            {
                isDone = false;
                break;
            }
        }

        // If no systems were found, the object is returned on the first check.
        if (isDone)
        {
            PoolManager.ReturnObjectToPool(prefab, this.gameObject);
        }
    }
}
