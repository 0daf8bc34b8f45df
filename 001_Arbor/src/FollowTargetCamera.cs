/*
 * Each physics step, eases this object toward the target's position plus an offset and turns it
 * toward the target's heading flattened onto the horizontal plane.
 */
using UnityEngine;

public class FollowTargetCamera : MonoBehaviour
{

    public float PositionFolowForce = 5.0f;
    public float RotationFolowForce = 5.0f;

    public Transform Target;
    public Vector3 positionOffset;

    private void FixedUpdate()
    {
        Vector3 forward = Vector3.forward;
        Vector3 xzVector = Target.rotation * Vector3.forward;
        xzVector.y = 0.0f;
        // A target facing straight up or down flattens to zero length, so world forward is used
        // instead.
        if (xzVector.magnitude > 0.0f)
        {
            forward = xzVector / xzVector.magnitude;
        }
        // Inside FixedUpdate, Time.deltaTime is the fixed step: with force 5 and a 0.02 s step,
        // 10% of the remaining gap is closed each step.
        transform.position = Vector3.Lerp(transform.position, Target.position + positionOffset, PositionFolowForce * Time.deltaTime);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(forward), RotationFolowForce * Time.deltaTime);
    }
}
