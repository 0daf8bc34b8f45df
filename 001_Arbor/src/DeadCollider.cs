/*
 * When the deer's hitbox enters this trigger, the deer is killed in the Space era and otherwise
 * moved up into the air by SetPosition_Air.
 */
using UnityEngine;

/// <summary>
/// 　 　∧＿∧
/// 　　（｡･ω･｡)つ━✫・*。
/// 　＼　⊃　　 　　　/＼
/// 　　 　しーＪ　　　＼／
///  DeadColliderクラス
/// </summary>
public class DeadCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!other.GetComponent<DHitbox>()) return;

        print("DeadColliderに触れた。");

        if(EraManager.CurrentEra == EraType.Space)
        {
            DeeeerManager.Instance.DStatusScript.KillDeer();
        }
        else
        {
            DeeeerManager.Instance.SetPosition_Air();
        }

    }
}
