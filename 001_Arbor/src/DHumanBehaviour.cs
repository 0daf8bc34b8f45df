/*
 * Entering any animator state that carries this behaviour clears the human's IsPlayingAnim flag.
 */
using UnityEngine;
public class DHumanBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) => DeeeerManager.Instance.DHumanScript.IsPlayingAnim = false;
}
