/*
 * Starts a single KoalaBeam when the state begins and finishes it when the state ends; the
 * component's enabled flag is not touched.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
    /// <summary>
    /// エージェントのビームを出す
    /// </summary>
    public class AgentYouBeam : StateBehaviour
    {
        [SerializeField]
        private KoalaBeam       koalaBeam;


        /// <summary>
        /// Raises the state begin event.
        /// </summary>
        public override void OnStateBegin()
        {
            this.Beam(true);
        }

        public override void OnStateEnd()
        {
            this.Beam(false);
        }

        /// <summary>
        /// True maps to BeamStart and false to BeamFinish.
        /// </summary>
        private void Beam(bool on) {

            if (on)
            {
                koalaBeam.BeamStart();
            }
            else
            {
                koalaBeam.BeamFinish();
            }
        }

    }
}
