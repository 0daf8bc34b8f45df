using UnityEngine;
using UnityEngine.AI;

public class AgentDesCheck : UpdateFromEx
{
    [SerializeField]
    NavMeshAgent agent;

    public override void UpdateMe()
    {
        Vector3 V = agent.desiredVelocity;
        Vector3 dir = V.normalized;

        // A zero desired velocity has no direction, so the last heading is kept rather than
        // snapping forward to zero.
        if (dir != Vector3.zero) // Moves the Component in the direction of the Agen Desired position
        {
            transform.forward = dir; 
        }
    }
}
