/*
 * Rotates the object from mouse movement in one of three modes chosen by axes. Yaw is added to the
 * current local Y angle each frame, while pitch is kept in rotationY and clamped between minimumY
 * and maximumY. Start freezes the rotation of any attached Rigidbody so physics does not turn the
 * object as well.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15;
    public float sensitivityY = 15;

    public float minimumX = -360;
    public float maximumX = 360;

    public float minimumY = -60;
    public float maximumY = 60;


    /// <summary>
    /// Accumulated pitch is kept here instead of being read back from the transform, so clamping
    /// works on a signed value rather than Unity's 0–360 Euler angles.
    /// </summary>
    float rotationY = 0;

    void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            // For example, sensitivityY 15 and an axis value of 0.5 add 7.5 degrees; once the
            // total reaches 60, further upward input is clamped away.
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            // Pitch is negated so that upward mouse movement tilts the view up; roll is forced to
            // 0.
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            // MouseX mode rotates about local Y with no clamp.
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }

    void Start()
    {
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
}
