/*
 * Tracks one enemy's hit points and reacts to hits. GetDamage can reshape the amount, divides it
 * by the Durability read from enemy data in Start, updates health bars, and then either plays hit
 * feedback or calls Die. Die branches by era and enemy type into a spawned ragdoll, a PuppetMaster
 * ragdoll or plain deactivation, and records achievements and unlock saves. Tumble makes the body
 * a ragdoll, pushes it after a short UniRx timer and, when waitToRevive is positive, schedules
 * GetUp, which puts the NavMesh agent back under the body before the puppet returns to alive.
 * Start must run before any hit, since every hit reads enemy.
 */
using System;
using System.Collections;
using Arbor;
using RootMotion.Dynamics;
using UniRx;
using UnityEngine;
using UnityEngine.AI;

public class EnemyController : UpdateFromEx
{
	/// <summary>
	/// Hit points. Each hit subtracts damage divided by Durability, and zero or below counts as
	/// dead everywhere in this class.
	/// </summary>
	public float HP = 100f;

	/// <summary>
	/// Start overwrites this from enemy data, and Die adds it to the thrill gain.
	/// </summary>
	public float Durability = 1f;

	[SerializeField]
	public bool isInvincible;

	/// <summary>
	/// Backing field for IsPushing, whose setter also drives the animator's Push bool.
	/// </summary>
	private bool _IsPushing;

	[SerializeField]
	private bool isTumbleEnabled = true;

	[SerializeField]
	public EnemyType enemyType;

	[SerializeField]
	private bool isBoss;

	private Enemy enemy;

	[SerializeField]
	private PuppetMaster puppetMaster;

	/// <summary>
	/// Invoked on every hit that is not blocked by invincibility, even when the enemy is already
	/// dead or the damage is zero. The empty default lets it run with no subscribers.
	/// </summary>
	public Action Attacked = delegate
	{
	};

	[SerializeField]
	private GameObject destroyObject;

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private Transform HPBarAndRagdollPosition;

	/// <summary>
	/// Delay in seconds before BlowOff pushes a fresh ragdoll, and before BeNotRagdoll sets the
	/// puppet back to kinematic.
	/// </summary>
	private float waitToBlowOff = 0.01f;

	[SerializeField]
	public ArborFSM arborFSM;

	private CharacterDistanceChecker characterDistanceChecker;

	private AgentController _AgentController;

	private EnemyAgentController _EnemyAgentController;

	/// <summary>
	/// While true, GetUp does nothing, so a revive scheduled by Tumble is skipped during a grab.
	/// </summary>
	public bool Grabbed;

	/// <summary>
	/// Time.time of the last hit that the interval overload of GetDamage let through.
	/// </summary>
	private float lastDamagedTime;

	[SerializeField]
	private float waitToRevive;

	public bool IsPushing
	{
		get
		{
			return _IsPushing;
		}
		set
		{
			animator.SetBool("Push", value);
			_IsPushing = value;
		}
	}

	[HideInInspector]
	public AgentController AgentController
	{
		get
		{
			if (!_AgentController && arborFSM)
			{
				_AgentController = arborFSM.transform.GetComponent<AgentController>();
			}
			return _AgentController;
		}
	}

	[HideInInspector]
	public EnemyAgentController EnemyAgentController
	{
		get
		{
			if (!_EnemyAgentController && AgentController is EnemyAgentController)
			{
				_EnemyAgentController = AgentController as EnemyAgentController;
			}
			return _EnemyAgentController;
		}
	}

	/// <summary>
	/// Turns the enemy into a ragdoll and turns off distance checking while it is held.
	/// GrabbedFinish reverses this and tumbles the body.
	/// </summary>
	public void GrabbedStart()
	{
		Grabbed = true;
		Voice_Damaged();
		BeRagdoll();
		if (characterDistanceChecker)
		{
			characterDistanceChecker.enabled = false;
		}
	}

	public void GrabbedFinish()
	{
		Grabbed = false;
		Voice_Damaged();
		Tumble();
		if (characterDistanceChecker)
		{
			characterDistanceChecker.enabled = true;
		}
	}

	private void Awake()
	{
		UpdateOrder = 4;
	}

	/// <summary>
	/// Falls back to this object for both destroyObject and the bar and ragdoll anchor. Enemy data
	/// is indexed by the EnemyType value, so EnemyList order must match the enum. The puppet stays
	/// kinematic and disabled until BeRagdoll.
	/// </summary>
	public virtual void Start()
	{
		if (!destroyObject)
		{
			destroyObject = gameObject;
		}
		enemy = ScriptableObjectManager.EnemyData.EnemyList[(int)enemyType];
		Durability = enemy.Durability;
		if (puppetMaster)
		{
			puppetMaster.mode = PuppetMaster.Mode.Kinematic;
			puppetMaster.enabled = false;
		}
		if (!HPBarAndRagdollPosition)
		{
			HPBarAndRagdollPosition = transform;
		}
		characterDistanceChecker = GetComponent<CharacterDistanceChecker>();
	}

	/// <summary>
	/// Any push always ends first. The mode switch and the AgentTransition state are skipped once
	/// HP is zero or below.
	/// </summary>
	public void ModeChange(AgentMode agentMode)
	{
		FinishPushing();
		if (!(HP <= 0f) && EnemyAgentController)
		{
			EnemyAgentController.AgentMode = agentMode;
			if (arborFSM)
			{
				State state = arborFSM.FindState("AgentTransition");
				if (state != null)
				{
					arborFSM.Transition(state);
				}
			}
		}
	}

	/// <summary>
	/// For example, 30 damage at Durability 1.5 on 100 HP leaves 80. An invincible enemy only
	/// redraws its bar with zero damage, and Attacked and the FSM are not touched.
	/// </summary>
	public virtual void GetDamage(float damage)
	{
		damage = CheckDamage(damage);
		if (isInvincible)
		{
			HealthBarManager.DisplayHealthBar(HPBarAndRagdollPosition.gameObject, (int)HP, 0f, true);
			return;
		}
		Attacked();
		if (arborFSM)
		{
			State state = arborFSM.FindState("Attacked");
			if (state != null)
			{
				arborFSM.Transition(state);
			}
		}
		// An enemy that is already dead still fires Attacked and the Attacked state, but nothing
		// past this point.
		if (HP <= 0f)
		{
			return;
		}
		if (damage == 0f)
		{
			HealthBarManager.DisplayHealthBar(HPBarAndRagdollPosition.gameObject, (int)HP, damage, false);
			return;
		}
		// Zero or negative durability kills on any nonzero hit, before the division is reached.
		if (Durability <= 0f)
		{
			Die();
			return;
		}
		HP -= damage / Durability;
		if (HP <= 0f)
		{
			Die();
		}
		else
		{
			DInputManager.Vibrate(0f, 0.5f, 0.1f);
			if (animator)
			{
				animator.SetTrigger("Hit");
			}
			Voice_Damaged();
			// The extra voice line plays only for hits above 10.
			if (SpaceManager.Instance && damage > 10f)
			{
				SpaceManager.Instance.YouDamagedVoicePlay();
			}
			// Bosses and the future deer show their own bars, so the floating bar is skipped.
			if (!isBoss && !CheckFutureDeer)
			{
				HealthBarManager.DisplayHealthBar(HPBarAndRagdollPosition.gameObject, (int)HP, damage, true);
			}
		}
		if (isBoss)
		{
			BossHPManager.DisplayHealthBar((int)HP, enemyType);
		}
		FinishPushing();
		if (CheckFutureDeer)
		{
			BossDeerCheck();
		}
	}

	/// <summary>
	/// Only for Deer_Future outside the Space era: exactly 200 becomes 70 and exactly 40 becomes
	/// 150. Every other amount passes through unchanged.
	/// </summary>
	private float CheckDamage(float damage)
	{
		if (CheckFutureDeer)
		{
			if (damage == 200f)
			{
				damage = 70f;
			}
			else if (damage == 40f)
			{
				damage = 150f;
			}
		}
		return damage;
	}

	/// <summary>
	/// Cooldown overload. With an interval of 0.5, a last hit at 2.0 and a new hit at 2.3, it
	/// returns false with no damage or tumble. A hit at 2.6 applies and sets lastDamagedTime to
	/// 2.6. An interval of zero or less always applies and leaves lastDamagedTime as it was.
	/// </summary>
	public bool GetDamage(float damage, float damageInterval, bool activateRagdoll)
	{
		if (damageInterval <= 0f)
		{
			GetDamage(damage);
		}
		else if (Time.time - lastDamagedTime >= damageInterval)
		{
			lastDamagedTime = Time.time;
			GetDamage(damage);
		}
		else
		{
			return false;
		}
		if (activateRagdoll)
		{
			Tumble();
		}
		if (enemy.IsPolice)
		{
			DeeeerManager.Instance.DEnemyChecker.EnemyIn();
		}
		return true;
	}

	/// <summary>
	/// The int Random.Range excludes its upper bound, so the index runs from 0 to Count-1.
	/// </summary>
	private void Voice_Damaged()
	{
		if (enemy.Voices_Damaged.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, enemy.Voices_Damaged.Count);
			SoundManager.PlaySound_PitchRandom(enemy.Voices_Damaged[index], 5f);
		}
	}

	/// <summary>
	/// Deer_Future returns right after HP is zeroed and hands its death to the FSM Die state. In
	/// the Space era only voices and the spawned ragdoll run. Police, thrill, achievements and
	/// unlocks are skipped in both cases.
	/// </summary>
	public void Die(bool thrillUp = true)
	{
		DInputManager.Vibrate(1f, 1f, 0.1f);
		HP = 0f;
		if (enemyType == EnemyType.Deer_Future)
		{
			BossDeerDie();
			return;
		}
		// Updates the bar on the anchor and on this object, which differ when
		// HPBarAndRagdollPosition was assigned.
		HealthBarManager.DisplayHealthBar(HPBarAndRagdollPosition.gameObject, (int)HP, -1f, false);
		HealthBarManager.DisplayHealthBar(gameObject, 0, -1f, false);
		if (EraManager.CurrentEra == EraType.Space)
		{
			if (enemyType == EnemyType.You_Sheep)
			{
				SpaceManager.Instance.YouDamagedVoicePlay();
			}
			else
			{
				SpaceManager.Instance.YouDieVoicePlay();
			}
			SpawnRagdoll();
			return;
		}
		EnemyManager.Instance.DiePoliceCheck(enemyType);
		if (enemyType == EnemyType.DLC_Dolphin)
		{
			EnemyManager.Instance.DieDLCCheck();
		}
		if (!IsDLCAnimal() && thrillUp && !isBoss)
		{
			// For example, Durability 1 adds 1.3 thrill. There is none for DLC animals, bosses, or
			// when thrillUp is false.
			ThrillManager.Instance.AddThrill(Durability + 0.3f);
		}
		if (isBoss)
		{
			BossHPManager.HideHealthBar();
			BGMManager.PlayBGM_KOALA_DIED();
		}
		if (enemy.Voices_Dead.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, enemy.Voices_Dead.Count);
			SoundManager.PlaySound_PitchRandom(enemy.Voices_Dead[index]);
		}
		DieAchievementsCheck();
		// When DragonCheck returns true, the object is already hidden, so no ragdoll, car stop or
		// unlock save happens.
		if (!DragonCheck())
		{
			if (puppetMaster)
			{
				BeRagdoll();
			}
			else
			{
				SpawnRagdoll();
			}
			CarCheck();
			if (enemyType == EnemyType.Koala_Big)
			{
				SaveDataManager.Instance.Save(SaveKeyUtility.DLCUnlock_Koala, value: true);
				DLCParent.UnlockCheck();
			}
			else if (enemyType == EnemyType.Koala_Big_Future)
			{
				SaveDataManager.Instance.Save(SaveKeyUtility.DLCUnlock_Koala_Holo, value: true);
				DLCParent.UnlockCheck();
			}
		}
	}

	private void DieAchievementsCheck()
	{
		if (enemyType == EnemyType.Koala_Big || enemyType == EnemyType.Koala_Big_Future || enemyType == EnemyType.Koala_Big_Future_Mini)
		{
			SteamAchievements.Unlock(ACHVType.Like_a_Truck);
		}
		if (enemyType == EnemyType.BigSaru)
		{
			SteamAchievements.Unlock(ACHVType.Big_Time_Monkey);
		}
		if (enemyType == EnemyType.Sheep)
		{
			SteamAchievements.CountSheep();
		}
	}

	/// <summary>
	/// While riding the dragon, a big cow is replaced by an effect scaled to the cow, counted, and
	/// deactivated.
	/// </summary>
	private bool DragonCheck()
	{
		if (DeeeerManager.Instance.DRiderScript.Rider3rdPersonScript.IsRidingDragon && (enemyType == EnemyType.Cow_Big || enemyType == EnemyType.Cow_Big_Future))
		{
			Effect effect = ScriptableObjectManager.EffectData.EffectList[22];
			if (effect != null && effect.ParticleObject != null)
			{
				GameObject effectObject = Instantiate(effect.ParticleObject, HPBarAndRagdollPosition.position, Quaternion.identity);
				effectObject.transform.localScale = transform.localScale;
			}
			SteamAchievements.CountBeef();
			destroyObject.SetActive(false);
			return true;
		}
		return false;
	}

	private void CarCheck()
	{
		CarPath carPath = GetComponent<CarPath>();
		if (carPath)
		{
			carPath.Stop();
		}
	}

	/// <summary>
	/// Acts only when enemy data has a DeadRagdoll. It spawns it at the anchor's pose, reports it
	/// to EnemyManager, and then removes this enemy.
	/// </summary>
	private void SpawnRagdoll()
	{
		if (enemy.DeadRagdoll)
		{
			GameObject ragdoll = Instantiate(enemy.DeadRagdoll, HPBarAndRagdollPosition.position, HPBarAndRagdollPosition.rotation);
			EnemyManager.Instance.EnemyDied(ragdoll.transform);
			DestroyThis();
		}
	}

	/// <summary>
	/// Deactivating first hides the object at once, because Destroy only takes effect at the end of
	/// the frame.
	/// </summary>
	private void DestroyThis()
	{
		destroyObject.SetActive(false);
		Destroy(destroyObject);
	}

	private void BossDeerDie()
	{
		if (arborFSM)
		{
			State state = arborFSM.FindState("Die");
			if (state != null)
			{
				arborFSM.Transition(state);
			}
		}
	}

	/// <summary>
	/// When the puppet is active, its first child is measured instead of the transform, since the
	/// ragdoll body can drift away from it.
	/// </summary>
	public void Tumble()
	{
		Vector3 position = transform.position;
		if (puppetMaster && puppetMaster.isActive && puppetMaster.transform.childCount > 0)
		{
			position = puppetMaster.transform.GetChild(0).position;
		}
		Vector3 dir = position - DeeeerManager.DPosition;
		Tumble(dir);
	}

	/// <summary>
	/// Does nothing when tumbling is disabled. Both timers capture dir and run later, even if the
	/// enemy has died by then.
	/// </summary>
	public void Tumble(Vector3 dir)
	{
		if (isTumbleEnabled)
		{
			BeRagdoll();
			Observable.Timer(TimeSpan.FromSeconds(waitToBlowOff)).Subscribe(delegate
			{
				BlowOff(dir);
			});
			if (waitToRevive > 0f)
			{
				Observable.Timer(TimeSpan.FromSeconds(waitToRevive)).Subscribe(delegate
				{
					GetUp();
				});
			}
		}
	}

	/// <summary>
	/// The this check guards against a timer firing after the component was destroyed. An inactive
	/// object cannot start a coroutine, so it returns early.
	/// </summary>
	public void GetUp()
	{
		if (this && !Grabbed)
		{
			if (!gameObject.activeSelf)
			{
				return;
			}
			if (HP > 0f)
			{
				StartCoroutine(BeNotRagdoll());
			}
			else
			{
				print("もう死んでいる");
			}
		}
	}

	/// <summary>
	/// For example, dir (3,0,4) normalizes to (0.6,0,0.8). Forcing y to 1 gives (0.6,1,0.8), and
	/// normalizing again gives about (0.42,0.71,0.57), so every push has an upward part. Torque is
	/// equal on all axes.
	/// </summary>
	public void BlowOff(Vector3 dir)
	{
		Rigidbody rigidbody;
		if (puppetMaster && puppetMaster.transform.childCount > 0)
		{
			rigidbody = puppetMaster.transform.GetChild(0).GetComponent<Rigidbody>();
		}
		else
		{
			rigidbody = transform.GetComponent<Rigidbody>();
		}
		if (rigidbody && gameObject)
		{
			dir.Normalize();
			dir.y = 1f;
			float force = ScriptableObjectManager.Constant.FORCE_MEDIUM;
			rigidbody.AddForce(force * dir.normalized, ForceMode.Impulse);
			rigidbody.AddTorque(force * Vector3.one, ForceMode.Impulse);
		}
	}

	/// <summary>
	/// Without a puppetMaster nothing happens, and a push in progress is not ended either.
	/// </summary>
	private void BeRagdoll()
	{
		if (puppetMaster)
		{
			print("BeRagdoll!!");
			puppetMaster.enabled = true;
			puppetMaster.state = PuppetMaster.State.Dead;
			puppetMaster.mode = PuppetMaster.Mode.Active;
			FinishPushing();
		}
	}

	/// <summary>
	/// With an agent, the agent is stopped and stops moving the transform. Each frame it waits
	/// until a NavMesh point lies within 10 units of the ragdoll root, warps there and resumes, and
	/// the puppet goes kinematic after waitToBlowOff. Without an agent, the puppet is only set
	/// alive and stays Active.
	/// </summary>
	private IEnumerator BeNotRagdoll()
	{
		if (puppetMaster)
		{
			if (!AgentController || !AgentController.agent || puppetMaster.transform.childCount == 0)
			{
				print("AgentController ない");
				puppetMaster.mode = PuppetMaster.Mode.Active;
				puppetMaster.state = PuppetMaster.State.Alive;
			}
			else
			{
				print("Nav Stop");
				AgentController.Stop();
				AgentController.agent.updatePosition = false;
				NavMeshHit navHit = default(NavMeshHit);
				Transform t = puppetMaster.transform.GetChild(0);
				yield return new WaitWhile(() => !NavMesh.SamplePosition(t.position, out navHit, 10f, NavMesh.AllAreas));
				print("Nav Resume");
				AgentController.Warp(navHit.position);
				AgentController.Resume();
				AgentController.agent.updatePosition = true;
				puppetMaster.mode = PuppetMaster.Mode.Active;
				puppetMaster.state = PuppetMaster.State.Alive;
				Observable.Timer(TimeSpan.FromSeconds(waitToBlowOff)).Subscribe(delegate
				{
					puppetMaster.mode = PuppetMaster.Mode.Kinematic;
				});
			}
		}
	}

	/// <summary>
	/// Pushing parents the enemy to something, so ending a push detaches it to world space.
	/// </summary>
	private void FinishPushing()
	{
		if (IsPushing)
		{
			transform.parent = null;
			IsPushing = false;
		}
	}

	/// <summary>
	/// At HP 50 or below the Stand timeline plays. At zero or below both Stand and End play, in
	/// that order.
	/// </summary>
	private void BossDeerCheck()
	{
		BossDeerManager.ChangedHP((int)HP, isBoss);
		if (HP <= 50f)
		{
			BossDeerManager.PlayTimeline_Stand();
		}
		if (HP <= 0f)
		{
			BossDeerManager.PlayTimeline_End();
		}
	}

	private bool CheckFutureDeer
	{
		get
		{
			return enemyType == EnemyType.Deer_Future && EraManager.CurrentEra != EraType.Space;
		}
	}

	private bool IsDLCAnimal()
	{
		if (enemyType != EnemyType.DLC_Shark && enemyType != EnemyType.DLC_Penguin)
		{
			return enemyType == EnemyType.DLC_Dolphin;
		}
		return true;
	}
}
