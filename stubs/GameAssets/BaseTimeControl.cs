// Stand-in for the base of the DOTween time-control sample (SampleTimeControl): plain; builds the
// subclass's sequence at start.
using DG.Tweening;
using UnityEngine;

public class BaseTimeControl : MonoBehaviour
{
    protected Sequence m_Sequence;

    void Start() => SetupAction();

    protected void InitSequence() => m_Sequence = DOTween.Sequence();

    protected virtual void SetupAction() { }
}
