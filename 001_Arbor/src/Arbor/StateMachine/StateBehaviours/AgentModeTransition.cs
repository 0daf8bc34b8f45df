/*
 * Routes control at state entry according to the AgentMode of the cached EnemyAgentController,
 * with one StateLink per mode: Idle, Escape, Attack, Follow, Greet and Dance. The state holding
 * this behaviour acts as a dispatcher that reads the mode once on entry and requests the matching
 * transition.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントのモードを切り替えます。
	/// </summary>
	public class AgentModeTransition : AgentBase
	{
        [SerializeField]
        StateLink   _State_Idle = new StateLink();

        [SerializeField]
        StateLink   _State_Escape = new StateLink();

        [SerializeField]
        StateLink   _State_Attack = new StateLink();
        
        [SerializeField]
        StateLink   _State_Follow = new StateLink();

        [SerializeField]
        StateLink   _State_Greet = new StateLink();
        
        [SerializeField]
        StateLink	_State_Dance = new StateLink();

		/// <summary>
		/// Raises the state begin event.
		/// </summary>
		public override void OnStateBegin()
		{
			var agentcon = cachedAgentController as EnemyAgentController;

			// When the controller is missing or not an EnemyAgentController, no transition is
			// requested and the state stays where it is.
			if (agentcon)
			{
                switch (agentcon.AgentMode)
                {
                    case AgentMode.Idle:
                        Transition(_State_Idle);
                        break;

                    case AgentMode.Escape:
                        Transition(_State_Escape);
                        break;

                    case AgentMode.Attack:
                        Transition(_State_Attack);
                        break;

                    case AgentMode.Follow:
                        Transition(_State_Follow);
                        break;

                    case AgentMode.Greet:
                        Transition(_State_Greet);
                        break;

                    case AgentMode.Dance:
                        Transition(_State_Dance);
                        break;

                    // Any mode value without a case here also leaves the state without a
                    // transition; adding a mode needs a new link field and a new case.
                    default:
                        return;
                }
			}
		}
		
	}
}
