/*
 * Drives the deer's antler-launch mechanic and its switch between the animated animal and the
 * puppet ragdoll. Pressing the neck button while RayController reports a stickable hit calls
 * AntlersStuck, which spawns a marker parented to the hit object, puts the PuppetMaster puppet
 * into ragdoll, plays a DOTween swing of the puppet pelvis and then lerps the detached head onto
 * the marker, after which headLongFin sets IsStuck. While IsStuck holds, FixedUpdateMe pins the
 * head to the marker and UpdateMe ramps the SpringJoint stiffness. Releasing the button, or losing
 * the marker, runs AntlersLeave and headMove_Return, which destroy the marker and put the head
 * back under its parent at its cached pose.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using MalbersAnimations.Utilities;
using RootMotion.Dynamics;
using MalbersAnimations;
using MalbersAnimations.Events;

/// <summary>
/// Rigidbody, Animal, Animator and RayController are fetched with GetComponent in Start, and LookAt
/// in the ragdoll methods, so they are expected on this same object.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(LookAt))] //レイヤーの付け替え等
[RequireComponent(typeof(Animal))]    //デフォルト搭載のコンポーネント。動物と判定させたいのでつけておく
[RequireComponent(typeof(Animator))]    //Animatorにアクセスしやすいように。
[RequireComponent(typeof(RayController))]
public class HeadController : UpdateFromEx
{
    [SerializeField] Transform headTransform;
    [SerializeField] Transform neckTransform;
    [SerializeField] Transform pelvisTransform;
    [SerializeField] public GameObject target_long;
    [SerializeField] private float puppetMuscle = 0.001f;
    [SerializeField] private float springPower = 1000f;
    [SerializeField] private float neckSpeed = 0.01f;
    [SerializeField] private float animSpeed_back = 0.2f;
    [SerializeField] private float animSpeed_front = 0.05f;
    [SerializeField] private float neckSpeed_return = 0.3f;
    [SerializeField] private float springWaitTime = 0.01f;
    [SerializeField] SkinnedMeshRenderer meshRenderer;
    [SerializeField] Mesh mesh_normal;
    [SerializeField] Mesh mesh_noNeck;
    [HideInInspector] public Rigidbody rig;
    PuppetMaster pupMas;
    [SerializeField] BehaviourPuppet bPuppet;
    /// <summary>
    /// Remembers whether Animal was enabled before a pause so TimeScaleChange can restore it;
    /// ActivateDeeeerMode and DisactivateDeeeerMode overwrite it.
    /// </summary>
    bool animalEnabled = true;
    [SerializeField] private float meshWaitTime = 0.5f;
    [SerializeField] Transform humanHeadTransform;
    Transform puppetPelvisTransform;
    [SerializeField] GameObject target_short;
    [SerializeField] SpringJoint spring;
    //首から上だけでのアニメーションの調整用
    [SerializeField] Vector3 backAnimBuffer;
    [SerializeField] Vector3 frontAnimBuffer;
    [SerializeField] Transform backAnimHeadTra;
    [SerializeField] Ease headLongEase;
    [SerializeField] Ease headBackEase;
    [SerializeField] Vector3 lookBuffer;
    [SerializeField] Vector3 headStuckRotationBuffer;
    [SerializeField] float headStuckPosiBuffer;
    public bool IsStuck { get; private set; }
    /// <summary>
    /// The head's local pose under headParent, captured in Start and restored by headMove_Return; a
    /// launch unparents the head, so these values only fit again once it is reparented.
    /// </summary>
    Vector3 headPosi_original;
    Quaternion headRota_original;
    Quaternion headRota_stuck;
    private Animator animator;
    public Animal animal;
    MalbersAnimations.MalbersInput malbersInput;    //MalbersInput。入力を受け付けるかどうかの制御用
    MalbersAnimations.StepsManager stepsManager;    //下の沼とかにしずむやつ

    Transform headParent;
    private Tweener headTween;
    private Sequence headSequence;
    [HideInInspector] public RayController RayCTRL;
    [SerializeField] GameObject stuckPosiObj_original;
    /// <summary>
    /// Marker spawned at the stick point and parented to the hit object, so it moves with that
    /// object; if it is destroyed or deactivated, the stuck state ends.
    /// </summary>
    private GameObject currentStuckPosiObj;
    /// <summary>
    /// Set when the head lands and when it leaves; springUpdate uses it as the start of the
    /// stiffness ramp.
    /// </summary>
    private float lastStuckTime;
    private void Awake()
    {
        // Sets the order field inherited from UpdateFromEx.
        order = 2;
    }

    private Vector3 differenceCCtoPelvis;
    void Start()
    {
        differenceCCtoPelvis = transform.position - pelvisTransform.position;
        IsStuck = false;
        //始点位置の指定
        headPosi_original = headTransform.localPosition;
        headRota_original = headTransform.localRotation;
        // headParent is kept because the launch sets the head's parent to null; without it
        // headMove_Return could not reattach the head.
        headParent = headTransform.parent;
        animal = GetComponent<Animal>();
        animalEnabled = animal.enabled;
        rig = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        this.RayCTRL = GetComponent<RayController>();
        malbersInput = GetComponent<MalbersAnimations.MalbersInput>();
        stepsManager = GetComponent<MalbersAnimations.StepsManager>();

        // The puppet and its pelvis come from DeeeerManager rather than this object, so
        // DeeeerManager.Instance must exist before Start.
        pupMas = DeeeerManager.Instance.DeeeerPuppet;
        puppetPelvisTransform = DeeeerManager.Instance.DeeeerPuppetPelvisRigidbody.transform;
    }

    private Rigidbody pevilsRig;
    private Rigidbody PevilsRig
    {
        get
        {
            // Unity's bool conversion treats a destroyed component as false, so the lookup is
            // redone in that case too.
            if (!pevilsRig)
                pevilsRig = puppetPelvisTransform.GetComponent<Rigidbody>();
            return pevilsRig;
        }
    }

    public override void UpdateMe()
    {
        updateNeck();
        // Outside the Normal and Ragdoll states the body is made kinematic each frame, so physics
        // cannot move it.
        rig.isKinematic = !CanHeadLong();
        // Step handling runs only in the Normal state.
        stepsManager.Active = DeeeerManager.StateEquals(DSTATE.Normal);
    }

    public override void FixedUpdateMe()
    {
        // Only while stuck; before the head lands, headMove_byLerp moves it instead.
        if (IsStuck) updateInStuck();
    }

    private void updateNeck()
    {
        springUpdate();
    }

    public void GetButtonDown_Jump()
    { 
        // Jumping is ignored while the antlers are stuck; from Ragdoll the body is first handed
        // back to the animal.
        if (IsStuck) return;
        if (DeeeerManager.StateEquals(DSTATE.Ragdoll)) DisactivateRagDoll();
        animal.SetJump();
    }

    public void GetButtonDown_Neck()
    { 
        if (!IsStuck)
        { //枝に奔る
            // No launch while DeerIsBread is set, and none without a current raycast hit;
            // RayCTRL's values are those from its latest UpdateMe.
            if (DeeeerManager.Instance.DBreadScript.DeerIsBread)
                return;
            if (this.RayCTRL.IsStickable())
                AntlersStuck(RayCTRL.StickPosition(), RayCTRL.StickObj());
        }
    }

    public void GetButtonUp_Neck()
    {
        // Releasing before the head lands cancels the launch: the sequence is killed without its
        // completion callback and the marker field is cleared, so a running headMove_byLerp stops
        // and headLongFin is never reached.
        if (!IsStuck) headMove_Return();        //首を戻す
        else AntlersLeave();
    }

    private void springUpdate()
    {
        if (IsStuck)
        {
            // Stiffness starts at 600, rises by 800 per second after lastStuckTime and is capped
            // at 15000; for example, 2 s after landing gives 600 + 1600 = 2200, and the cap is
            // reached after 18 s. This replaces the springPower set in headLongFin on the next
            // update.
            var entryProgress = 600 + 800 * (Time.time - lastStuckTime);
            spring.spring = Mathf.Clamp(entryProgress, 600, 15000);
        }
        else spring.spring = 0;
    }

    private void updateInStuck()
    {
        var distance = Vector3.Distance(headTransform.position, neckTransform.position) / 2;
        // If the marker was destroyed or its hit object deactivated, the head is released instead
        // of following a missing target.
        if (!currentStuckPosiObj || !currentStuckPosiObj.activeInHierarchy)
        {
            AntlersLeave();
            return;
        }
        // The marker is a child of the hit object, so copying its world pose keeps the head
        // attached even when that object moves.
        headTransform.position = currentStuckPosiObj.transform.position;
        headTransform.rotation = currentStuckPosiObj.transform.rotation;
    }

    public void AntlersStuck(Vector3 stuckPosi, GameObject target)
    {
        AntlersStuck(stuckPosi, target, false);
    }

    public void AntlersStuck(Vector3 stuckPosi, GameObject target, bool normalLong)
    {//引っかからせる
        if (IsStuck) return;            //すでに枝に引っかかってたら反応しない
        if (!CanHeadLong()) return;     //頭を送れない状態であれば非対応

        //正しく枝に奔らせる。首の回転は関係なし。
        headTransform.rotation = Quaternion.LookRotation(RayCTRL.StickNormal());
        //頭の位置と法線に応じた調整
        headTransform.eulerAngles += headStuckRotationBuffer;
        // The point is shifted along the already rotated head's right axis by headStuckPosiBuffer,
        // so the rotation above must be set first.
        stuckPosi -= headTransform.right * headStuckPosiBuffer;
        // The marker takes the adjusted point and rotation; headMove_byLerp and updateInStuck use
        // it as the head's target.
        currentStuckPosiObj = Instantiate(stuckPosiObj_original, stuckPosi, headTransform.rotation);
        currentStuckPosiObj.transform.parent = target.transform;
        headMove_Long(stuckPosi, target, normalLong);
    }

    public void AntlersLeave()
    {//引っかかりから出る時に呼ぶやつ
        if (!IsStuck) return;           //引っかかってなかったらはねる
        IsStuck = false;
        lastStuckTime = Time.time;
        // Gravity was turned off by ActivateRagDoll at launch.
        rig.useGravity = true;
        headMove_Return();
    }

    private void headMove_Long(Vector3 stuckPosi, GameObject target, bool normalLong)
    {
        // The neck-to-stick distance scales the lerp time: with neckSpeed 0.01 and 5 units, the
        // head takes 0.05 s.
        var distance = Vector3.Distance(neckTransform.position, stuckPosi);

        // Ragdoll is entered before the tweens: the puppet pelvis is snapped to the animated
        // pelvis and the animal's control is disabled.
        ActivateRagDoll(false);

        // The camera-to-stick-point direction, as Euler angles plus lookBuffer, is the base pose
        // for both pelvis swings.
        var look = Quaternion.LookRotation(stuckPosi - DeeeerManager.Instance.DeeeerCamera.transform.position).eulerAngles + lookBuffer;
        // Killing without completing skips any pending callbacks of an earlier launch.
        headSequence?.Kill(false);
        headSequence = DOTween.Sequence();
        // The first step swings the pelvis to look+backAnimBuffer; when it ends, the head is
        // unparented so later moves are in world space, free of the body.
        headSequence.Append(puppetPelvisTransform.DORotate(look + backAnimBuffer, animSpeed_back).SetEase(headBackEase).OnComplete(() =>
        {
            headTransform.parent = null;
        }));
            // Append returns the sequence, so this OnComplete belongs to the whole sequence and
            // the head lerp starts only after the second swing to look+frontAnimBuffer.
            headSequence.Append(puppetPelvisTransform.DORotate(look + frontAnimBuffer, animSpeed_front)).OnComplete(() =>
            {
                //引っかかった位置へ首を伸ばしていく処理。首新幹線で、その位置までは首も動かないので、ただlerpで枝の位置へと移動させるのがいいと思う
                this.StartCoroutine(headMove_byLerp(currentStuckPosiObj.transform, neckSpeed * distance));
            });
            headSequence.Play();

        //残った処理は、時間によって首が戻ったり吐かせていくスクリプトでここではない。Spring update参照
    }

    private IEnumerator headMove_byLerp(Transform target, float time)
    {
        var start = headTransform.position;
        var remainTime = time;
        // The loop stops when time runs out or when the target or marker is gone or inactive.
        while (remainTime >= 0 && target && target.gameObject.activeInHierarchy)
        {
            if (!currentStuckPosiObj || !currentStuckPosiObj.activeInHierarchy)
                break;
            // Interpolates from the captured start to the marker's current position; with time
            // 0.05 and remainTime 0.03 the fraction is 0.4.
            headTransform.position = Vector3.Lerp(start, target.position, 1f - remainTime / time);
            remainTime -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Landing counts only if the marker survived; a cancelled launch skips the effect and
        // headLongFin.
        if (currentStuckPosiObj && currentStuckPosiObj.activeInHierarchy)
        {
            EffectManager.EffectPlay(EffectType.AntlersStuck, headTransform.position);
            headLongFin();
        }
        yield return null;
    }

    private void headMove_Return()
    {
        if (currentStuckPosiObj)
        {
            // The marker is moved away at once because Destroy only acts after one second, and the
            // field is cleared so updateInStuck and headMove_byLerp stop using it.
            currentStuckPosiObj.transform.Translate(0, -999999, 0);
            Destroy(currentStuckPosiObj, 1f);
            currentStuckPosiObj = null;
        }
        // Reparenting comes before restoring the local pose so the cached local values apply to
        // the original parent.
        headTransform.parent = headParent;
        headTransform.localRotation = headRota_original;
        headSequence?.Kill(false);
        headTransform.localPosition = headPosi_original;
        neckTransform.localEulerAngles = new Vector3(0, 0, 6.237f);
    }

    private void headLongFin()
    {
        DInputManager.Vibrate(1, 1, 0.2f);
        // IsStuck becomes true only here, after the head has reached the marker, which turns on
        // updateInStuck and the spring ramp.
        IsStuck = true;
        lastStuckTime = Time.time;
        spring.spring = springPower;
        if (currentStuckPosiObj)
        {
            // Enables the marker prefab's first child, so the prefab needs at least one.
            currentStuckPosiObj.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void ActivateRagDoll(bool isDead = false)
    {
        // The puppet pelvis is aligned with the animated pelvis before the puppet takes over, so
        // the ragdoll starts where the body is.
        ModifyPuppetPelvisPosition();
        pupMas.mappingWeight = 1f;
        pupMas.state = PuppetMaster.State.Dead;
        animal.SetJump();
        DisactivateDeeeerMode();
        // With isDead true, the game state and the get-up button are left unchanged.
        if (!isDead)
        {
            DeeeerManager.Instance.CurrentSTATE.SetValueIfNotEqual(DSTATE.Ragdoll);
            UIManager.Instance.GetUpButton.SetActive(true);
        }
        // LookAt and GravityController stay off until GetUpFinished re-enables them; Rigidbody
        // gravity is restored by AntlersLeave.
        rig.useGravity = false;
        headTransform.localPosition = headPosi_original;
        GetComponent<MalbersAnimations.Utilities.LookAt>().Active = false;
        GetComponent<GravityController>().enabled = false;
    }

    public void DisactivateRagDoll()
    {
        // The state returns to Normal before the body is moved onto the puppet pelvis, then the
        // puppet is set Alive and the animal resumes through GetUpFinished.
        pupMas.mappingWeight = ScriptableObjectManager.Constant.NormalMappingWeight;
        DeeeerManager.Instance.CurrentSTATE.SetValueIfNotEqual(DSTATE.Normal);
        ModifyCharacterPosition();
        pupMas.state = PuppetMaster.State.Alive;
        UIManager.Instance.GetUpButton.SetActive(false);
        GetUpFinished();
        // Clears any velocity left over from the ragdoll period.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public void GetUpFinished()
    {
        headMove_Return();
        ActivateDeeeerMode();
        GetComponent<LookAt>().Active = true;
        GetComponent<GravityController>().enabled = true;
        LookForward();
    }

    public void ModifyCharacterPosition()
    {
        // Moves this object onto the puppet pelvis and resets its rotation to zero.
        GetComponent<Rigidbody>().transform.position = puppetPelvisTransform.position;
        GetComponent<Rigidbody>().transform.eulerAngles = new Vector3(0, 0, 0);
    }

    public void ModifyPuppetPelvisPosition_WithPuppetCheck()
    {
        // Syncs only while the puppet is Alive, so a ragdoll pelvis is not overwritten.
        if (pupMas.state != PuppetMaster.State.Alive) return;
        ModifyPuppetPelvisPosition();
    }

    public void ModifyPuppetPelvisPosition()
    {
        puppetPelvisTransform.position = pelvisTransform.position;
        puppetPelvisTransform.eulerAngles = pelvisTransform.eulerAngles;
    }

    private void LookForward()
    {
        // Yaw comes from the camera-to-body direction, so the body turns to face away from the
        // camera over 0.4 s while keeping its pitch and roll.
        var from = Quaternion.LookRotation(transform.position - DeeeerManager.Instance.DeeeerCamera.transform.position).eulerAngles;
        var rota = transform.eulerAngles;
        transform.DORotate(new Vector3(rota.x, from.y, rota.z), 0.4f);
    }

    public bool CanHeadLong() //ポーズ等の時カクカクしないようにrigのisKinematicを使用して制御するので、それに使う。
    {
        return DeeeerManager.StateEquals(DSTATE.Normal) || DeeeerManager.StateEquals(DSTATE.Ragdoll);
    }


    public void TimeScaleChange(bool isZero) //ポーズになったら鹿もポーズにする
    {
        print("TimeScaleChange ; " + isZero);
        if (DeeeerManager.StateEquals(DSTATE.Normal) || DeeeerManager.StateEquals(DSTATE.Human))
        {
            DeeeerManager.InPauseCollider(isZero);
            transform.SetEulerAngleZ(0);
            transform.SetEulerAngleX(0);

            // The enabled state is saved only when pausing while Time.timeScale is not yet 0, so a
            // repeated pause does not store the false it set itself; unpausing re-enables Animal
            // only if it was on before.
            if (isZero && Time.timeScale != 0) animalEnabled = animal.enabled;
            animal.enabled = !isZero && animalEnabled;

            // UpdateMe also sets isKinematic each frame from CanHeadLong.
            rig.isKinematic = isZero;
            animator.SetTrigger("Paused");
        }
        if (DeeeerManager.StateEquals(DSTATE.Ragdoll))
        {
            // In Ragdoll, a pause releases the antlers or returns the head through the
            // neck-release path.
            GetButtonUp_Neck();
        }
    }

    public void ActivateDeeeerMode()
    {
        // The double negation uses Unity's bool conversion, which is true only for a live,
        // non-destroyed component.
        if (!!animal)
        {
            animalEnabled = true;
            animal.enabled = true;
        }
        if (!!malbersInput)
        {
            malbersInput.enabled = true;
        }
        if (!!animator)
        {
            animator.enabled = true;
        }
    }

    public void DisactivateDeeeerMode()
    {
        if (!!animal)
        {
            animalEnabled = false;
            animal.enabled = false;
        }
        if (!!malbersInput)
        {
            malbersInput.enabled = false;
        }
        if (!!animator)
        {
            animator.enabled = false;
        }
        if (!!rig)
        {
            // Only FreezePositionY is cleared; other constraints stay, and ActivateDeeeerMode does
            // not set it again.
            rig.constraints = rig.constraints & ~RigidbodyConstraints.FreezePositionY;
        }
    }
}
