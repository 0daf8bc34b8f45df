/*
 * Sets a referenced GameObject's active flag on state entry and again on state exit, each from its
 * own configurable value, so an object can be shown only while the state runs, or hidden only
 * then.
 */
using Arbor;
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// 指定したゲームオブジェクトをアクティベート/ディアクティベートします。
	/// </summary>
	[AddComponentMenu("")]
	[BuiltInBehaviour]
	public sealed class ActivateOtherGameObject : StateBehaviour
	{
		[SerializeField]
		GameObject	_Target;

		[SerializeField]
		FlexibleBool	_BeginActive = new FlexibleBool(false);
		
		[SerializeField]
		FlexibleBool	_EndActive = new FlexibleBool(false);

		const int	kCurrentSerializeVersion = 2;

		public GameObject target
		{
			get
			{
				return _Target;
			}
		}

		public override void OnStateBegin()
		{
			// An unassigned target makes both hooks do nothing.
			if (target != null)
			{
				target.SetActive(_BeginActive.value);
			}
		}

		public override void OnStateEnd()
		{
			if (target != null)
			{
				target.SetActive(_EndActive.value);
			}
		}
	}
}
