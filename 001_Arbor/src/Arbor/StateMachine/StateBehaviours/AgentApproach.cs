/*
 * Each state update moves the transform along its current forward axis by speed times frame time,
 * giving frame-rate-independent motion of speed units per second.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// エージェントを接近させます(MMD用)
	/// </summary>
	public sealed class AgentApproach : StateBehaviour
	{
		[SerializeField]
        private float   speed;

        /// <summary>
        /// OnStateUpdate.
        /// </summary>
		public override void OnStateUpdate()
		{
            var   forward =  transform.forward;
            transform.position += forward * speed * Time.deltaTime;
		}
	}
}
