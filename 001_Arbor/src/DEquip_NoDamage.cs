/*
 * Sets the manager's IsNoDamage flag for as long as this is equipped.
 */
using UnityEngine;

public class DEquip_NoDamage : DEquipment
{
    public override void OnEquip()
    {
        base.OnEquip();
        DeeeerManager.Instance.IsNoDamage = true;
    }

    public override void OnUnequip()
    {
        base.OnUnequip();
        DeeeerManager.Instance.IsNoDamage = false;
    }
}
