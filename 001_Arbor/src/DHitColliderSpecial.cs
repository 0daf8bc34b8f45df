/*
 * Applies deer attack damage to colliders that enter this trigger, and keeps applying it to
 * colliders that stay inside when the attack type's damage interval is above zero. OnHit is raised
 * only when no hit collider is recorded, and then the hit collider is recorded.
 */
using UnityEngine;
using UnityEngine.Events;

public class DHitColliderSpecial : MonoBehaviour
{
    [SerializeField]
    private DAttackType dAttackType;

    private bool hasInterval;
    private Collider hittingCollider;

    [SerializeField]
    private UnityEvent OnHit;

    private bool setRig;

    public bool IsActive = true;

    public bool IsHitting
    {
        get { return hittingCollider && hittingCollider.enabled; }
    }

    private void Start()
    {
        SetRigidbody();
        // Read once at Start, so changing dAttackType afterwards does not update it.
        hasInterval = ScriptableObjectManager.DeerAttackData.AttackList[(int)dAttackType].DamageInterval > 0f;
    }

    private void SetRigidbody()
    {
        if (setRig)
        {
            return;
        }

        setRig = true;

        // Unity sends trigger events only when one side has a Rigidbody, so a kinematic one is
        // added if absent.
        if (!GetComponent<Rigidbody>())
        {
            var rigidbody = gameObject.AddComponent<Rigidbody>();
            rigidbody.isKinematic = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!IsActive)
        {
            return;
        }

        var point = other.ClosestPointOnBounds(transform.position);

        if (DamageManager.DamageFromDeer(other, dAttackType, point))
        {
            if (!hittingCollider)
            {
                OnHit.Invoke();
            }

            hittingCollider = other;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (!IsActive)
        {
            return;
        }

        if (!hasInterval)
        {
            return;
        }

        var point = other.ClosestPointOnBounds(transform.position);

        if (DamageManager.DamageFromDeer(other, dAttackType, point))
        {
            if (!hittingCollider)
            {
                OnHit.Invoke();
            }

            hittingCollider = other;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Cleared whichever collider leaves, so one exit while another remains inside resets
        // IsHitting.
        hittingCollider = null;
    }
}
