/*
 * Handles the deer's attack button. In the Normal state outside the Space era, a press sets the
 * animator's IsAttacking flag. In the Space era it charges a beam instead: while the button is
 * held, Shot1 projectiles fire every fireInterval, and after for2chargeTime a second lightning
 * shows. Releasing with that lightning up fires one Shot2. In the Human state a press plays an
 * attack, or a sound for the Bear skin. Presses arrive through GetButtonDown_Attack and
 * GetButtonUp_Attack, and UpdateMe drives the beam each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The deer's attacks. Index into DeerAttackDataScriptable.AttackList, so the order must match
/// that list.
/// </summary>
public enum DAttackType
{
    PunchRuch,
    PunchFinish,
    Foot,
    Human_Tackle,
    Shot1,
    Shot2,
    Dragon,
    DLC_GoldenGun,
    DLC_Sushi,
}

public class DAttack : UpdateFromEx
{
    [System.Serializable]
    public class Beam
    {
        [SerializeField]
        public GameObject attackSphere;
        [SerializeField]
        public GameObject lightning;
        [SerializeField]
        public float power;
    }

    [SerializeField]
    private Collider InAttackCollider;
    [SerializeField]
    private List<Beam> BeamList;
    [SerializeField]
    private Transform beamStartTransform;
    private float chargeStartedTime;
    [SerializeField]
    private float for1chargeTime = 0.2f;
    [SerializeField]
    private float for2chargeTime = 1f;
    [SerializeField]
    private Transform neck;
    [SerializeField]
    private Vector3 neckR_charge;
    [SerializeField]
    private Vector3 neckR_attack;
    private Vector3 neckR_original;
    [SerializeField]
    public List<UnityEvent> EffectEventList;
    private float lastAttackefTime;

    /// <summary> シューティング系 </summary>
    private RayController RayCTRL;
    private DeeeerManager d;
    private bool isShooting;
    private float fireInterval;
    private AudioClip fireSFX_1;
    private AudioClip fireSFX_2;
    private float lastFiredTime;

    private void Awake()
    {
        order = 2;
    }

    private void Start()
    {
        d = DeeeerManager.Instance;
        neckR_original = neck.transform.localEulerAngles;
        RayCTRL = d.HeadControllerScript.RayCTRL;
        EffectDataScriptable _data = ScriptableObjectManager.EffectData;
        // The fire interval and shot sounds come from entries 20 and 21 of the shared gun effect
        // list, so that list must hold at least 22 entries.
        fireInterval = _data.EffectGunList[20].FireInterval;
        fireSFX_1 = _data.EffectGunList[20].FireSFX;
        fireSFX_2 = _data.EffectGunList[21].FireSFX;
    }

    public override void UpdateMe()
    {
        if (EraManager.CurrentEra == EraType.Space)
        {
            AttackBeam_Update();
        }
    }

    public void GetButtonDown_Attack()
    {
        // The checks on d make calls that arrive before Start do nothing.
        if (!d)
        {
            return;
        }

        if (DeeeerManager.StateEquals(DSTATE.Normal))
        {
            if (EraManager.CurrentEra == EraType.Space)
            {
                AttackBeam_Start();
            }
            else
            {
                d.Animator_Normal.SetBool("IsAttacking", true);
            }
        }

        // The hit collider is switched on for every press, whatever the state.
        lastAttackefTime = Time.time;
        InAttackCollider.enabled = true;

        if (DeeeerManager.StateEquals(DSTATE.Human))
        {
            if (d.DMeshScript.CurrentSkinType == SkinType.Bear)
            {
                SoundManager.PlaySound(39, 1f);
            }
            else
            {
                d.DHumanScript.Attack();
            }
        }
    }

    public void GetButtonUp_Attack(bool isJump = false)
    {
        if (!d)
        {
            return;
        }

        // A release caused by a jump skips AttackBeam_Finish, so the beam state and lightning are
        // left as they were.
        if (EraManager.CurrentEra == EraType.Space && !isJump)
        {
            AttackBeam_Finish();
        }

        d.Animator_Normal.SetBool("IsAttacking", false);
        d.Animator_Human.SetBool("IsAttacking", false);
        InAttackCollider.enabled = false;
    }

    public void StateChanged(DSTATE state)
    {
        // Every state change except one into Human fires the human animator's DStateChanged
        // trigger.
        if (state == DSTATE.Human)
        {
            return;
        }

        if (d)
        {
            d.Animator_Human.SetTrigger("DStateChanged");
        }
    }

    private void AttackBeam_Start()
    {
        if (!d)
        {
            return;
        }
        isShooting = true;
        BeamList[0].lightning.SetActive(true);
        d.DMeshScript.AntlerFlash(true);
        chargeStartedTime = Time.time;
    }

    private void AttackBeam_Finish()
    {
        if (!d)
        {
            return;
        }
        isShooting = false;
        // Shot2 fires only if the charge passed for2chargeTime while the button was held.
        if (BeamList[1].lightning.activeSelf)
        {
            Fire(true);
        }
        d.DMeshScript.AntlerFlash(false);
        BeamList[0].lightning.SetActive(false);
        BeamList[1].lightning.SetActive(false);
    }

    private void AttackBeam_Update()
    {
        if (!isShooting) { return; }

        // At most one Shot1 goes out per update. Example: with fireInterval 0.1, a 0.5 s hold
        // sends out about five shots.
        if (Time.time - lastFiredTime > fireInterval)
        {
            lastFiredTime = Time.time;
            Fire(false);
        }

        // Example: with for2chargeTime 1 and a press at t = 10, the second lightning turns on at
        // the first update after t = 11.
        if (Time.time - chargeStartedTime > for2chargeTime)
        {
            BeamList[1].lightning.SetActive(true);
        }
    }

    private void Fire(bool isShot2)
    {
        if (!isShot2)
        {
            // Projectiles fly from the beam start toward the ray controller's target point.
            ProjectileManager.AddProjectile(DAttackType.Shot1,GunType.Shot1, beamStartTransform.position, RayCTRL.toTra.position);
            SoundManager.PlaySound_PitchRandom(fireSFX_1, 10f);
        }
        else
        {
            ProjectileManager.AddProjectile(DAttackType.Shot2,GunType.Shot2, beamStartTransform.position, RayCTRL.toTra.position);
            SoundManager.PlaySound_PitchRandom(fireSFX_2, 10f);
        }
    }
}
