using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントのモード変更
	/// </summary>
	public class AgentModeChange : AgentBase
	{
        [SerializeField]
        AgentMode    newMode;
        
		/// <summary>
		/// Raises the state begin event.
		/// </summary>
		public override void OnStateBegin()
		{
			// Only an EnemyAgentController has a mode; with any other controller, nothing changes.
			var agentcon = cachedAgentController as EnemyAgentController;
            if (agentcon) {
                agentcon.AgentMode = newMode;
			}
		}
		
	}
}
