/*
 * Plain data holders for the projectile system. ImpactData names a prefab and a sound, HitData
 * describes one collision, and ProjectileData carries a shot's attack source, hit mask, speed,
 * strength, lifetime and path.
 */
using UnityEngine;

[System.Serializable]
public class ImpactData
{
    public string prefab = "None";
    public string sound = "None";
}

[System.Serializable]
public class HitData
{
    public new Collider collider;
    public bool result;
    public GameObject gameObject;
    public Vector3 direction = Vector3.up;
    public Vector3 position = Vector3.zero;
    /// <summary>
    /// Stays at infinity until a real hit fills it, for example from RayCastHitToHitData, which
    /// copies the raycast distance.
    /// </summary>
    public float distance = Mathf.Infinity;
}


/// <summary>
/// 弾1発分のデータ。ProjectileManager.AddProjectile が作って弾（IProjectile）に渡す。
/// </summary>
public class ProjectileData
{
    public DAttackType DAttackType;
    /// <summary>
    /// シカの攻撃なら DamageFromDeer、敵の攻撃なら DamageFromEnemy を通る。
    /// </summary>
    public bool IsDeersAttack;
    public LayerMask HitLayerMask;
    public EnemyAttack EAttack;

    /// <summary>
    /// 1秒に進む距離。敵の弾（20）や P01（10）は遅くしている。
    /// </summary>
    public float speed = 100;
    public float strength = 1;
    /// <summary>
    /// AddProjectile sets this and sourceLifeTime to the strength and lifetime as they were at
    /// launch.
    /// </summary>
    public float sourceStrength;
    /// <summary>
    /// 何にも当たらなかった時に消えるまでの秒数。
    /// </summary>
    public float lifetime = 3;
    public float sourceLifeTime;

    public Vector3 startPosition;
    public Vector3 endPosition;
    public Vector3 direction;

    /// <summary>
    /// プール名（プレハブ名）。
    /// </summary>
    public string prefab;
}
