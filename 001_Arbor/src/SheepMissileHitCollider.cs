/*
 * Destroys the missile once a trigger hit actually deals damage; this ignores IsActive and removes
 * the missile without playing its Destroy effect.
 */
using UnityEngine;

public class SheepMissileHitCollider : EnemyHitColliderSpecial 
{
    [SerializeField] private SheepMissile sheepMissile;

    public override void OnTriggerEnter(Collider other)
    {
        if (DamageManager.DamageFromEnemy(other, eAttack, transform.position))
        {
            Destroy(sheepMissile.gameObject);
        }
    }
}
