/*
 * Moves the transform straight toward the DHitboxScript transform of DeeeerManager.Instance at
 * speed units per second on each state update, but only when that target was found at Start and
 * EraManager.CurrentEra was Future then.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントを対象に接近させます(MMD用)
	/// </summary>
	public class AgentApproachKoala : StateBehaviour
	{
		[SerializeField]
		private float   speed;

        private Transform target;
        private bool    isEnabled;

        private void Start() {
            if (DeeeerManager.Instance) {
                this.target = DeeeerManager.Instance.DHitboxScript.transform;
            }

            if (EraManager.CurrentEra == EraType.Future && this.target) {
                // Decided once at Start; later era changes do not enable or disable the movement.
                this.isEnabled = true;
            }
        }

        /// <summary>
        /// OnStateUpdate.
        /// </summary>
		public override void OnStateUpdate() {
            if (this.isEnabled) {
                var distance = this.target.position - transform.position;
                var normal = distance.normalized;
                transform.position += normal * speed * Time.deltaTime;
            }
		}
	}
}
