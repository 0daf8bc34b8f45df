/*
 * Fires an enemy gun when asked, with no hit check, aimed at DeeeerManager.DPosition. Start looks
 * up the enemy's attack data and the gun's effect data, then builds flash and shell particle
 * instances under the set parents. Fire either shoots once or, when isRapid is set, starts a
 * coroutine that shoots rapidCount times. Each shot plays the next muzzle's effects and the sound,
 * and adds a projectile from bullet_s to that position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EnemyGunWithoutHit : MonoBehaviour
{
    [SerializeField] private GunType gunType;
    [SerializeField] private int attackIndex = 0;
    [SerializeField] private List<Transform> FireFXParent;
    [SerializeField] private List<Transform> ShellFXParent;

    [SerializeField] private EnemyController enemyController;
    private EnemyAttack enemyAttack;
    private Effect_Gun effect_Gun;

    List<ParticleSystem> FireFXList = new List<ParticleSystem>();
    List<ParticleSystem> ShellFXList = new List<ParticleSystem>();

    private int currentGunIndex;
    private float lastFiredTime;
    [SerializeField] private Transform bullet_s;
    [SerializeField] private Transform bullet_t;
    [SerializeField] private bool isRapid;
    [SerializeField] private float rapidFireInterval = 0.1f;
    [SerializeField] private int rapidCount = 3;

    // --- 必要なメソッド ---
    #region メソッド
    private void Start()
    {
        Setup();
    }

    private void Setup()
    {
        // enemyController is a serialized reference that is read here in Start, so it must be
        // assigned before play, and attackIndex must lie within the enemy type's attack list.
        enemyAttack = ScriptableObjectManager.EnemyData.EnemyList[(int)enemyController.enemyType].EnemyAttackList[attackIndex];
        effect_Gun = ScriptableObjectManager.EffectData.EffectGunList[(int)gunType];
        print("effect_Gun" + effect_Gun.FireSFX + " guntype" + gunType);
        if (effect_Gun.FireFXPrefab)
        {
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

    public void Fire()
    {
        // Each call starts its own coroutine, so calling Fire again before a burst ends runs two
        // bursts side by side.
        if (isRapid)
        {
            StartCoroutine(RapidFire(rapidCount));
            return;
        }
        NormalFire();
    }

    private void NormalFire()
    {
        if (FireFXList.Count > currentGunIndex)
        {
            FireFXList[currentGunIndex].Play();
        }

        if (ShellFXList.Count > currentGunIndex)
        {
            ShellFXList[currentGunIndex].Emit(1);
        }
        SoundManager.PlaySound_OneShot(effect_Gun.FireSFX);
        // The target is read at the moment of each shot, so every shot in a burst aims at wherever
        // DPosition is at that time.
        ProjectileManager.AddProjectile(enemyAttack, gunType, bullet_s.position, DeeeerManager.DPosition, 20);
        // This uses the same muzzle rotation as the flash list: with two flashes the shots
        // alternate 0, 1, 0, 1.
        currentGunIndex++;

        if (currentGunIndex >= FireFXList.Count)
        {
            currentGunIndex = 0;
        }
    }

    private IEnumerator RapidFire(int count)
    {
        // With rapidCount 3 and an interval of 0.1, shots fall at 0, 0.1 and 0.2 seconds, and the
        // loop waits once more before the coroutine ends.
        for (int i = 0; i < count; i++)
        {
            NormalFire();
            yield return new WaitForSeconds(rapidFireInterval);
        }
    }

    #endregion
}
