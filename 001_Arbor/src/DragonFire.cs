/*
 * Trigger that deals the Dragon attack through DamageManager. Each new overlap deals damage, at
 * most once per 0.1 seconds. If the attack data has a positive DamageInterval, every physics step
 * of a continued overlap also deals damage.
 */
using UnityEngine;

public class DragonFire : MonoBehaviour
{
    float lastDamageTime;

    DAttackType dAttackType = DAttackType.Dragon;

    float minInterval = 0.1f;

    public bool IsActive = true;
    
    bool hasInterval;

    bool setRig = false;

    private void Start()
    {
        SetRigidbody();

        hasInterval = ScriptableObjectManager.DeerAttackData.AttackList[(int)dAttackType].DamageInterval > 0;
    }

    void SetRigidbody()
    {
        if (setRig) return;
        setRig = true;

        // Unity sends trigger events only if one of the two colliders has a Rigidbody. A kinematic
        // body meets that need without physics moving this object.
        if (GetComponent<Rigidbody>() == false)
        {
            Rigidbody rig = gameObject.AddComponent<Rigidbody>();

            rig.isKinematic = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsActive == false) return;


        // For example, after a hit that counts at 2.00 s, an entry at 2.05 s is ignored and one at
        // 2.11 s is applied.
        if (Time.time - lastDamageTime <= minInterval) return;

        //damage
        Vector3 damagePoint = other.ClosestPointOnBounds(transform.position);
        // The time is recorded only when DamageFromDeer returns true, so only successful hits
        // start the cooldown.
        if (DamageManager.DamageFromDeer(other, dAttackType, damagePoint)) lastDamageTime = Time.time;
    }

    private void OnTriggerStay(Collider other)
    {
        if (IsActive == false) return;
        if (hasInterval == false) return;

        Vector3 damagePoint = other.ClosestPointOnBounds(transform.position);
        DamageManager.DamageFromDeer(other, dAttackType, damagePoint);
    }
}
