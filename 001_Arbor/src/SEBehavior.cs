using UnityEngine;

/// <summary>
/// ステートに入った時に効果音を鳴らす。
/// </summary>
public class SEBehavior : StateMachineBehaviour
{
    [SerializeField]
    private int index = default;

    /// <summary>
    /// Runs each time the Animator enters this state. It plays sound number index, with the other
    /// arguments fixed at 1 and Vector3.zero.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SoundManager.PlaySound(index, 1f, Vector3.zero);
    }
}
