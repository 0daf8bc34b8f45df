/*
 * Each UpdateMe, moves the object's height toward DeeeerManager.DPosition with a damped spring,
 * leaving x and z unchanged.
 */
using UnityEngine;

/// <summary>
/// イルカヨー
/// </summary>
public class DolphinPosition : UpdateFromEx {
  /// <summary>move speed</summary>
  public float m_speed = 5f;
  public float m_attenuation = 0.5f;
  private float m_velocity;

  public override void UpdateMe() {
    //イルカ移動処理
    m_velocity += (DeeeerManager.DPosition.y - transform.position.y) * m_speed;
    // Gap 2, speed 5: velocity gains 10, then halves to 5.
    m_velocity *= m_attenuation;
    transform.SetPositionY(transform.position.y + m_velocity * Time.deltaTime);
  }
}
