/*
 * Chooses the walk branch at entry from the BossDeerManager singleton: the second link once
 * IsPlayed_Stand is true, otherwise the first link.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// ボスデリアの歩行状態の分岐
	/// </summary>
	public sealed class BossDeerWalkTransition : StateBehaviour
	{
	    [SerializeField]
	    private StateLink _FirstState = new StateLink();

	    [SerializeField]
	    private StateLink _SecondState = new StateLink();

		public override void OnStateBegin()
		{
            // Read fresh on every entry.
            if (BossDeerManager.Instance.IsPlayed_Stand) {
                Transition(_SecondState);
            }
            else {
                Transition(_FirstState);
            }
        }
	}
}
