/*
 * Lets the stick steer a rigidbody relative to the main camera. Each update it adds force along
 * the input and torque against it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class DAddForce : UpdateFromEx
{
    [SerializeField]
    private float force = 1000f;
    [SerializeField]
    private bool isDeersRagdoll = true;
    [SerializeField]
    private bool enabledForce = true;
    [SerializeField]
    private bool enabledTorque = true;

    private Rigidbody rig;
    [SerializeField]
    private ForceMode forceMode;

    private void Awake()
    {
        rig = GetComponent<Rigidbody>();
        order = 2;
    }

    public override void UpdateMe()
    {
        // When isDeersRagdoll is set, this does nothing unless the deer is in the Ragdoll state.
        if (isDeersRagdoll && (DeeeerManager.CurrentSTATEValue != DSTATE.Ragdoll)) { return; }

        // Example: stick (0, 1) gives the camera's forward direction. With force 1000 and a 0.016
        // s frame, the force added along it is 16.
        Vector3 forceDirection = Camera.main.transform.forward * InputUtility.LeftStick.y + Camera.main.transform.right * InputUtility.LeftStick.x;
        if (enabledForce)
        {
            rig.AddForce(forceDirection * force * Time.deltaTime, forceMode);
        }

        if (enabledTorque)
        {
            rig.AddTorque(-forceDirection * force * Time.deltaTime, forceMode);
        }
    }
}
