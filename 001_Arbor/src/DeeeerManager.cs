/*
 * Central singleton for the player deer: it gathers references to the deer's components and runs
 * its state machine. CurrentSTATE is a Selectable whose mChanged event calls StateChanged, which
 * resets equipment, skin, selfie and attack on every change and then sets hitbox, camera and head
 * mode for the new state, with extra handling on death. Static helpers read the state, skin and
 * position through Instance and fall back to defaults when there is none. SetPosition and
 * SetPosition_Air dismount, leave ragdoll or special states, then move the deer and clear its
 * velocity.
 */
using System.Collections;
using RootMotion.Dynamics;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// The deer's state. Animal is the deer (four-legged) form, the same state as Normal.
/// </summary>
public enum DSTATE
{
    Normal,
    Human,
    Photo,
    Ragdoll,
    Ride,
    Dead,
    Animal = Normal,
}

/// <summary>
/// 　 　∧＿∧
/// 　　（｡･ω･｡)つ━✫・*。
/// 　＼　⊃　　 　　　/＼
/// 　　 　しーＪ　　　＼／
///  DeeeerManagerクラス
/// </summary>
[RequireComponent(typeof(DAttack))]
[RequireComponent(typeof(CamTargetController))]
[RequireComponent(typeof(DMesh))]
[RequireComponent(typeof(DPhoto))]
[RequireComponent(typeof(DStatus))]
public class DeeeerManager : SingletonMonoBehaviour<DeeeerManager>
{
    public Selectable<DSTATE> CurrentSTATE = new Selectable<DSTATE>();
    public static DSTATE CurrentSTATEValue
    {
        get
        {
            // Without an instance the state reads as Normal, which makes StateIsNormalOrHuman
            // true.
            if (DeeeerManager.Instance)
            {
                return DeeeerManager.Instance.CurrentSTATE.Value;
            }
            return DSTATE.Normal;
        }
    }

    public static SkinType CurrentSkin
    {
        get
        {
            if (DeeeerManager.Instance)
            {
                return DeeeerManager.Instance.DMeshScript.CurrentSkinType;
            }
            // Deer is returned without an instance, and the setter then does nothing.
            return SkinType.Deer;
        }
        set
        {
            if (DeeeerManager.Instance)
            {
                DeeeerManager.Instance.DMeshScript.CurrentSkinType = value;
            }
        }
    }

    public static void InPauseCollider(bool active)
    {
        if (!DeeeerManager.Instance)
        {
            return;
        }
        DeeeerManager.Instance.inPauseCollider.enabled = active;
    }

    [SerializeField]
    public HeadController HeadControllerScript = null;
    [SerializeField]
    public DRider DRiderScript = null;
    [SerializeField]
    public DHuman DHumanScript = null;
    [SerializeField]
    public DHitbox DHitboxScript = null;
    [SerializeField]
    public SpeedEffect SpeedEffectScript = null;
    [SerializeField]
    public DEquipChecker DEquipCheckerScript = null;
    [SerializeField]
    public DGrabChecker DGrabCheckerScript = null;
    [SerializeField]
    public CameraShake CameraShakeScript = null;
    [SerializeField]
    public DBread DBreadScript = null;
    [SerializeField]
    public DEnemyChecker DEnemyChecker = null;

    [SerializeField]
    public Projector ProjectorScript = null;

    [SerializeField]
    public PostProcessVolume PostProcessVolume_Dead = null;

    [SerializeField]
    public Animator Animator_Normal = null;

    [SerializeField]
    public Animator Animator_Human;

    [HideInInspector]
    public CamTargetController CamTargetCTRL = null;

    [HideInInspector]
    public DMesh DMeshScript = null;

    [HideInInspector]
    public DPhoto DPhotoScript = null;

    [HideInInspector]
    public DAttack DAttackScript = null;

    [HideInInspector]
    public DStatus DStatusScript = null;

    [SerializeField]
    public Camera DeeeerCamera = null;

    [SerializeField]
    public PuppetMaster DeeeerPuppet = null;

    [SerializeField]
    public Rigidbody DeeeerPuppetPelvisRigidbody = null;

    [SerializeField]
    public Rigidbody DeeeerPuppetNeckRigidbody = null;

    [SerializeField]
    private Collider inPauseCollider;

    /// <summary>
    /// Copied from the DEEEERSetting asset in Start, so values set here before Start are
    /// overwritten.
    /// </summary>
    public bool IsNoDamage = false;
    public bool IsMaxPower = false;

    public static Vector3 DPosition
    {
        get
        {
            var pos = Vector3.zero;
            if (DeeeerManager.Instance)
            {
                // The hitbox transform stands for the deer's position; without an instance this is
                // Vector3.zero.
                pos = DeeeerManager.Instance.DHitboxScript.transform.position;
            }
            return pos;
        }
    }

    public override void Awake()
    {
        base.Awake();

        InPauseCollider(false);
        Application.targetFrameRate = 60;
        PoolManager.Initialize();
        ProjectileManager.Initialize();
        ImpactManager.Initialize();

        // RequireComponent on the class keeps these five components on the same GameObject, so
        // GetComponent finds them.
        CamTargetCTRL = GetComponent<CamTargetController>();
        DMeshScript = GetComponent<DMesh>();
        DPhotoScript = GetComponent<DPhoto>();
        DAttackScript = GetComponent<DAttack>();
        DStatusScript = GetComponent<DStatus>();

        // The first state is applied by a direct StateChanged call, and the handler is subscribed
        // only afterwards, so this setup is not driven by the event.
        CurrentSTATE.Value = DSTATE.Normal;
        StateChanged(DSTATE.Normal);

        //出来事実行
        CurrentSTATE.mChanged += StateChanged;

    }

    void Start()
    {
        IsNoDamage = ScriptableObjectManager.DEEEERSetting.NoDamage;
        IsMaxPower = ScriptableObjectManager.DEEEERSetting.MaxPower;

        // ProjectorScript is set one frame later, in AfterStart, once SettingsManager.DSettings
        // may be available; if it is still null, the projector is left as is.
        StartCoroutine(AfterStart());

    }

    private IEnumerator AfterStart()
    {
        //プレイ中の設定を反映したい場合は、 Settingsがnullであるタイミングで呼んで下さい。
        yield return null;
        if (SettingsManager.DSettings != null)
        {
            ProjectorScript.enabled = !SettingsManager.DSettings.LowLoadMode;
        }
    }

    void OnDisable()
    {
        CurrentSTATE.mChanged -= StateChanged;
    }

    public static bool StateIsNormalOrHuman => StateEquals(DSTATE.Normal) || StateEquals(DSTATE.Human);

    public static bool StateEquals(DSTATE dSTATE) => CurrentSTATEValue == dSTATE;

    public static Vector2 MoveInput
    {
        get
        {
            // Movement input is zero while time is paused or the deer is dead; otherwise the left
            // stick is passed through.
            if (TimeScaleManager.TimeScale == 0f || CurrentSTATEValue == DSTATE.Dead)
            {
                return Vector2.zero;
            }
            return InputUtility.LeftStick;
        }
    }

    public void BecomeDeerFrom(DSTATE fromState)
    {
        // While the human animation plays the request is dropped, not deferred.
        if (DeeeerManager.Instance.DHumanScript.IsPlayingAnim)
        {
            return;
        }
        // Only leaves the given state; for example, BecomeDeerFrom(Photo) does nothing while the
        // deer is in Ride.
        if (CurrentSTATE.Value == fromState)
        {
            CurrentSTATE.SetValueIfNotEqual(DSTATE.Normal);
        }
    }

    public void BecomeHuman()
    {
        // Human can only be entered from Normal; the Roll trigger and sound follow the change.
        if (CurrentSTATE.Value != DSTATE.Normal)
        {
            return;
        }
        CurrentSTATE.SetValueIfNotEqual(DSTATE.Human);
        SkinAnimationManager.SetTriger_Human("Roll");
        SoundManager.PlaySound(2);
    }

    public void BecomePhoto()
    {
        // A second press in Photo returns to Normal through BecomeDeerFrom, which the
        // human-animation check can block.
        if (StateEquals(DSTATE.Photo))
        {
            BecomeDeerFrom(DSTATE.Photo);
            return;
        }

        //通常もしくはヒューマンで写真にできる
        if (StateEquals(DSTATE.Normal) ||
            StateEquals(DSTATE.Human))
        {
            CurrentSTATE.SetValueIfNotEqual(DSTATE.Photo);
        }
        else if (StateEquals(DSTATE.Photo))
        {
            CurrentSTATE.SetValueIfNotEqual(DSTATE.Normal);
            HeadControllerScript.DisactivateRagDoll();
        }
    }

    public void AttackFinish()
    {
        // Releases the attack button on the attack, equipment and rider scripts so nothing stays
        // held across a state change.
        DAttackScript.GetButtonUp_Attack(false);
        DEquipCheckerScript.GetButtonUp_Attack();
        DRiderScript.GetButtonUp_Attack();
    }

    void StateChanged(DSTATE state)
    {
        // These resets run for every new state before the state-specific switch.
        DEquipCheckerScript.ChangeEquipPosition_ByState(state);
        DMeshScript.ChangeSkin_ByState();
        DPhotoScript.DoSelfie(false);
        DAttackScript.StateChanged(state);
        AttackFinish();

        DGrabCheckerScript.GetButtonUp_Human();

        switch (state)
        {
            // Photo has no case, so it only gets the common resets above.
            default:
                break;
            case DSTATE.Normal:

                DHitboxScript.SetHitBoxPoint_Normal();
                CamTargetCTRL.ChangeCamPosi_Normal();
                DHumanScript.Activate(false);
                HeadControllerScript.ActivateDeeeerMode();
                break;

            case DSTATE.Ragdoll:
                // Ragdoll resets the skin with true, while Dead passes false.
                DMeshScript.SkinReset(true);
                CamTargetCTRL.ChangeCamPosi_Ragdoll();
                break;

            case DSTATE.Ride:
                CamTargetCTRL.ChangeCamPosi_Ride();
                break;

            case DSTATE.Human:
                DHitboxScript.SetHitBoxPoint_Human();
                CamTargetCTRL.ChangeCamPosi_Human();
                DHumanScript.Activate(true);
                HeadControllerScript.DisactivateDeeeerMode();
                break;

            case DSTATE.Dead:

                DMeshScript.SkinReset(false);
                HeadControllerScript.ActivateRagDoll(true);
                CamTargetCTRL.ChangeCamPosi_Ragdoll();
                break;
        }

        // Checks the stored value rather than the argument; in the direct Awake call it is Normal,
        // so this block is skipped.
        if (CurrentSTATE.Value == DSTATE.Dead)
        {
            //BGMを不気味なものにして
            BGMManager.PlayInDead();
            PostProcessVolume_Dead.enabled = true;

            // Each scene manager is notified only if its instance exists, so scenes without them
            // still handle death.
            if (CityTimelineManager.Instance)
            {
                CityTimelineManager.Instance.Dead();
            }
            if (SpaceManager.Instance)
            {
                SpaceManager.Instance.Dead();
            }
            if (BossDeerManager.Instance)
            {
                BossDeerManager.Instance.Dead(); 
            }
        }

    }

    /// <summary>
    /// スタート地点に戻る（ボイスが入る
    /// </summary>
    public void SetStartPosition()
    {
        SoundManager.PlaySound(11);
        UIManager.Instance.FadeIn.FadeInStart();
        SetPosition(ZoneType.Other);
    }

    public void SetPosition(ZoneType zone)
    {
        // If the rider can dismount, its mount button handler is called first.
        if (DeeeerManager.Instance.DRiderScript.CanDismount)
        {
            DeeeerManager.Instance.DRiderScript.GetButtonDown_Mount();
        }

        if (StateEquals(DSTATE.Ragdoll))
        {
            HeadControllerScript.DisactivateRagDoll();
        }
        else
        {
            // Passing the current state makes BecomeDeerFrom's state check pass, so any
            // non-ragdoll state is sent to Normal unless the human animation is playing.
            BecomeDeerFrom(CurrentSTATEValue);
        }

        // The puppet's mappingWeight is set to 0 before the move.
        DeeeerManager.Instance.DeeeerPuppet.mappingWeight = 0f;
        ZoneManager.Instance.DeerPositionSet(zone);
        // The head controller is put back at its parent's origin and its velocity cleared, so no
        // momentum carries over after the move.
        HeadControllerScript.transform.localPosition = Vector3.zero;
        HeadControllerScript.rig.velocity = Vector3.zero;

        HeadControllerScript.ModifyPuppetPelvisPosition();
    }
    public void SetPosition_Air()
    {
        if (DeeeerManager.Instance.DRiderScript.CanDismount)
        {
            DeeeerManager.Instance.DRiderScript.GetButtonDown_Mount();
        }

        if (StateEquals(DSTATE.Ragdoll))
        {
            HeadControllerScript.DisactivateRagDoll();
        }
        else
        {
            BecomeDeerFrom(CurrentSTATEValue);
        }

        DeeeerManager.Instance.DeeeerPuppet.mappingWeight = 0f;
        // Places this object 1000 units up, at (0, 1000, 0) in world space, instead of at a zone
        // position.
        transform.position = Vector3.up * 1000f;
        HeadControllerScript.transform.localPosition = Vector3.zero;
        HeadControllerScript.rig.velocity = Vector3.zero;

        HeadControllerScript.ModifyPuppetPelvisPosition();
    }

}
