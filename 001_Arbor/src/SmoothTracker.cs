/*
 * Moves toward m_target each frame. Its velocity accumulates the offset times m_speed, is then
 * damped by m_attenuation and scaled by deltaTime, and the result is added to the position.
 */
using UnityEngine;

public class SmoothTracker : UpdateFromEx
{
    public Transform m_target;

    public float m_speed = 5f;

    public float m_attenuation = 0.5f;

    private Vector3 m_velocity;

    public override void UpdateMe()
    {
        m_velocity += (m_target.position - transform.position) * m_speed;
        m_velocity *= m_attenuation;
        m_velocity *= Time.deltaTime;
        transform.position += m_velocity;
    }
}
