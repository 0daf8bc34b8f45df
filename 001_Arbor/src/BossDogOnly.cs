/*
 * Controls the lone dog body: three seconds after Start it begins rotating, makes its hit collider
 * active and plays the spin sound. Die reverses each of these, sends its FSM to "Dead" and unlocks
 * an achievement. An animation event then swaps the body for a ragdoll at the same pose.
 */
using MoreMountains.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDogOnly: MonoBehaviour {
	[SerializeField] Animator animator = default;
	[SerializeField] AutoRotate autoRotate =default;
	[SerializeField] Arbor.ArborFSM arborFSM = default;
	[SerializeField] EnemyHitColliderSpecial hitCollider = default;
	[SerializeField] AudioSource rotateSound = default;
	[SerializeField] AudioSource endBGM = default; 
	[SerializeField] GameObject ragdollPrefab = default; 
	// Start is called before the first frame update
	void Start() {
		transform.parent = SpawnParentManager.Instance.Enemies;
		StartCoroutine(Setup());
		// The end music plays only when BGMManager does not report the normal DLC music.
		if (!BGMManager.IsNormalBGM_DLC()) {
			endBGM.Play();
		}
	}

	IEnumerator Setup() {
		yield return new WaitForSeconds(3f);
		autoRotate.enabled = true;
		animator.SetTrigger("Rotate");
		hitCollider.IsActive = true;
		rotateSound.Play();
	}
	public void Die() {
		autoRotate.enabled = false;
		animator.SetTrigger("Dead");
		hitCollider.IsActive = false;
		rotateSound.Stop();
		// The transition is skipped if the FSM has no "Dead" state, but the achievement still
		// unlocks.
		var dogState = arborFSM.FindState("Dead");
		if(dogState != null) {
			arborFSM.Transition(dogState);
		}
		SteamAchievements.Unlock(ACHVType.Town_Musicians_of_Bremen);
	}

	//アニメから呼び出し
	public void ChangeRagdoll() {
		Instantiate(ragdollPrefab, transform.position, transform.rotation);
		gameObject.SetActive(false);
	}
}
/// <summary>
/// Forwards an animation event from another object to the BossDogOnly it points at.
/// </summary>
public class BossDogOnlyChild : MonoBehaviour {
	[SerializeField] BossDogOnly bossDogOnly = default;

	public void _ChangeRagdoll() {
		bossDogOnly.ChangeRagdoll();
	}
}
