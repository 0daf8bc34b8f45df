using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// ボスの当たり判定を切り替えます
	/// </summary>
	public class BossDeerAttackFlag : StateBehaviour
	{
        [SerializeField]
        private BossDeer        bossDeer;

		/// <summary>
		/// Raises the state begin event.
		/// </summary>
		public override void OnStateBegin()
		{
            // Hit checks go off for this state and back on at exit; without a boss, nothing
            // happens.
            if (bossDeer) { bossDeer.HitCheck(false); }
        }

		public override void OnStateEnd()
		{
            if (bossDeer) { bossDeer.HitCheck(true); }
        }

	}
}
