/*
 * Sets a named Animator bool to the configured value when the state begins and to its opposite
 * when the state ends, so with enable true the flag is on only during the state.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// Animatorのブール値を切り替える
	/// </summary>
	[AddComponentMenu("")]
	[BuiltInBehaviour]
	[AddBehaviourMenu("Agent/AgentAnimatorSetBool")]
	public sealed class AgentAnimatorSetBool : StateBehaviour
	{
        Animator        animator;

        [SerializeField]
        string  paramaterName;

        [SerializeField]
        bool    enable;

		public override void OnStateBegin()
		{
			animator = GetComponent<Animator>();
            animator.SetBool(paramaterName, enable);
		}

		public override void OnStateEnd()
		{
			animator.SetBool(paramaterName, !enable);
		}
	}
}
