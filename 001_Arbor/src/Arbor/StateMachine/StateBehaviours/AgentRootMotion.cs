/*
 * Sets Animator.applyRootMotion to one configured value on state entry and to another on exit,
 * using this GameObject's Animator if none was assigned; the Animator found is kept for later use.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// Animatorのルートモーションを切り替えます。
	/// </summary>
	public class AgentRootMotion : StateBehaviour
	{
		[SerializeField]
		private Animator animator;

		[SerializeField]
		bool BeginActive;
		
		[SerializeField]
		bool EndActive;

		/// <summary>
		/// Raises the state begin event.
		/// </summary>
		public override void OnStateBegin()
		{
            if (!animator)
            {
                animator = GetComponent<Animator>();
            }

			animator.applyRootMotion = BeginActive;
		}

		public override void OnStateEnd()
		{
            animator.applyRootMotion = EndActive;
        }
	}
}
