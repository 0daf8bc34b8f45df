/*
 * Each time its state begins, transitions along the next link in the list, returning to the first
 * link after the last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	[BuiltInBehaviour]
	[AddComponentMenu("")]
	public class OrderTransition : StateBehaviour
	{
		[SerializeField]
		List<StateLink> States=new List<StateLink>();

		public int currentIndex=0;

		public override void OnStateBegin()
		{
			Transition(States[currentIndex]);
			currentIndex++;
			// With three links, successive transitions use indices 0, 1, 2, then 0 again.
			if (currentIndex>= States.Count)
			{
				currentIndex = 0;
			}
		}
	}
}
