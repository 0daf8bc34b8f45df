/*
 * Waits in a state while listening to the enemy controller's Attacked event, subscribing at entry
 * and unsubscribing at exit. If no counted hit arrives within duration seconds it moves to the
 * not-attacked link; once the hit count reaches attackedMoveCount it moves to the attacked link.
 */
using Arbor;
using System.Collections;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
    /// <summary>
    /// エージェントが攻撃された状態
    /// </summary>
    public sealed class AgentGetDamage : StateBehaviour
    {
        private float lastAttackedTime;

        [SerializeField]
        StateLink _AttackedState = new StateLink();

        [SerializeField]
        StateLink _NotAttackedState = new StateLink();

        [SerializeField]
        float duration = 10f;

        [SerializeField]
        EnemyController enemyController;

        [SerializeField]
        int attackedMoveCount = 1;

        /// <summary>
        /// Not reset on entry, so hits accumulate across repeated visits to this state.
        /// </summary>
        int attackedCount;
        public override void OnStateBegin()
        {
            this.enemyController.Attacked += this.Attacked;

            this.lastAttackedTime = Time.time;
        }

        [SerializeField]
        bool isBoss = false;

        public override void OnStateUpdate()
        {
            // With stateID 0 the timeout check is skipped entirely.
            if (_NotAttackedState.stateID == 0)
            {
                return;
            }

            if (Time.time - this.lastAttackedTime >= duration)
            {
                Transition(_NotAttackedState);
            }
        }

        public override void OnStateEnd()
        {
            this.enemyController.Attacked -= this.Attacked;
        }

        private void Attacked()
        {
            attackedCount++;
            // With attackedMoveCount 3, the first two hits only count, and for a boss each
            // schedules HideHPBar two seconds later; the third hit restarts the timer and
            // transitions.
            if (attackedCount < attackedMoveCount) {
                if (isBoss) {
                    StartCoroutine(HideHPBar());
                }
                return;
            }
            
            this.lastAttackedTime = Time.time;

            if (_AttackedState != null)
            {
                Transition(_AttackedState);
            }
        }

        private IEnumerator HideHPBar() {
            yield return new WaitForSeconds(2f);
            BossHPManager.HideHealthBar();
        }

    }
}
