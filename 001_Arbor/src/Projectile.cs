/*
 * Moves a shot each frame by its velocity and raycasts across that frame's step, so a fast shot
 * cannot pass through a collider between frames. On a hit, the damage goes to ProjectileManager.
 * On a hit or when its lifetime runs out, the component removes itself and the object goes back to
 * its pool or is destroyed. isFlying keeps UpdateMe idle until Initialize has run and lets Finish
 * act only once.
 */
using UnityEngine;

/// <summary>
/// 弾の基底。ProjectileManager.AddProjectile が毎回付け直して Initialize する。
/// 毎フレーム進む分だけレイを飛ばし、当たったら ProjectileManager.ProjectileDamage に渡してプールに戻る。
/// </summary>
public class Projectile : UpdateFromEx, IProjectile
{
    protected ProjectileData projectileData;

    /// <summary>
    /// 1秒に進む向きと距離。
    /// </summary>
    protected Vector3 velocity;

    /// <summary>
    /// 重力で落ちるか（グレネードなど）。
    /// </summary>
    protected bool useGravity;

    protected float remainLifeTime;

    bool isFlying;

    /// <summary>
    /// All per-shot state is reset before InitializeSpecific, so a subclass can override it, for
    /// example by turning useGravity on or changing velocity.
    /// </summary>
    public virtual void Initialize(ProjectileData aProjectileData)
    {
        projectileData = aProjectileData;

        transform.position = projectileData.startPosition;
        // A zero direction keeps the current facing, because LookRotation of a zero vector gives
        // no usable rotation.
        if (projectileData.direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(projectileData.direction);
        }
        gameObject.layer = ProjectileManager.projectileLayer;

        // Example: direction (0,0,1) and speed 20 give velocity (0,0,20), which is 20 units per
        // second forward.
        velocity = projectileData.direction * projectileData.speed;
        remainLifeTime = projectileData.lifetime;
        useGravity = false;

        InitializeSpecific();

        isFlying = true;
    }

    /// <summary>
    /// 弾の種類ごとの初期化。
    /// </summary>
    protected virtual void InitializeSpecific()
    {
    }

    public override void UpdateMe()
    {
        if (!isFlying) return;

        float deltaTime = Time.deltaTime;
        if (useGravity)
        {
            velocity += Physics.gravity * deltaTime;
        }

        // このフレームで進む分だけレイを飛ばす。動かないと当たらない
        Vector3 move = velocity * deltaTime;
        // Example: at 20 units per second and a deltaTime of 0.02, the ray is 0.4 long. A zero
        // step skips the raycast instead of dividing by zero.
        float distance = move.magnitude;
        RaycastHit hit;
        if (distance > 0 && Physics.Raycast(transform.position, move / distance, out hit, distance, projectileData.HitLayerMask, QueryTriggerInteraction.Ignore))
        {
            // The shot is placed at the surface it struck before Hit runs.
            transform.position = hit.point;
            Hit(ProjectileManager.RayCastHitToHitData(hit));
            return;
        }

        transform.position += move;
        if (velocity != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(velocity);
        }

        // Lifetime only counts down on frames without a hit.
        remainLifeTime -= deltaTime;
        if (remainLifeTime <= 0)
        {
            Finish();
        }
    }

    /// <summary>
    /// 当たった時。ダメージとエフェクトは ProjectileManager に任せる。
    /// </summary>
    protected virtual void Hit(HitData hitData)
    {
        ProjectileManager.ProjectileDamage(projectileData, hitData);
        Finish();
    }

    /// <summary>
    /// プールに返す。次に撃つ時にまた付けられるので、このコンポーネントは外す。
    /// </summary>
    protected void Finish()
    {
        if (!isFlying) return;
        isFlying = false;

        // The component is removed so the pooled object comes back bare and the next shot attaches
        // a fresh one.
        Destroy(this);

        // プールが無い時は Loader で読んだものなので壊す
        if (PoolManager.DoesPoolExist(projectileData.prefab))
        {
            PoolManager.ReturnObjectToPool(projectileData.prefab, gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
