/*
 * Marks an object as grabbable, with a grab type and a target rigidbody. It forwards grab start
 * and finish to an attached enemy controller when there is one.
 */
using UnityEngine;

public enum GrabType
{
    Other,
    Katana,
    Lightsaber,
}

public class Grabbable : MonoBehaviour
{
    public Vector3 Buffer = Vector3.zero;
    [SerializeField]
    EnemyController _enemyController;

    [SerializeField]
    public GrabType GrabType;

    [SerializeField]
    public Rigidbody GrabTarget;

    public bool CanGrab()
    {
        // Grabbing is allowed when no enemy is attached, the enemy is dead, or the enemy is not
        // already held.
        return !_enemyController || _enemyController.HP <= 0 || !_enemyController.Grabbed;
    }

    public virtual void GrabbedStart()
    {
        if (_enemyController)
        {
            _enemyController.GrabbedStart();
        }
    }

    public virtual void GrabbedFinish()
    {
        if (_enemyController)
        {
            _enemyController.GrabbedFinish();
        }
    }
}
