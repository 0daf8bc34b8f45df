/*
 * Picks the next state at entry: the friend link when the cached controller is an
 * EnemyAgentController whose IsFriend is true, otherwise the enemy link.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントが味方かどうかで遷移先を切り替えます。
	/// </summary>
	public class AgentFriendTransition : AgentBase
	{
        [SerializeField]
        StateLink   _State_Friend = new StateLink();

        [SerializeField]
        StateLink   _State_Enemy = new StateLink();
        
		/// <summary>
		/// Raises the state begin event.
		/// </summary>
		public override void OnStateBegin()
		{
            var agentcon = cachedAgentController as EnemyAgentController;

            // A controller of another type, or none, counts as enemy.
            if (!agentcon || !agentcon.IsFriend) {
                Transition(_State_Enemy);
            } else {
                Transition(_State_Friend);
            }
            
         
        }
	}
}
