/*
 * Lightning weapon. While in use it shows a lightning effect whose end follows the ray's stick
 * point. Fire is left empty, so the base gun's timed firing spawns no projectiles.
 */
using UnityEngine;

public class DEquip_FT01 : DEquip_Gun
{
    [SerializeField]
    Transform lightningEnd;
    [SerializeField]
    Transform EndOriginalPosition;
    [SerializeField]
    GameObject lightning;
    public override void OnUnequip()
    {
        // The effect is hidden before the base unequip runs, so unequipping mid-use also hides it.
        LightningSetActive(false);
        base.OnUnequip();
    }

    public override void Fire()
    {
    }

    public override void Use_Start()
    {
        LightningSetActive(true);
        base.Use_Start();
    }

    public override void Use_Finish()
    {
        LightningSetActive(false);
        base.Use_Finish();
    }

    public void LightningSetActive(bool active)
    {
        lightning.SetActive(active);
        lightningEnd.gameObject.SetActive(active);
    }

    public override void UpdateMe()
    {
        if (IsUsing)
        {
            Vector3 StickPosition = DeeeerManager.Instance.HeadControllerScript.RayCTRL.StickPosition();

            // A zero vector counts as no hit, and the end then snaps back to EndOriginalPosition.
            if(StickPosition != Vector3.zero)
            {
                lightningEnd.position = StickPosition;
            }
            else
            {
                lightningEnd.position = EndOriginalPosition.position;
            }
        }
    }
}
