/*
 * Sets the manager's IsMaxPower flag for as long as this is equipped.
 */
using UnityEngine;

public class DEquip_MaxPower : DEquipment
{
    public override void OnEquip()
    {
        base.OnEquip();
        DeeeerManager.Instance.IsMaxPower = true;
    }

    public override void OnUnequip()
    {
        base.OnUnequip();
        DeeeerManager.Instance.IsMaxPower = false;
    }

}
