/*
 * Singleton that sends animation commands to the deer-human Animator and every AnimationConverter
 * in HumanAnims, keeping human skins in step.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スキンのアニメ有りを統一的に動作させるボス
/// </summary>
public class SkinAnimationManager : SingletonMonoBehaviour<SkinAnimationManager> {
  /// <summary>Deer人のアニメーター</summary>
  [SerializeField] Animator deer_human;

  /// <summary>人型のアニメーションリスト</summary>
  [SerializeField] List<AnimationConverter> HumanAnims;

  /// <summary>
  /// 人型のアニメーターにトリガーします
  /// </summary>
  public static void SetTriger_Human(string n) {
    // Unity's implicit bool makes this a no-op when no live instance exists.
    if (SkinAnimationManager.Instance == true) {
      SkinAnimationManager.Instance._SetTriger_Human(n);
    }
  }

  public void _SetTriger_Human(string n) {
    deer_human.SetTrigger(n);

    foreach (var item in HumanAnims) {
      item.SetTrigger(n);
    }
  }

  /// <summary>
  /// Crossfades reach only HumanAnims, not deer_human.
  /// </summary>
  public void CrossFadeInFixedTime(string n, float duration, int layer) {
    foreach (var item in HumanAnims) {
      item.CrossFadeInFixedTime(n, duration, layer);
    }
  }
} //class end;
