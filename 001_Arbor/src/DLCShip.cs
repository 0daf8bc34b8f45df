/*
 * Controls the DLC ship. Setup slides it in along its forward axis. Each UpdateMe polls a Switch
 * and, on a change of state, sets both sushi animators to the fast or normal speed. RideOn parents
 * the ship under a rider with collisions off and the entry tween killed. RideOff detaches it,
 * keeps only yaw, turns collision back on and zeroes the vehicle changer transform.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class DLCShip : UpdateFromEx {
  /// <summary>
  /// コンベアアニメーション付き回転寿司ロボ
  /// </summary>
  [SerializeField] Animator sushiRail;

  /// <summary>
  /// すしロボ本体
  /// </summary>
  [SerializeField] Animator sushi;

  /// <summary>通常スピード</summary>
  [SerializeField] float normalSpeed = 1f;
  /// <summary>ハイスピード</summary>
  [SerializeField] float fastSpeed = 5f;

  /// <summary>船がどっちを向いているか</summary>
  [SerializeField] Switch shipSwitch;
  /// <summary>船どっち向きフラグ</summary>
  bool lastPressed = false;

  /// <summary>移動量</summary>
  [SerializeField] float move;
  /// <summary>移動時間</summary>
  [SerializeField] float duration;

  [SerializeField] List<Collider> colliders;
  [SerializeField] Transform vehicleChangerTransform;
  [SerializeField] NavMeshObstacle navMeshObstacle;

  Tweener startMove;

  public void Setup() {
    // Steps back by move and then tweens forward over duration, so the ship ends where it was
    // placed: with move 10 it starts 10 units behind.
    transform.localPosition -= transform.forward * move;
    startMove = transform.DOLocalMove(transform.localPosition + transform.forward * move, duration);
  }

  /// <summary>
  /// 回転率変更
  /// </summary>
  public override void UpdateMe() {
    // lastPressed mirrors the switch. With a bool, a mismatch means flipping it yields the new
    // state.
    if (lastPressed == shipSwitch.IsPressed) {
      return;
    }

    lastPressed = !lastPressed;

    if (shipSwitch.IsPressed) {
      ButtonPressed();
    } else {
      ButtonPressCancelled();
    }
  }

  /// <summary>
  /// ハイスピード
  /// </summary>
  public void ButtonPressed() {
    sushi.speed = fastSpeed;
    sushiRail.speed = fastSpeed;
  }

  /// <summary>
  /// 通常スピード
  /// </summary>
  public void ButtonPressCancelled() {
    sushi.speed = normalSpeed;
    sushiRail.speed = normalSpeed;
  }

  /// <summary>
  /// 乗る
  /// </summary>
  /// <param name="t">乗る人</param>
  public void RideOn(Transform t) {
    foreach (var item in colliders) {
      // Colliders and the obstacle are disabled so the carried ship does not push against or block
      // its rider.
      item.enabled = false;
    }
    navMeshObstacle.enabled = false;

    // Killed so the tween cannot keep writing localPosition after the ship is reparented and
    // zeroed.
    startMove.Kill();

    transform.parent = t;
    transform.localPosition = Vector3.zero;
    transform.localEulerAngles = Vector3.zero;
  }

  /// <summary>
  /// 降りる
  /// </summary>
  public void RideOff() {
    transform.parent = null;
    // Pitch and roll are dropped so the ship rests upright at the heading it was carried with.
    transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);
    foreach (var item in colliders) {
      item.enabled = true;
    }
    navMeshObstacle.enabled = true;

    vehicleChangerTransform.localPosition = Vector3.zero;
    vehicleChangerTransform.localEulerAngles = Vector3.zero;
  }
}
