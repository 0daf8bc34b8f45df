/*
 * Animator state behaviour that disables every collider under the animator on state entry and
 * re-enables them on exit; each step can be turned off.
 */
using UnityEngine;

public class NoCollidersBehavior : StateMachineBehaviour
{
	[Header("Deactivate Colliders on Enter")]
	public bool enter = true;

	[Header("Activate Colliders on Exit")]
	public bool exit = true;

	Collider[] cap;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Captured on enter, so exit re-enables only the colliders found at that moment.
		cap = animator.GetComponentsInChildren<Collider>();

		if (enter)
		{ foreach (var c in cap) c.enabled = false; }
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (exit)
		{ foreach (var c in cap) c.enabled = true; }
	}
}
