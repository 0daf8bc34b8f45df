using UnityEngine;

/// <summary>
/// Damage to everything around a point, such as an explosion.
/// </summary>
public static class AreaDamage
{
    /// <summary>
    /// Each collider within radius of position that the deer's shots can hit takes the attack,
    /// as a hit at its point nearest the centre. DamageManager decides what takes damage.
    /// </summary>
    public static void DamageFromDeer(DAttackType dAttackType, float radius, Vector3 position)
    {
        Collider[] colliders = Physics.OverlapSphere(position, radius, ProjectileManager.hitLayerMask_FromDeer);

        foreach (Collider collider in colliders)
        {
            Vector3 hitPosition = collider.ClosestPointOnBounds(position);
            DamageManager.DamageFromDeer(collider, dAttackType, hitPosition);
        }
    }
}
