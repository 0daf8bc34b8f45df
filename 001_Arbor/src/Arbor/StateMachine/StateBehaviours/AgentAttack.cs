/*
 * Holds the Animator in root-motion attack mode for the duration of the state: entry sets root
 * motion and the isAttacking bool, exit clears both.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントが攻撃
	/// </summary>
	[AddComponentMenu("")]
	[BuiltInBehaviour]
    [AddBehaviourMenu("Agent/" + nameof(AgentAttack))]
	public sealed class AgentAttack : StateBehaviour
	{
        [SerializeField]
        private Animator animator;
        
		/// <summary>
		/// Raises the state begin event.
		/// </summary>
		public override void OnStateBegin()
		{
            // Uses this GameObject's Animator when none was assigned; the result is kept for
            // OnStateEnd and later entries.
            if (!animator)
            {
                animator = GetComponent<Animator>();
            }
            
			animator.applyRootMotion = true;
			animator.SetBool("isAttacking", true);
		}

		public override void OnStateEnd()
		{
			animator.applyRootMotion = false;
			animator.SetBool("isAttacking", false);
		}
	}
}
