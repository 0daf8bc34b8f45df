/*
 * On entering the attack state, this plays a random-pitched sound and invokes one of the attack
 * script's effect events. Index 1 becomes event 2 for the Tiger and You skins and stays 1
 * otherwise. Other indices are used as they stand, with an extra sound for the Bear skin.
 */
using UnityEngine;
public class FootAttackState : StateMachineBehaviour
{
    [SerializeField] int   effectIndex;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)   
    {
        SoundManager.PlaySound_PitchRandom(4, 20f);
        // フィクサース
        if (effectIndex == 1)
        {
            // ミドルコンボ時はザコ敵の大人しいゴアエフェクトに変更
            if (DeeeerManager.CurrentSkin == SkinType.Tiger || 
                DeeeerManager.CurrentSkin == SkinType.You)
            {
                DeeeerManager.Instance.DAttackScript.EffectEventList[2].Invoke();
            }
            else DeeeerManager.Instance.DAttackScript.EffectEventList[1].Invoke();
        }
        // それ以外のエフェクト
        else
        {
            DeeeerManager.Instance.DAttackScript.EffectEventList[effectIndex].Invoke();
            // 熊限定で咆哮
            if (DeeeerManager.CurrentSkin == SkinType.Bear) { SoundManager.PlaySound(40); }
        }
    }
}
