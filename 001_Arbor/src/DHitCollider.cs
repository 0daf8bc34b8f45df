/*
 * Attack trigger for the deer that sends damage through DamageManager.DamageFromDeer on contact,
 * and it starts with its collider disabled. Each Enable clears the hit list and makes sure a
 * kinematic Rigidbody is present. Within one activation, a health-bar object or an enemy hitbox is
 * damaged at most once. BossDeerHitChecker colliders are notified and damaged on every entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DHitCollider : HitCollider
{
    [SerializeField] DAttackType dAttackType;
    List<GameObject> AttackedObjects = new List<GameObject>();

    bool setRig;

    void Awake()
    {
        order = 4;
    }

    void SetRigidbody()
    {
        if (setRig)
        {
            return;
        }
        setRig = true;

        // Unity sends trigger messages only when one of the colliders has a Rigidbody; a kinematic
        // one provides that without physics moving the object.
        if (!GetComponent<Rigidbody>())
        {
            gameObject.AddComponent<Rigidbody>().isKinematic = true;
        }
    }

    public override void Enable()
    {
        
        base.Enable();
        // Clearing here lets the same target be hit again on the next activation.
        AttackedObjects.Clear();

        SetRigidbody();
    }

    public override void Disable()
    {
        base.Disable();
    }

    public virtual void Start()
    {
        GetComponent<Collider>().enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (AttacedAlready(other))
        {
            return;
        }
        
        DamageManager.DamageFromDeer(other , dAttackType ,Vector3.zero);

    }

    bool AttacedAlready(Collider other)
    {
        // Boss hit checkers are never recorded, so every entry notifies them and deals damage.
        if (other.gameObject.tag == "BossDeerHitChecker")
        {
            var hitChecker = other.gameObject.GetComponent<BossDeerHitChecker>();
            if (hitChecker)
            {
                hitChecker.OnHit();
            }
            return false;
        }

        var destroyable = other.GetComponent<ObjectHasHealthBar>();

        if (destroyable)
        {
            var hitObject = other.gameObject;

            if (!AttackedObjects.Contains(hitObject))
            {
                AttackedObjects.Add(other.gameObject);
            }
            else
            {
                return true;
            }
        }

        var enemy = other.GetComponent<EnemyHitBox>();
        if (enemy)
        {
            var hitObject = enemy.gameObject;

            if (!AttackedObjects.Contains(hitObject))
            {
                AttackedObjects.Add(hitObject);
            }
            else
            {
                return true;
            }
        }

        return false;
    }
}
