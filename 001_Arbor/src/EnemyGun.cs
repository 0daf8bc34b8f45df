/*
 * Fires an enemy gun whenever its laser sight reports a hit and the gun's fire interval has
 * passed, using several muzzles in turn. Awake builds the muzzle-flash and shell particle
 * instances from the gun's effect data. Each shot plays one flash, emits one shell, plays the shot
 * sound and passes a projectile to ProjectileManager that runs from the sight's start point to its
 * hit point. The enemy's attack data is looked up on the first shot, from the EnemyController this
 * component requires.
 */
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(EnemyController))]
public class EnemyGun : UpdateFromEx
{
    [SerializeField] private GunType gunType;
    [SerializeField] private int attackIndex = 0;
    [SerializeField] private LaserSight laserSight;
    [SerializeField] private List<Transform> FireFXParent;
    [SerializeField] private List<Transform> ShellFXParent;

    private EnemyController enemyController;
    private EnemyAttack enemyAttack;
    private Effect_Gun effect_Gun;

    List<ParticleSystem> FireFXList = new List<ParticleSystem>();
    List<ParticleSystem> ShellFXList = new List<ParticleSystem>();
    
    private int currentGunIndex;
    private float lastFiredTime;
    private RayController RayCTRL;

    // --- 必要なメソッド ---
    #region メソッド
    private void Awake()
    {
        Setup();
    }

    private void Setup()
    {
        // The effect data is indexed by the gun type's enum value, so the order of GunType must
        // match the order of EffectGunList.
        effect_Gun = ScriptableObjectManager.EffectData.EffectGunList[(int)gunType];
        if (effect_Gun.FireFXPrefab)
        {
            // One flash instance is made per parent and set to the parent's local origin and
            // rotation. Only instances that contain a ParticleSystem go into FireFXList, and the
            // order of that list sets the muzzle rotation.
            foreach (Transform transform in FireFXParent)
            {
                GameObject fireFX = Instantiate(effect_Gun.FireFXPrefab, transform);
                fireFX.transform.localPosition = Vector3.zero;
                fireFX.transform.localEulerAngles = Vector3.zero;

                ParticleSystem particleSystem = fireFX.GetComponentInChildren<ParticleSystem>();
                if (particleSystem)
                {
                    FireFXList.Add(particleSystem);
                }

            }
        }
        if (effect_Gun.ShellFXPrefab)
        {
            foreach (Transform transform in ShellFXParent)
            {
                GameObject shellFX = Instantiate(effect_Gun.ShellFXPrefab, transform);
                shellFX.transform.localPosition = Vector3.zero;
                shellFX.transform.localEulerAngles = Vector3.zero;

                ParticleSystem particleSystem = shellFX.GetComponentInChildren<ParticleSystem>();
                if (particleSystem)
                {
                    ShellFXList.Add(particleSystem);
                }

            }
        }
    }

    public override void UpdateMe()
    {
        // ヒット ＆ 発砲間隔を満たしていれば発砲
        if (laserSight.IsHit && Time.time - lastFiredTime > effect_Gun.FireInterval)
        {
            lastFiredTime = Time.time;
            Fire();
        }
    }

    private void Fire()
    {
        // レーザーサイトから始点と着弾点を取得
        Vector3 startPoint = laserSight.startTransform.position;
        Vector3 hitPoint = laserSight.hitPointSphere.position;

        if (FireFXList.Count > currentGunIndex)
        {
            FireFXList[currentGunIndex].Play();
        }

        // Effects are skipped when a list is shorter than the index. For example, with three flash
        // parents and one shell parent, only the first muzzle ejects shells.
        if (ShellFXList.Count > currentGunIndex)
        {
            ShellFXList[currentGunIndex].Emit(1);
        }



        SoundManager.PlaySound_OneShot(effect_Gun.FireSFX);

        //EnemyAttackを作る処理
        if (!enemyController)
        {
            // The controller and the attack are resolved once, on the first shot, and then kept;
            // attackIndex picks the entry in the enemy type's attack list.
            enemyController = GetComponent<EnemyController>();
            enemyAttack = ScriptableObjectManager.EnemyData.EnemyList[(int)enemyController.enemyType].EnemyAttackList[attackIndex];
        }

        // プロジェクタイル
        ProjectileManager.AddProjectile(enemyAttack, gunType, startPoint, hitPoint, 0);

        // Muzzles are used in turn: with three flashes the index goes 0, 1, 2 and back to 0. The
        // wrap uses the count of FireFXList, so with no flashes the index stays at 0.
        currentGunIndex++;

        if (currentGunIndex >= FireFXList.Count)
        {
            // 回転数を0に戻す
            currentGunIndex = 0;
        }
    }
    #endregion
}
