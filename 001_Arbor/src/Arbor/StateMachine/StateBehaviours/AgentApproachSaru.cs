/*
 * On entry, resolves the DeeeerManager hitbox transform as target, enables movement only in the
 * Future era and starts the KOALA music; updates then close in on the target, and exit switches to
 * the KOALA_DIED music.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントを対象に接近させます(MMD用)
	/// </summary>
	public class AgentApproachSaru : StateBehaviour
	{
		[SerializeField]
		private float   speed;

        private Transform target;
        private bool    isEnabled;

        [SerializeField] private float minDistance;

        public override void OnStateBegin() {
            if (DeeeerManager.Instance) {
                this.target = DeeeerManager.Instance.DHitboxScript.transform;
            }

            // Re-evaluated on every entry, so an era change between visits takes effect.
            this.isEnabled = EraManager.CurrentEra == EraType.Future && this.target;
            
            BGMManager.PlayBGM_KOALA();
        }

        public override void OnStateEnd() {
            BGMManager.PlayBGM_KOALA_DIED();
        }

        public override void OnStateUpdate() {
            // Movement stops once within minDistance; with minDistance 2 the agent halts about 2
            // units away, give or take one frame's step.
            if (isEnabled && Vector3.Distance(transform.position, target.position) > minDistance) {
                var toTarget = this.target.position - transform.position;
                var direction = toTarget.normalized;
                transform.position += direction * speed * Time.deltaTime;
            }
        }
	}
}
