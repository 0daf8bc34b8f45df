/*
 * When Right Shift is pressed, the rigidbody's velocities are zeroed and the object is put back
 * where it stood at Start.
 */
using UnityEngine;

//鹿の復活
public class DRespawn : UpdateFromEx
{
    private Vector3 initialPosition;

    private void Start()
    {
        initialPosition = transform.position;
    }

    public override void UpdateMe()
    {
        if (Input.GetKeyDown(KeyCode.RightShift))
        {
            // Fetches the Rigidbody on each press; the object needs one or this line throws.
            var e_Rigidbody = GetComponent<Rigidbody>();
            e_Rigidbody.velocity = Vector3.zero;
            e_Rigidbody.angularVelocity = Vector3.zero;
            transform.position = initialPosition;
        }
    }
}
