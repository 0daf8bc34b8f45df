/*
 * Moves the camera each physics step toward the target's position and rotation.
 */
using UnityEngine;

public class DunkleosteusCameraScript : MonoBehaviour
{
    public GameObject target;
    public float turnSpeed = 0.2f;
    
    void FixedUpdate()
    {
        // With a 0.02 s step, each step covers 10% of the remaining distance.
        transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * 5);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.transform.rotation, Time.deltaTime * turnSpeed);
    }
}
