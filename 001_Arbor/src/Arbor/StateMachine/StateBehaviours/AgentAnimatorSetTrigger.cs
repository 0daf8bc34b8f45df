/*
 * When the state begins, looks up the Animator on this GameObject and fires the trigger named in
 * the serialized field; nothing happens on exit.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// Animatorのトリガーをセットします。
	/// </summary>
	[AddComponentMenu("")]
	[BuiltInBehaviour]
	[AddBehaviourMenu("Agent/AgentAnimatorSetTrigger")]
	public sealed class AgentAnimatorSetTrigger : StateBehaviour
	{
        Animator        animator;

        [SerializeField]
        string  paramaterName;

		public override void OnStateBegin()
		{
			animator = GetComponent<Animator>();
            animator.SetTrigger(paramaterName);
		}
	}
}
