/*
 * Each physics step, clamps every listed Rigidbody's velocity to MaxMagnitude while keeping its
 * direction; for example, speed 150 with the default 100 becomes 100.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpeedLimitter : UpdateFromEx
{
    [SerializeField]
    public float MaxMagnitude = 100;

    [SerializeField]
    private List<Rigidbody> RigidbodyList;

    public override void FixedUpdateMe()
    {
        foreach(var rigidBody in RigidbodyList)
        {
            if (rigidBody.velocity.magnitude > MaxMagnitude) { rigidBody.velocity = Vector3.ClampMagnitude(rigidBody.velocity,MaxMagnitude); }
        }
    }
}
