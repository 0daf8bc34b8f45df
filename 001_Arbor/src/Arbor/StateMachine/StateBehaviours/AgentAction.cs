/*
 * On state entry fires an Animator trigger on the agent's animator and overrides its root-motion
 * flag; on exit the root-motion flag recorded at entry is put back.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントにアクションを実行させます。
	/// </summary>
	public sealed class AgentAction : AgentBase
	{
		[SerializeField]
		string	triggerName;

		[SerializeField]
		bool	applyRootMotion;

		bool	applyRootMotion_Original;

		Animator	animator;

		public override void OnStateBegin()
		{
			animator = cachedAgentController.animator;
			if (!animator)
			{
				return;
			}

			animator.SetTrigger(triggerName);
			// Saved before overwriting so OnStateEnd can restore it.
			applyRootMotion_Original = animator.applyRootMotion;
			animator.applyRootMotion = applyRootMotion;
		}

		public override void OnStateEnd()
		{
			if (!animator)
			{
				return;
			}
			animator.applyRootMotion = applyRootMotion_Original;
		}
	}
}
