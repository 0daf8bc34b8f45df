/*
 * Gun that enables the DLC dolphin while equipped, and keeps its firing sound audible only while
 * in use.
 */
using UnityEngine;

public class DEquip_MiniGun : DEquip_Gun
{
    [SerializeField]
    private AudioSource gunSound;

    [SerializeField]
    private float volume;

    public override void OnEquip()
    {
        if(DLCParent.Instance)
            DLCParent.Instance.DolphinAcitve(true);
        base.OnEquip();
    }

    public override void OnUnequip()
    {
        if(DLCParent.Instance)
            DLCParent.Instance.DolphinAcitve(false);
        base.OnUnequip();
    }

    public override void FixedUpdateMe()
    {
        // The volume is set every fixed step before firing, so the sound mutes as soon as IsUsing
        // turns off.
        gunSound.volume = IsUsing ? volume : 0;

        base.FixedUpdateMe();
    }
}
