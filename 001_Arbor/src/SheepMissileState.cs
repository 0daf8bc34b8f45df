/*
 * Animator state behaviour that records the animated object's position when the state starts and
 * puts it back when the state ends, undoing any drift during the state.
 */
using UnityEngine;

public class SheepMissileState : StateMachineBehaviour
{
    private Vector3 startPosition = Vector3.zero;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        startPosition = animator.transform.position;
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.transform.position = startPosition;
    }
}
