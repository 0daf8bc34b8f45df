/*
 * Jukebox equipment that plays the juke music while equipped and stops it on unequip. Each frame
 * it moves the juke object to the human anchor when the state becomes Human, and back to the
 * normal anchor when the state leaves Human.
 */
using UnityEngine;

public class DEquip_Juke : DEquipment
{
    [SerializeField]
    private Transform juke;

    [SerializeField]
    private Transform jPosi_Normal;

    [SerializeField]
    private Transform jPosi_Human;

    /// <summary>
    /// Records which anchor is in use, so the juke is moved only when the state changes, not every
    /// frame.
    /// </summary>
    private bool isPosiHuman;

    public override void OnEquip()
    {
        base.OnEquip();
        BGMManager.PlayJuke();
    }

    public override void OnUnequip()
    {
        base.OnUnequip();    
        BGMManager.StopJuke();
    }

    public override void UpdateMe()
    {
        if (isPosiHuman)
        {
            if(DeeeerManager.CurrentSTATEValue != DSTATE.Human)
            {
                isPosiHuman = false;
                juke.SetPositionAndRotation(jPosi_Normal.position, jPosi_Normal.rotation);
            }
        }
        else
        {
            if(DeeeerManager.CurrentSTATEValue == DSTATE.Human)
            {
                isPosiHuman = true;
                juke.SetPositionAndRotation(jPosi_Human.position, jPosi_Human.rotation);
            }
        }
    }
}
