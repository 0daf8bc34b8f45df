/*
 * Fire looks at the Hitscanner's last raycast hit. If the hit object has an ObjectHasHealthBar, it
 * deals 50 damage to it.
 */
using UnityEngine;
using moveen.example;

[RequireComponent(typeof(Hitscanner))]
public class FireTest : MonoBehaviour
{
    Hitscanner hitscanner;

    void Awake()
    {
        hitscanner = GetComponent<Hitscanner>();
    }

    public void Fire()
    {
        // A null transform means the raycast hit nothing.
        if (hitscanner.raycastHit.transform == null)
        {
            return;
        }

        ObjectHasHealthBar hitted = hitscanner.raycastHit.transform.GetComponent<ObjectHasHealthBar>();
        if (hitted)
        {
            hitted.GetDamage(50);
        }
    }
}
