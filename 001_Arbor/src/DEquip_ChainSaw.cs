/*
 * Chain saw gun that passes use start and finish to its ChainSaw_Controller instead of the base
 * gun behaviour. While equipped it switches the DLC tornado on, but only when a DLCParent exists.
 */
using UnityEngine;

public class DEquip_ChainSaw : DEquip_Gun
{
    [SerializeField]
    ChainSaw_Controller chainSaw_Controller;

    public override void OnEquip()
    {
        base.OnEquip();
        if(DLCParent.Instance)
            DLCParent.Instance.TornadeActive(true);
    }

    public override void OnUnequip()
    {
        base.OnUnequip();

        if(DLCParent.Instance)
            DLCParent.Instance.TornadeActive(false);

    }

    public override void Use_Start()
    {
        chainSaw_Controller.Use_Start();
    }

    public override void Use_Finish()
    {
        chainSaw_Controller.Use_Finish();
    }
}
