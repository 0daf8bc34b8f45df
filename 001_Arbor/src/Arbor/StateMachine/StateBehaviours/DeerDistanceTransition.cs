/*
 * Replaces the inherited distance target at Start with the DeeeerManager hitbox transform, if that
 * manager instance exists.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	public class DeerDistanceTransition : DistanceTransition
	{
        public void Start()
        {
            if (DeeeerManager.Instance)
            {
                _Target = (FlexibleTransform)DeeeerManager.Instance.DHitboxScript.transform;
            }
        }
	}
}
