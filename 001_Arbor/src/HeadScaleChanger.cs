/*
 * Grows a character step by step, and each step taken plays sound 38. ScalePlus tweens the head's
 * uniform scale up by 2 until it reaches 20. LongPlus_Head and LongPlus_Chest raise animator layer
 * weights 1 and 2 by 0.05 toward 1. Start seeds the current scale from the head's x scale.
 */
using DG.Tweening;
using UnityEngine;

public class HeadScaleChanger : MonoBehaviour {
  [SerializeField] Transform head;
  [SerializeField] Animator animator;

  float currentScale = 1f;
  float maxScale = 20f;

  float currentLong_head = 0f;
  float currentLong_chest = 0f;
  float maxLong = 100f;

  Ease ease = Ease.InCubic;
  float duration = 0.2f;
  float scaleDelta = 2f;
  float longDelta = 5 / 100f;

  // Start is called before the first frame update
  void Start() {
    currentScale = head.localScale.x;
  }

  public void ScalePlus() {
    if (currentScale >= maxScale) return;

    // The cap is checked before adding, so the scale can pass it: from 1 it goes 3, 5 … 19, 21,
    // then stops.
    currentScale += scaleDelta;
    head.DOScale(Vector3.one * currentScale, duration).SetEase(ease);
    SoundManager.PlaySound(38);
  }

  public void LongPlus_Head() {
    if (currentLong_head >= 1f) return;

    SoundManager.PlaySound(38);
    currentLong_head += longDelta;
    animator.SetLayerWeight(1, currentLong_head);
  }

  public void LongPlus_Chest() {
    if (currentLong_chest >= 1f) return;

    SoundManager.PlaySound(38);
    currentLong_chest += longDelta;
    animator.SetLayerWeight(2, currentLong_chest);
  }
}
