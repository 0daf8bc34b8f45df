/*
 * Moves the Rigidbody's center of mass to a local offset, by default 0.2 below the origin, and
 * pushes it upward by forceUp on every physics step. The offset is drawn as a debug line and a red
 * gizmo sphere.
 */
using UnityEngine;

public class CenterOfMass : UpdateFromEx
{
    [SerializeField] Vector3 center = new Vector3(0, -0.2f, 0);
    Rigidbody rb;
    [SerializeField] float forceUp;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = center;
    }

    // Update is called once per frame
    public override void UpdateMe()
    {
        // The offset is rotated with the object, so the line tracks the center of mass in world
        // space.
        Debug.DrawLine(transform.position, transform.position + transform.rotation * center);
    }
    public override void FixedUpdateMe()
    {
        rb.AddForce(Vector3.up * forceUp);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position + transform.rotation * center, .1f);
    }
}
