/*
 * Tweens the target's scale with DOTween: to toScale over duration on state entry, and back to
 * originalScale with the same duration and ease on exit.
 */
using Arbor;
using UnityEngine;
using DG.Tweening;

namespace Arbor.StateMachine.StateBehaviours
{
	/// <summary>
	/// 対象のスケールを変更します
	/// </summary>
	public class DoChangeState : StateBehaviour
	{
        [SerializeField]
        private Transform target;

        [SerializeField]
        private Vector3 originalScale;

        [SerializeField]
        private Vector3 toScale;

        [SerializeField]
        private float duration;

        [SerializeField]
        Ease ease;
        
		public override void OnStateBegin()
		{
			target.DOScale(toScale, duration).SetEase(ease);
        }
		
		public override void OnStateEnd()
		{
			// Restores to the serialized originalScale, not to the scale the target had at entry.
			target.DOScale(originalScale, duration).SetEase(ease);
        }
	}
}
