/*
 * Plays or stops a ParticleSystem on state entry and again on exit, each according to its own
 * flag; with BeginActive true and EndActive false the effect runs only during the state.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// パーティクルをアクティベート/ディアクティベートします。
	/// </summary>
	public sealed class ArborParticle : StateBehaviour
	{
		[SerializeField]
		private	ParticleSystem particle;

		[SerializeField]
		bool BeginActive;
		
		[SerializeField]
		bool EndActive;

		public override void OnStateBegin()
		{
			if  (BeginActive){
				particle.Play();
			}else{
				particle.Stop();
			}
		}

		public override void OnStateEnd()
		{
			if  (EndActive){
				particle.Play();
			}else{
				particle.Stop();
			}
			
		}
	}
}
