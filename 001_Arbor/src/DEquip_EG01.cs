/*
 * Gun that also shows the spineEG object while equipped and hides it again on unequip.
 */
using UnityEngine;

public class DEquip_EG01 : DEquip_Gun
{
    [SerializeField]
    GameObject spineEG;

    public override void OnEquip()
    {
        base.OnEquip();
        spineEG.SetActive(true);
    }

    public override void OnUnequip()
    {
        base.OnUnequip();
        spineEG.SetActive(false);
    }
}
