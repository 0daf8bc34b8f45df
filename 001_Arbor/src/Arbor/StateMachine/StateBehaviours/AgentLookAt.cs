/*
 * Sets the Active flag of a MalbersAnimations LookAt component to one configured value on state
 * entry and to another on exit.
 */
using Arbor;
using MalbersAnimations.Utilities;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// Lookのアクティベート/ディアクティベートします
	/// </summary>
	public class AgentLookAt : StateBehaviour
	{
		[SerializeField]
		bool _BeginActive;

		[SerializeField]
		bool _EndActive;

		[SerializeField]
		LookAt	lookAt;

		public override void OnStateBegin()
		{
			lookAt.Active = _BeginActive;
		}

		public override void OnStateEnd()
		{
			lookAt.Active = _EndActive;
		}
	}
}
