/*
 * On entering its animator state, calls the deer or the human jump handler on the LA equipment,
 * depending on isHuman.
 */
using UnityEngine;

public class DeerJumpBehaviour : StateMachineBehaviour
{
    [SerializeField]
    private bool isHuman;

    DEquip_LA la;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!la)
        {
            // Looked up once and cached for later state entries.
            la = DeeeerManager.Instance.DEquipCheckerScript.DEquipments[DEquipType.LA].Equipment.GetComponent<DEquip_LA>();
        }

        if (!isHuman)
        {
            la.OnJump_Deer();
        }
        else
        {
            la.OnJump_Human();
        }
    }
}
