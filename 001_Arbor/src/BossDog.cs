/*
 * Drives a boss whose two arm chains (BearSpine_R/L) shoot out toward DeeeerManager.DPosition and
 * then return. Animation events call the underscore methods, and the arbor FSM changes state as
 * the player moves between the far and near distances. Arms are broken in two stages: a police-car
 * hit box reports through HitBoxDestroyed and marks its arm CarBroken, then OnSwitchPressed marks
 * it ArmBroken. BothArmBroken then sends the FSM to "Dead" and stops the distance checks. The arm
 * tween, wayCube and the re-parented arms are shared between the punch, collider and return
 * methods.
 */
using UnityEngine;
using DG.Tweening;
using Arbor;
using Cinemachine;

[RequireComponent(typeof(DogSounds))]
[RequireComponent(typeof(ArborFSM))]
[RequireComponent(typeof(EnemyController))]
[RequireComponent(typeof(Fighter))]
[RequireComponent(typeof(Animator))]
public class BossDog : UpdateFromEx {

	[SerializeField] Transform BearSpine_L = default;
	[SerializeField] Transform BearSpine_R = default;
	[SerializeField] Transform Origin_L = default;
	[SerializeField] Transform Origin_R = default;
	[SerializeField] Transform Shoulder_R = default;
	[SerializeField] Transform Shoulder_L = default;

	[SerializeField] GameObject DogShoulder_R = default;
	[SerializeField] GameObject DogShoulder_L = default;
	[SerializeField] GameObject BearRagdoll_R = default;
	[SerializeField] GameObject BearRagdoll_L = default;
	[SerializeField] GameObject DogHead = default;

	[SerializeField] float backDuration = default;
	[SerializeField] Ease punchEase = default;
	[SerializeField] Vector3 lookAtBuffer = default;
	[SerializeField] float punchDuration = 0.5f;
	[SerializeField] GameObject wayCube = default;

	[SerializeField] public Vector3 RotateCarAngles = default;
	[SerializeField] public float RotatedDuration = default;
	[SerializeField] public EffectType DestroyedEfectType = default;
	[SerializeField] GameObject dogOnly = default;


	//参照取得
	Fighter _Fighter;
	Fighter Fighter {
		get {
			if (!_Fighter) {
				_Fighter = GetComponent<Fighter>();
			}
			return _Fighter;
		}
	}
	Animator _Animator;
	Animator Animator {
		get {
			if (!_Animator) {
				_Animator = GetComponent<Animator>();
			}
			return _Animator;
		}
	}
	EnemyController _EnemyController;
	public EnemyController EnemyController {
		get {
			if (!_EnemyController) {
				_EnemyController = GetComponent<EnemyController>();
			}
			return _EnemyController;
		}
	}
	ArborFSM _ArborFSM;
	public ArborFSM ArborFSM {
		get {
			if (!_ArborFSM) {
				_ArborFSM = GetComponent<ArborFSM>();
			}
			return _ArborFSM;
		}
	}
	DogSounds _DogSounds;
	public DogSounds DogSounds {
		get {
			if (!_DogSounds) {
				_DogSounds = GetComponent<DogSounds>();
			}
			return _DogSounds;
		}
	}
	//非表示対策
	public override void OnDisable() {
		// The arms may have been re-parented away from the boss by SpineLong_Start, so they are
		// shown and hidden here by hand; only BearSpine_L is null-checked before both are touched.
		base.OnDisable();
		if (BearSpine_L) {
			BearSpine_L.gameObject.SetActive(false);
			BearSpine_R.gameObject.SetActive(false);
		}
	}
	public override void OnEnable() {
		base.OnEnable();
		if (BearSpine_L) {
			BearSpine_L.gameObject.SetActive(true);
			BearSpine_R.gameObject.SetActive(true);
		}
	}

	[SerializeField] ParticleSystem bothArmEffect = default;
	[SerializeField] ParticleSystem footEffect = default;
	[SerializeField] CinemachineImpulseSource impulseSource_Big = default;
	[SerializeField] CinemachineImpulseSource impulseSource_Small = default;
	[SerializeField] Switch switch_R = default;
	[SerializeField] Switch switch_L = default;
	[SerializeField] GameObject arrowParticle = default;

	Transform parent = default;
	void Start() {
		// Cached so punching arms and wayCube can be moved under the boss's parent, where they no
		// longer follow the boss's own motion.
		parent = transform.parent;
		wayCube.SetActive(false);
		wayCube.transform.parent = parent;
		BossHPManager.DisplayHealthBar(100, EnemyController.enemyType);
		// Counts this boss as a live enemy; both switches stay disabled until HitBoxDestroyed
		// reports a broken car on their side.
		EnemyManager.Instance.EnemyCount++;
		switch_L.IsEnabled = false;
		switch_R.IsEnabled = false;
		arrowParticle.SetActive(false);
	}

	[SerializeField] float distance_Far = default;
	[SerializeField] float distance_Near = default;
	/// <summary>
	/// True while in the "Idle Far" state; it gives the distance check two thresholds, so no state
	/// change happens between distance_Near and distance_Far.
	/// </summary>
	bool isIdleFar;

	public ArmSTATE ArmSTATE_R = default;
	public ArmSTATE ArmSTATE_L = default;

	public enum ArmSTATE {
		Normal,
		CarBroken,
		ArmBroken,
	}
	public override void UpdateMe() {
		if (EraManager.CurrentEra != EraType.Space) {
			DistanceCheck();
		}
	}
	void DistanceCheck() {
		if (BothArmBroken) {
			return;
		}
		// Example with distance_Far 60 and distance_Near 40: at 65 the boss goes to "Idle Far" and
		// hides its bar; at 50 nothing changes; below 40 it returns to "Idle" and shows the
		// current HP.
		var dist = Vector3.Distance(transform.position, DeeeerManager.DPosition);
		if (!isIdleFar && dist > distance_Far) {
			isIdleFar = true;
			SetState("Idle Far");
			BossHPManager.HideHealthBar();
			BGMManager.PlayBGM(DisasterLevel.E);
			// Pulls back any arm that was out when the player left.
			ReturnArms();
		}else if (isIdleFar && dist < distance_Near) {
			isIdleFar = false;
			SetState("Idle");
			BossHPManager.DisplayHealthBar((int)EnemyController.HP, EnemyController.enemyType);
			BGMManager.PlayBGM_BossDog();
		}
	}

	void SetState(string stateName) {
		var state = ArborFSM.FindState(stateName);
		if (state != null) {
			// Logs the state name, or the name with a suffix when the FSM has no such state, and
			// then does not transition.
			print(stateName);
			ArborFSM.Transition(state);
		} else {
			print(stateName + "ない");
		}
	}
	public void _SpineLong_Start_R() {
		SpineLong_Start(true);
	}
	public void _SpineLong_Start_L() {
		SpineLong_Start(false);
	}
	public void _SpineLong_Finish_R() {
		SpineLong_Finish(true);
	}
	public void _SpineLong_Finish_L() {
		SpineLong_Finish(false);
	}
	public void _BothArmPunch_Start() {
		Fighter.OnHitEventStart();
		bothArmEffect.Play();
	}
	public void _BothArmPunch_Finish() {
		Fighter.OnHitEventEnd();
	}

	public void _FootAttack() {
		footEffect.Play();
		SoundManager.PlaySound_PitchRandom(16, 10f);
	}
	public void _DogStart() {
	}
	public void _ImpulseSmall() {
		impulseSource_Small.GenerateImpulse();
		SoundManager.PlaySound_PitchRandom_Soft(13);
	}
	public void _ImpulseBig() {
		impulseSource_Big.GenerateImpulse();
		SoundManager.PlaySound_PitchRandom(13);
	}
	public void _ArrowActivate() {
		arrowParticle.SetActive(true);
	}
	void SpineLong_Start(bool isRight) {

		DogSounds._DogVoicePlay(1);
		SoundManager.PlaySound_PitchRandom(14, 10f);

		var spawnPosition = DeeeerManager.DPosition;
		var bearSpine = BearSpine_R;
		if (!isRight) {
			bearSpine = BearSpine_L;
		}
		bearSpine.parent = parent;
		// Schedules the big shake 0.3 s before the arm arrives, so with the default 0.5 s punch it
		// fires after 0.2 s.
		DOVirtual.DelayedCall(punchDuration - 0.3f, () => PunchHit());
		// Kills the previous arm tween so its OnComplete cannot build a collider for an arm that
		// is no longer extending.
		BearSpineTweener.Kill();
		BearSpineTweener = bearSpine.DOMove(spawnPosition, punchDuration).SetEase(punchEase).OnComplete(() => MakeCollider(isRight));

		// The arm faces the target at once rather than over the tween, then lookAtBuffer adds a
		// fixed Euler offset to that aim.
		var q = Quaternion.LookRotation(DeeeerManager.DPosition - bearSpine.position);
		bearSpine.rotation = q;
		bearSpine.Rotate(lookAtBuffer.x, lookAtBuffer.y, lookAtBuffer.z);
	}
	void PunchHit() {
		_ImpulseBig();
	}
	void MakeCollider(bool isRight) {
		// Runs when the arm reaches the target: the hit window ends and wayCube is stretched along
		// the extended arm as a solid bridge.
		Fighter.OnHitEventEnd();
		var bearSpine = BearSpine_R;
		var origin = Origin_R;
		var shoulder = Shoulder_R;
		if (!isRight) {
			bearSpine = BearSpine_L;
			origin = Origin_L;
			shoulder = Shoulder_L;
		}
		var originPos = shoulder.position;
		var targetPos = bearSpine.position;
		wayCube.SetActive(true);
		// The box sits midway between shoulder and tip and faces the tip; its length is the
		// tip-to-origin distance plus 20, so a 30-unit reach gives a scale of (6, 2, 50).
		var center = Vector3.Lerp(originPos, targetPos, 0.5f);
		wayCube.transform.position = center;
		wayCube.transform.LookAt(targetPos);
		var dis = Vector3.Distance(bearSpine.position, origin.position);
		wayCube.transform.localScale = new Vector3(6, 2, dis + 20);
	}
	void SpineLong_Finish(bool isRight) {
		SoundManager.PlaySound_PitchRandom(15, 10f); 
		SpineLong_Finish_Only(isRight);
	}
	void SpineLong_Finish_Only(bool isRight) {
		arrowParticle.SetActive(false);
		var bearSpine = BearSpine_R;
		var origin = Origin_R;
		if (!isRight) {
			bearSpine = BearSpine_L;
			origin = Origin_L;
		}
		wayCube.SetActive(false);
		// Re-parenting to the origin's parent puts both in the same space, so tweening to the
		// origin's local position and rotation lands the arm exactly on it.
		bearSpine.parent = origin.transform.parent;
		bearSpine.DOLocalMove(origin.localPosition, backDuration).SetEase(punchEase);
		bearSpine.DOLocalRotate(origin.localEulerAngles, backDuration).SetEase(punchEase);
	}

	Tweener BearSpineTweener;

	/// <summary>
	/// Sheep hits only trigger "Down"; Dog kills the boss outright. A broken car enables its side's
	/// switch, which makes OnSwitchPressed able to break that arm.
	/// </summary>
	public void HitBoxDestroyed(BossDogHitType hitType) {
		Fighter.OnHitEventEnd();
		if (hitType == BossDogHitType.Sheep) {
			SetState("Down");
		}
		if (hitType == BossDogHitType.PoliceCarR) {
			ArmSTATE_R = ArmSTATE.CarBroken;
			switch_R.IsEnabled = true;
			switch_R.Press(false);
		}
		if (hitType == BossDogHitType.PoliceCarL) {
			ArmSTATE_L = ArmSTATE.CarBroken;
			switch_L.IsEnabled = true;
			switch_L.Press(false);
		}
		if (hitType == BossDogHitType.Dog) {
			EnemyController.Die(false);
		}
	}


	public void ReturnArms() {
		// Kills the outgoing tween first so its OnComplete cannot re-enable wayCube after both
		// arms have started back.
		BearSpineTweener.Kill();
		SpineLong_Finish_Only(true);
		SpineLong_Finish_Only(false);
	}

	public void OnSwitchPressed(bool isRight) {
		Transform ragdollTransform;
		if (isRight) {
			// Only an arm whose car is broken can be broken, so early or repeated presses do
			// nothing.
			if (ArmSTATE_R != ArmSTATE.CarBroken) {
				return;
			}
			ArmSTATE_R = ArmSTATE.ArmBroken;
			DogShoulder_R.SetActive(false);
			ragdollTransform = BearRagdoll_R.transform;
		} else {
			if (ArmSTATE_L != ArmSTATE.CarBroken) {
				return;
			}
			ArmSTATE_L = ArmSTATE.ArmBroken;
			DogShoulder_L.SetActive(false);
			ragdollTransform = BearRagdoll_L.transform;
		}
		DogSounds._DogVoicePlay(5);
		SoundManager.PlaySound_PitchRandom(19, 10f);
		ragdollTransform.gameObject.SetActive(true);
		// The ragdoll is moved under DiedBodies so it stays in the scene independently of the
		// boss.
		ragdollTransform.parent = SpawnParentManager.Instance.DiedBodies;
		if (BothArmBroken) {
			SetState("Dead");
			BGMManager.PlayBGM(DisasterLevel.E);
			DogHead.SetActive(false);
			dogOnly.SetActive(true);
		} else {
			Animator.SetTrigger("D_Hit");
		}
		// Each broken arm costs the enemy 20 HP, applied after the state change.
		EnemyController.GetDamage(20);
	}

	public bool BothArmBroken => ArmSTATE_R == ArmSTATE.ArmBroken && ArmSTATE_L == ArmSTATE.ArmBroken;
}
/// <summary>
/// Calls ReturnArms whenever the animator leaves the state this behaviour is attached to, so arms
/// never stay out across animations; objects without BossDog are ignored.
/// </summary>
public class BossDogArmTransition : StateMachineBehaviour {
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		var bossDog = animator.GetComponent<BossDog>();
		if (bossDog) {
			bossDog.ReturnArms();
		}
	}
}
