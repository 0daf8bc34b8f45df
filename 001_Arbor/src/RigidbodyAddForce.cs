/*
 * Gives the object's Rigidbody a random spin of strength FORCE_SMALL at start; the object must
 * have a Rigidbody.
 */
using UnityEngine;

public class RigidbodyAddForce : UpdateFromEx 
{
    void Start()
    {
        Rigidbody rb = GetComponent<Rigidbody>();

        Vector3 moveDir = -transform.forward + transform.up / 2;
        float power = ScriptableObjectManager.Constant.FORCE_SMALL;
        rb.AddTorque(power * UnityEngine.Random.rotation.eulerAngles.normalized, ForceMode.VelocityChange);
    }
    private void Awake()
    {
        UpdateOrder = 4;
    }
}
