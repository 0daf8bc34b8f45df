/*
 * Inspector data for one DOTween move: target position, duration of 0.1 to 10 seconds, and easing.
 */
using UnityEngine;
using DG.Tweening;

public class DoTweenTarget : MonoBehaviour
{

    public Vector3 ToMovePosision;

    [Range(0.1f,10)]
    public float ToMoveDuration = 1f;

    public Ease EasingType = Ease.Linear;
}
