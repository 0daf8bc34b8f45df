/*
 * Makes this object chase the cursor: the cursor's position, shifted by x, is taken as a screen
 * point z units in front of the main camera.
 */
using Arbor;
using Arbor.Playables;
using UnityEngine;

public class TitleHeadMove : MonoBehaviour
{
    [SerializeField] private float x;
    [SerializeField] private float z = 2;

    Vector3 position;

    Vector3 screenToWorldPointPosition;

    Vector3 m_velocity;
    public float m_speed = 5.0f;

    Rigidbody rigidbody;

    [SerializeField] CursorController cursor;


    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        position = cursor.transform.position;
        position.z = z;
        position.x += x;
        screenToWorldPointPosition = Camera.main.ScreenToWorldPoint(position);

        m_velocity += ((screenToWorldPointPosition - transform.position)) * m_speed;
        // The velocity is multiplied by deltaTime and stored back, which damps it every frame.
        transform.position += m_velocity *= Time.deltaTime;
    }




}
