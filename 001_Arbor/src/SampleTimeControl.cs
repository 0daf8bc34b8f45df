using UnityEngine;
using DG.Tweening;

/// <summary>
/// Fills the sequence with one local move, using the position, duration and ease set on the
/// DoTweenTarget.
/// </summary>
public class SampleTimeControl : BaseTimeControl
{
    [SerializeField]
    private DoTweenTarget doTweenTarget;

    protected override void SetupAction()
    {
        // InitSequence is called before m_Sequence is used here.
        InitSequence();

        m_Sequence.Append(
           transform.DOLocalMove(doTweenTarget.ToMovePosision, doTweenTarget.ToMoveDuration)
           .SetEase(doTweenTarget.EasingType));
    }
}
