/*
 * An animator state behaviour: entering the state it is attached to makes the deer's hitbox
 * invincible.
 */
using UnityEngine;

//アニメーション再生ステート
public class DRollingStateBehavior : StateMachineBehaviour
{
    //ロールに入ったら無敵にする
    public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        DeeeerManager.Instance.DHitboxScript.BeInvincible();
    }
}
