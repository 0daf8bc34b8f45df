/*
 * Starts the equipment's use when Attack is pressed and finishes it when Attack is released,
 * checking both each UpdateMe.
 */
using UnityEngine;

public class VehicleItemController : UpdateFromEx
{
    [SerializeField] DEquipment dEquipment;

    public override void UpdateMe()
    {
        // Both checks run every frame, so a press and a release in the same frame call Use_Start
        // and then Use_Finish.
        if(InputUtility.GetButtonDown("Attack"))
            dEquipment.Use_Start();
        if (InputUtility.GetButtonUp("Attack"))
            dEquipment.Use_Finish();
    }
}
