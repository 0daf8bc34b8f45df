/*
 * Defines vehicle kinds and a singleton that looks up the camera Z offset for each vehicle; the
 * singleton also holds the city vehicles and the wheel ray mask.
 */
using System.Collections.Generic;
using UnityEngine;

public enum VehicleType
{
    Other,
    Dragon,
    Zebra,
    Cow,
    Robo,
    Ship,
}

/// <summary>
/// Index into VehicleManager.CityVehicleList, so the order must match that list.
/// </summary>
public enum CityVehicleType
{
    Car_CargoTruck,
    AKIRA,
    Ship,
}

public class VehicleManager : SingletonSerializedMonoBehaviour<VehicleManager>
{
    [SerializeField] Dictionary<VehicleType, float> VehicleCamZs = new Dictionary<VehicleType, float>();
    [SerializeField] public List<GameObject> CityVehicleList;
    [SerializeField] public LayerMask WheelRayMask;
    public float VehicleCamZ(VehicleType vehicleType)
    {
        if (VehicleCamZs.ContainsKey(vehicleType))
        {
            return VehicleCamZs[vehicleType];
        }
        else
        {
            Debug.Log("CamZなかった");
            // Falls back to 1 and logs when the type has no entry, so a missing setting does not
            // throw.
            return 1;
        }
        
    }
}
