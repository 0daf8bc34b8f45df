/*
 * Forwards the animator's state callbacks to three inspector-set UnityEvent lists: one for
 * entering, one for every update and one for leaving the state this behaviour is attached to.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimStateBehavior : StateMachineBehaviour
{
    [SerializeField] public UnityEvent EnterEvents = new UnityEvent();
    [SerializeField] public UnityEvent UpdateEvents = new UnityEvent();
    [SerializeField] public UnityEvent ExitEvents = new UnityEvent();

    public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        EnterEvents.Invoke();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        UpdateEvents.Invoke();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        ExitEvents.Invoke();
        // Runs after the exit events on every exit from the attached state, and tells the head
        // controller that getting up has finished.
        DeeeerManager.Instance.HeadControllerScript.GetUpFinished();
    }
}
