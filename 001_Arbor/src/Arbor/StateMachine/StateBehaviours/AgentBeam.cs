/*
 * Turns every listed KoalaBeam on when the state begins and off when it ends, toggling each
 * component's enabled flag along with its start or finish call, and plays or stops the assigned
 * AudioSource. Outside the Space era it also switches the background music between the KOALA and
 * KOALA_DIED tracks.
 */
using Arbor;
using System.Collections.Generic;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
    /// <summary>
    /// エージェントのビームを出す
    /// </summary>
    public class AgentBeam : StateBehaviour
    {
        [SerializeField]
        private List<KoalaBeam>      KoalaBeams;
        [SerializeField]
        private AudioSource     audioSource;

        /// <summary>
        /// Raises the state begin event.
        /// </summary>
        public override void OnStateBegin() {
            this.Beam(true);
        }

        public override void OnStateEnd() {
            this.Beam(false);
        }

        private void Beam(bool on) {
            foreach (var beam in KoalaBeams) {
                if (on) {
                    // Each beam is enabled before BeamStart and disabled before BeamFinish, and
                    // all beams are handled before any audio change.
                    beam.enabled = true;
                    beam.BeamStart();
                }
                else {
                    beam.enabled = false;
                    beam.BeamFinish();
                }
            }
            if (on) {
                // In the Space era the current music is left untouched on both entry and exit.
                if (EraManager.CurrentEra != EraType.Space) {
                    BGMManager.PlayBGM_KOALA();
                }
                audioSource.Play();

            }
            else {
                if (EraManager.CurrentEra != EraType.Space) {
                    BGMManager.PlayBGM_KOALA_DIED();
                }
                audioSource.Stop();
            }
        }
    }
}
