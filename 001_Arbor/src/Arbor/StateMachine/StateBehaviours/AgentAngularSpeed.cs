/*
 * On state entry, writes the configured angular speed and base offset into the agent's navigation
 * component when an agent controller is cached; nothing is restored when the state ends.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントの回転の速さを指定した値に設定します。
	/// </summary>
	[AddComponentMenu("")]
	[BuiltInBehaviour]
	[AddBehaviourMenu("Agent/AgentAngularSpeed")]
	public sealed class AgentAngularSpeed : AgentBase
	{
		[SerializeField]
		float speed;

		[SerializeField]
		float baseOffset = -0.2f;

		public override void OnStateBegin()
		{
			var agentController = cachedAgentController;
			if (agentController != null)
			{
				agentController.agent.angularSpeed = speed;
				agentController.agent.baseOffset = baseOffset;
			}
		}
	}
}
