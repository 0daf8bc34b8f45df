/*
 * Base gun. While IsUsing, FixedUpdateMe calls Fire once per effect interval. Fire plays the
 * muzzle and shell effects, shakes the camera, pushes the deer back, and adds a projectile from
 * the muzzle toward the aim point. The effect data is picked by gunType from
 * ScriptableObjectManager. Setup runs on every OnEquip, spawns the effect prefabs under their
 * parents, and caches the ray controller and the equip checker. Guns with several muzzles cycle
 * through them, one per shot.
 */
using System.Collections.Generic;
using UnityEngine;

public class DEquip_Gun : DEquipment
{
    [SerializeField]
    public GunType gunType;

    private Effect_Gun effect_Gun;

    [SerializeField]
    private List<Transform> FireFXParent;
    private List<ParticleSystem> FireFXList = new List<ParticleSystem>();

    [SerializeField]
    private List<Transform> ShellFXParent;
    private List<ParticleSystem> ShellFXList = new List<ParticleSystem>();

    [SerializeField]
    private List<Transform> ShakeGun;

    private int currentGunIndex = 0;
    private List<float> ZList = new List<float>();
    private List<Vector3> LocalPositionList = new List<Vector3>();

    float lastFiredTime = 0;

    [HideInInspector]
    public RayController RayCTRL;

    float impactFire = 0.5f;

    [SerializeField]
    public DAttackType DAttackType;

    DEquipChecker dEquipChecker;

    void Setup()
    {
        foreach (Transform trans in ShakeGun)
        {
            LocalPositionList.Add(trans.localPosition);
            ZList.Add(trans.localPosition.z);
        }

        // The enum value indexes EffectGunList, so the list order has to match GunType.
        effect_Gun = ScriptableObjectManager.EffectData.EffectGunList[(int)gunType];

        // The count check keeps a second equip from spawning another set of effects.
        if (effect_Gun.FireFXPrefab && FireFXList.Count < FireFXParent.Count)
        {
            foreach (Transform trans in FireFXParent)
            {
                GameObject fireFX = Instantiate(effect_Gun.FireFXPrefab, trans);
                fireFX.transform.localPosition = Vector3.zero;
                fireFX.transform.localEulerAngles = Vector3.zero;

                ParticleSystem system = fireFX.GetComponentInChildren<ParticleSystem>();

                FireFXList.Add(system);
            }
        }




        if (effect_Gun.ShellFXPrefab && ShellFXList.Count < ShellFXParent.Count)
        {
            foreach (Transform trans in ShellFXParent)
            {
                GameObject shellFX = Instantiate(effect_Gun.ShellFXPrefab, trans);
                shellFX.transform.localPosition = Vector3.zero;
                shellFX.transform.localEulerAngles = Vector3.zero;

                ParticleSystem system = shellFX.GetComponentInChildren<ParticleSystem>();
                ShellFXList.Add(system);
            }
        }

        RayCTRL = DeeeerManager.Instance.HeadControllerScript.RayCTRL;
        dEquipChecker = DeeeerManager.Instance.DEquipCheckerScript;
    }

    public override void OnEquip()
    {
        base.OnEquip();
        Setup();
    }

    public override void OnUnequip()
    {
        base.OnUnequip();
    }

    public override void FixedUpdateMe()
    {
        if (!IsUsing)
        {
            return;
        }

        // For example, with FireInterval 0.1 and a 0.02 fixed step, a shot goes out on about every
        // sixth step, because the elapsed time must exceed the interval.
        if (Time.time - lastFiredTime > effect_Gun.FireInterval)
        {
            lastFiredTime = Time.time;
            Fire();
        }
    }

    public virtual void Fire()
    {
        dEquipChecker.Fire();

        Vector3 firePosition = FireFXOnly();

        // The default end point is the ray's toTra; a stickable hit replaces it with the hit
        // point.
        Vector3 endPosition = RayCTRL.toTra.position;

        if (RayCTRL.IsStickable())
        {
            endPosition = RayCTRL.StickPosition();
        }

        ProjectileManager.AddProjectile(DAttackType, gunType, firePosition, endPosition);
    }

    public Vector3 FireFXOnly()
    {
        Vector3 firePosition = transform.position;

        DeeeerManager.Instance.CameraShakeScript.Shake();

        //FIRE FX
        if (FireFXList.Count > currentGunIndex)
        {
            FireFXList[currentGunIndex].Play();
        }

        // If there is no parent at this index, the shot starts from the gun's own position.
        if (FireFXParent.Count > currentGunIndex)
        {
            firePosition = FireFXParent[currentGunIndex].transform.position;
        }

        //BULLET FX
        if (ShellFXList.Count > currentGunIndex)
        {
            ShellFXList[currentGunIndex].Emit(1);
        }

        // Muzzles are used in turn: with two parents shots go 0, 1, 0; with none the index stays
        // 0.
        currentGunIndex++;
        if (currentGunIndex >= FireFXParent.Count)
            currentGunIndex = 0;


        SoundManager.PlaySound_PitchRandom(effect_Gun.FireSFX);

        DeerBlowOff();

        return firePosition;
    }

    public void DeerBlowOff()
    {
        // This is the recoil: the deer's neck is pushed opposite the camera's view direction with
        // FORCE_SMALL.
        Vector3 dir = -Camera.main.transform.forward;
        Rigidbody rig = DeeeerManager.Instance.DeeeerPuppetNeckRigidbody;
        float force = ScriptableObjectManager.Constant.FORCE_SMALL;
        DamageManager.BlowOff(rig, dir, force);
    }

}
