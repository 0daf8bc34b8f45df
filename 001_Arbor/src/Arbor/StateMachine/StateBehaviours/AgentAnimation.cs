/*
 * Each frame of the state, writes the squared speed of the NavMeshAgent into the Animator float
 * "MoveSpeed", so a speed of 2 units per second gives 4.
 */
using Arbor;
using UnityEngine;
using UnityEngine.AI;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントのアニメーションを切り替えます。
	/// </summary>
	[AddComponentMenu("")]
	[BuiltInBehaviour]
    [AddBehaviourMenu("Agent/" + nameof(AgentAnimation))]
	public sealed class AgentAnimation : StateBehaviour
	{
        NavMeshAgent	agent;
        Animator		animator;
		public override void OnStateBegin()
		{
			// Both components are fetched at entry, before the first update reads them.
			agent	= GetComponent<NavMeshAgent>();
			animator= GetComponent<Animator>();
		}

		public override void OnStateUpdate()
		{
			animator.SetFloat("MoveSpeed", agent.velocity.sqrMagnitude);
		}


		public override void OnStateEnd()
		{
			
		}
	}
}
