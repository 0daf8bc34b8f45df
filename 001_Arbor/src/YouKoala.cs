/*
 * Public methods that move the referenced Arbor state machine to its state named LaserStart or
 * Idle.
 */
using UnityEngine;
using Arbor;

public class YouKoala : MonoBehaviour
{
    [SerializeField]
    private ArborFSM fsm;

    public void LaserStart()
    {
        State state = fsm.FindState("LaserStart");
        fsm.Transition(state);
    }

    public void LaserFinish()
    {
        State state = fsm.FindState("Idle");
        fsm.Transition(state);
    }
}
