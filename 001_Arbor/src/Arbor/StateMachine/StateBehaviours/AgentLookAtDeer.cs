/*
 * At Start, replaces the inherited look-at target with the DeeeerManager hitbox transform when
 * that manager instance exists; otherwise the serialized target stays.
 */
using Arbor;
using MalbersAnimations.Utilities;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// 注視対象をプレイヤーに設定します
	/// </summary>
	public class AgentLookAtDeer : AgentLookAtTransform
	{
        void Start()
        {
            if(DeeeerManager.Instance) { _Target = (FlexibleTransform)DeeeerManager.Instance.DHitboxScript.transform; }
        }
	}
}
