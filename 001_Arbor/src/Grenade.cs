/*
 * A projectile that falls under gravity and explodes on its first hit. The deer's shots damage
 * every collider in the radius through AreaDamage, other shots damage only the hit target, and
 * Finish is then called.
 */
using UnityEngine;

/// <summary>
/// 放物線で飛んで、当たった所で爆発する弾。シカの攻撃なら周りをまとめて壊す。
/// </summary>
public class Grenade : Projectile
{
    /// <summary>
    /// 爆発の半径。
    /// </summary>
    protected float explosionRadius = 5f;

    protected override void InitializeSpecific()
    {
        useGravity = true;
    }

    protected override void Hit(HitData hitData)
    {
        EffectManager.EffectPlay(EffectType.Explosion_M, hitData.position);

        if (projectileData.IsDeersAttack)
        {
            AreaDamage.DamageFromDeer(projectileData.DAttackType, explosionRadius, hitData.position);
        }
        else
        {
            ProjectileManager.ProjectileDamage(projectileData, hitData);
        }
        Finish();
    }
}
