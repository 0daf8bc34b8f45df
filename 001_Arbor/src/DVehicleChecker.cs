/*
 * Tracks the ride trigger the deer is touching and toggles between mounting and dismounting.
 * GetButtonDown_Mount tries RideCheck first; because CanRide is false while a VehicleChanger is
 * held, a second press falls through to GetOffCheck.
 */
using UnityEngine;

/// <summary>
/// 　 　∧＿∧
/// 　　（｡･ω･｡)つ━✫・*。
/// 　＼　⊃　　 　　　/＼
/// 　　 　しーＪ　　　＼／
///  DVehicleCheckerクラス
/// </summary>
public class DVehicleChecker : UpdateFromEx
{
    /// <summary>
    /// Holds the most recently entered RideTrigger; cleared on exit and when riding starts.
    /// </summary>
    GameObject currentRideTriggerObj = null;
    public bool CanRide() => 
        currentRideTriggerObj && !lastVehicleChanger && DeeeerManager.StateIsNormalOrHuman;

    VehicleChanger lastVehicleChanger = null;
    public bool IsRiding => (lastVehicleChanger != null);
    
    public bool GetButtonDown_Mount()
    {
        if (RideCheck())
        {
            return true;
        }
        if(GetOffCheck())
        {
            return true;
        }
        return false;
    }

    public bool RideCheck()
    {
        if (!CanRide())
        {
            return false;
        }
        // The skin is reset before the parent VehicleChanger is looked up, so the reset happens
        // even when none is found.
        DeeeerManager.Instance.DMeshScript.SkinReset(true);
        var ontTmpVC = currentRideTriggerObj.GetComponentInParent<VehicleChanger>();
        if (ontTmpVC)
        {
            Ride(ontTmpVC);
            return true;
        }
        return false;
    }
    
    private void Ride(VehicleChanger vc)
    {
        currentRideTriggerObj = null;
        lastVehicleChanger = vc;
        // The state becomes Ride before the meshes are hidden and the vehicle's own Ride runs.
        DeeeerManager.Instance.CurrentSTATE.SetValueIfNotEqual(DSTATE.Ride);
        DeeeerManager.Instance.DMeshScript.AllMeshObjectHide();
        vc.Ride();
    }

    private bool GetOffCheck()
    {
        if (lastVehicleChanger)
        {
            print("GetOff 1");
            lastVehicleChanger.GetOff();
            lastVehicleChanger = null;
            DeeeerManager.Instance.HeadControllerScript.DisactivateRagDoll();
            return true;
        }
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "RideTrigger")
        {
            currentRideTriggerObj = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "RideTrigger")
        {
            // Only clears when leaving the remembered trigger, so exiting an older overlapping
            // trigger keeps the newer one.
            if (currentRideTriggerObj && currentRideTriggerObj == other.gameObject)
            {
                currentRideTriggerObj = null;
            }
        }
    }

}
