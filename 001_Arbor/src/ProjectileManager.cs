/*
 * Creates projectiles and routes their hits. Initialize resets the counter, makes a root object
 * and creates the named pools. AddProjectile fills a ProjectileData for a deer or enemy shot,
 * picks a pool name and component type from the gun type, takes an object from the pool or else
 * loads a prefab, and then attaches and initializes the component. ProjectileDamage passes a hit
 * to DamageManager by attack source and plays an impact effect when that call returns false.
 * RayCastHitToHitData turns a physics raycast into the HitData it takes.
 */
using UniRx;
using UnityEngine;

/// <summary>
/// Gun kinds. Index into EffectDataScriptable.EffectGunList, so the order must match that list;
/// some names are also the names of their projectile pools.
/// </summary>
public enum GunType
{
    Revolver,
    P01,
    SMG02,
    DMR01,
    GAT01,
    EG01,
    LMG01,
    FT01,
    GLA01,
    Grenade,
    Rocketpods,
    LA,
    RabbitGun,
    Shot1,
    Shot2,
    DLC_GoldenGun,
    DLC_Sushi,
}

public static class ProjectileManager
{
    // 人が敵を撃つ時のみ、ヒットレイヤーに雪原床を含める＝屈折処理を入れる
    public static LayerMask hitLayerMask_FromDeer = 537395201;

    // 敵が人を撃つ時のヒットレイヤーは地形を無視するようにする
    public static LayerMask hitLayerMask_FromEnemy = 537133057;


    /// <summary>
    /// Incremented once per AddProjectile call and set back to zero by Initialize and Reset.
    /// </summary>
    public static int projectileCounter = 0;

    public static LayerMask projectileLayerMask;
    public static int projectileLayer = 0;

    /// <summary>
    /// Initialize creates a new empty root object named Projectiles each time it runs.
    /// </summary>
    public static GameObject projectileHolder;
    public static void Initialize()
    {
        projectileCounter = 0;
        projectileHolder = new GameObject("Projectiles");

        // Pool names must match the prefab strings chosen in AddProjectile. A name with no pool
        // falls back to loading a fresh prefab on every shot.
        PoolManager.CreatePool("Projectiles/", "DefaultBullet", 100);
        PoolManager.CreatePool("Projectiles/", "Grenade", 20);
        PoolManager.CreatePool("Projectiles/", "RabbitGun", 20);

        PoolManager.CreatePool("Projectiles/", "GLA01", 20);
        PoolManager.CreatePool("Projectiles/", "Revolver", 20);

        PoolManager.CreatePool("Projectiles/", "P01", 20);
        PoolManager.CreatePool("Projectiles/", "SMG02", 20);

        PoolManager.CreatePool("Projectiles/", "DMR01", 20);
        PoolManager.CreatePool("Projectiles/", "GAT01", 20);
        PoolManager.CreatePool("Projectiles/", "EG01", 20);        
            
        PoolManager.CreatePool("Projectiles/", "Shot1", 20);
        PoolManager.CreatePool("Projectiles/", "Shot2", 20);

        // The pool is named SushiBomb, not DLC_Sushi, matching the prefab string set for DLC_Sushi
        // below.
        PoolManager.CreatePool("Projectiles/", "SushiBomb", 10);
    }

    /// <summary>
    /// Deer shots always use the deer hit mask. They keep ProjectileData's default speed unless the
    /// gun type overrides it.
    /// </summary>
    public static void AddProjectile(DAttackType dAttackType,GunType gunType, Vector3 aPosition, Vector3 bPosition)
    {
        ProjectileData projectileData = new ProjectileData();
        projectileData.DAttackType = dAttackType;
        projectileData.IsDeersAttack = true;
        projectileData.HitLayerMask = hitLayerMask_FromDeer;
        AddProjectile(gunType, projectileData, aPosition, bPosition);
    }

    /// <summary>
    /// A speed of 0 means "keep the default" of 100. For example, passing 20 sets speed to 20,
    /// while leaving it out keeps 100.
    /// </summary>
    public static void AddProjectile(EnemyAttack eAttack,GunType gunType,Vector3 aPosition,Vector3 bPosition,float speed=0)
    {
        ProjectileData projectileData = new ProjectileData();
        projectileData.IsDeersAttack = false;
        projectileData.EAttack = eAttack;
        projectileData.HitLayerMask = hitLayerMask_FromEnemy;
        if (speed != 0) { projectileData.speed = speed; }
        AddProjectile(gunType, projectileData, aPosition, bPosition);
    }

    public static void AddProjectile(GunType gunType,ProjectileData projectileData,Vector3 aPosition,Vector3 bPosition)
    {
        // When both points are the same, Unity's normalized returns a zero vector, so the shot has
        // no direction.
        Vector3 direction = (bPosition - aPosition).normalized;

        projectileData.startPosition = aPosition;
        projectileData.endPosition = bPosition;
        projectileData.direction = direction;
        // These are copied after any speed change by the callers but before the gun switch.
        // Changes to strength or lifetime made later are not reflected here.
        projectileData.sourceStrength = projectileData.strength;
        projectileData.sourceLifeTime = projectileData.lifetime;

        // 初期化のために特化型クラスを突っ込む
        System.Type type = typeof(DefaultBullet);
        // Gun types not named in the switch keep this prefab and component.
        projectileData.prefab = "DefaultBullet";

        switch (gunType)
        {
            case GunType.Grenade:
                projectileData.prefab = "Grenade";
                type = typeof(Grenade);
                break;
            case GunType.RabbitGun:
                projectileData.prefab = "RabbitGun";
                type = typeof(RabbitGun);
                break;
            case GunType.GLA01:
                projectileData.prefab = "GLA01";
                type = typeof(GLA01);
                break;
            // Setting speed here overrides any speed an enemy caller passed in.
            case GunType.P01:
                projectileData.prefab = "P01";
                type = typeof(P01);
                projectileData.speed = 10;
                break;

            
            // These gun types each have a pool with the same name, and they use the DefaultBullet
            // component.
            case GunType.Revolver:
            case GunType.GAT01:
            case GunType.DMR01:
            case GunType.SMG02:
            case GunType.EG01:
            case GunType.Shot1:
            case GunType.Shot2:
                projectileData.prefab = gunType.ToString();
                break;

            // These gun types have no pool of their own and reuse the SMG02 pool.
            case GunType.FT01:
            case GunType.LMG01:
            case GunType.Rocketpods:
            case GunType.LA:
                projectileData.prefab = "SMG02";
                break;

            // DLC
            case GunType.DLC_GoldenGun:
                // This keeps the DefaultBullet prefab but attaches the GoldenGun component to it.
                type = typeof(GoldenGun);
                break;
            case GunType.DLC_Sushi:
                projectileData.prefab = "SushiBomb";
                type = typeof(SushiBomb);
                break;
        }
        projectileCounter++;

        GameObject projectileObject;
        // If the pool exists the object comes from it. Otherwise a path is built, for example
        // "Projectiles/" + "P01" + "_Prefab".
        if (PoolManager.DoesPoolExist(projectileData.prefab))
        {
            projectileObject = PoolManager.GetObjectFromPool(projectileData.prefab);
        }
        else
        {
            projectileObject = Loader.LoadGameObject("Projectiles/" + projectileData.prefab+"_Prefab");
        }        
        // The chosen type is added as a new component. Initialize runs only if that type
        // implements IProjectile.
        IProjectile projectile = projectileObject.AddComponent(type) as IProjectile;
        if(projectile != null)
        {
            projectile.Initialize(projectileData);
        }
    }

    /// <summary>
    /// A hit with no gameObject is ignored. Otherwise the attack source chooses which DamageManager
    /// call handles it.
    /// </summary>
    public static void ProjectileDamage(ProjectileData aProjectileData, HitData aHitData)
    {
        if (aHitData.gameObject == null) { return; }

        if (aProjectileData.IsDeersAttack)
        {
            // A true result ends the method with no effect. On false, the effect registered for
            // the attack type plays at the hit point.
            if (DamageManager.DamageFromDeer(aHitData.collider, aProjectileData.DAttackType, aHitData.position))  return;

            // AttackList is indexed by the enum's integer value, so its order must follow
            // DAttackType.
            EffectManager.EffectPlay(ScriptableObjectManager.DeerAttackData.AttackList[(int)aProjectileData.DAttackType].effectType, aHitData.position);
            return;
        }

        if (DamageManager.DamageFromEnemy(aHitData.collider, aProjectileData.EAttack, aHitData.position))  return;

        EffectManager.EffectPlay(aProjectileData.EAttack.effectType, aHitData.position);
    }

    /// <summary>
    /// The surface normal is stored in direction, and result is always true. The collider must be
    /// non-null, because its gameObject is read.
    /// </summary>
    public static HitData RayCastHitToHitData(RaycastHit aRayCastHit)
    {
        return new HitData()
        {
            collider = aRayCastHit.collider,
            result = true,
            gameObject = aRayCastHit.collider.gameObject,
            position = aRayCastHit.point,
            direction = aRayCastHit.normal,
            distance = aRayCastHit.distance
        };
    }
    /// <summary>
    /// Only the counter is cleared. Pools and the root object are left as they are.
    /// </summary>
    public static void Reset()
    {
        projectileCounter = 0;
    }
}
