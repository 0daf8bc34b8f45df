/*
 * Swaps a scene vehicle for a drivable one when the rider gets in, and swaps back when the rider
 * gets out. Ride checks the AKIRA type first; RideOnly then spawns a prefab from VehicleManager by
 * the vehicle type index, hides this object, and puts the rider on the prefab's ride point. GetOff
 * reverses this: it drops the rider, shows this object again at the exit pose, restores its parts,
 * gives it a rigidbody, and destroys the spawned vehicle. newObj holds the spawned vehicle between
 * the two calls and is null while no one is riding.
 */
using UnityEngine;
using MoreMountains.HighroadEngine;
using FIMSpace.BonesStimulation;
using RootMotion.Dynamics;

public class VehicleChanger : MonoBehaviour
{
    //. 乗り物のタイプ
    [SerializeField] public CityVehicleType cityVehicleType;
    //. 飛んでいる車
    [SerializeField] bool isFlyingCar;
    //. 変更するメッシュの配列番号
    [SerializeField] int meshIndex;
    [SerializeField] MeshFilter meshFilter;
    //. 乗っているときのオブジェクト
    GameObject newObj;

    //. 乗り物に乗った時の位置
    [SerializeField] Transform spawnPosition;

    [SerializeField] PuppetMaster puppet;
    [SerializeField] Transform spawnPosition2;

    bool isRidedOnce;

    void Start()
    {
        // Only a flying car in the Future era that follows a CarPath gets a vibration and the
        // other tire style.
        if (isFlyingCar)
        {
            if (EraManager.CurrentEra == EraType.Future && GetComponent<CarPath>())
            {
                FBonesStim_Vibrate vibrate = gameObject.AddComponent<FBonesStim_Vibrate>();
                vibrate.BaseSpeed = 3;
                vibrate.BaseRange = 2;
                VehicleTire vehicleTire = GetComponentInChildren<VehicleTire>();
                if (vehicleTire)
                {
                    vehicleTire.ChangeTire_SF(false);
                }
            }
        }
    }

    public void Ride()
    {
        if(AkiraCheck())
        {
            return;
        }

        RideOnly();
    }

    /// <summary>
    /// Returns true only on the first AKIRA ride with a timeline manager present. That ride plays a
    /// timeline and hides this object instead of spawning, and later rides fall through to
    /// RideOnly.
    /// </summary>
    bool AkiraCheck()
    {
        if(cityVehicleType == CityVehicleType.AKIRA)
        {
            //  飛行機邸Jumpボタン表示
            UIManager.Instance.JumpButton.SetActive(true);

            // The Jump button is shown above on every AKIRA ride, this first one included.
            if(!isRidedOnce && CityTimelineManager.Instance)
            {
                isRidedOnce = true;

                CityTimelineManager.Instance.CurrentVehicle = this;
                CityTimelineManager.Instance.PlayTimeline(PlayableType.AKIRA);
                gameObject.SetActive(false);
                return true;
            }
        }

        return false;
    }

    public void RideOnly()
    {
        // The second spawn point is used only when a puppet is set but disabled and that point
        // exists.
        Transform spawnParent = spawnPosition;
        if(puppet && puppet.enabled == false && spawnPosition2)
        {
            spawnParent = spawnPosition2;
        }


        EnemyController enemyController = transform.GetComponent<EnemyController>();
        if (enemyController)
        {
            print("のりものDie");
            enemyController.Die(false);
        }

        // With no spawn point the vehicle appears at this object's pose, and below it keeps only
        // its yaw so it spawns upright.
        Transform spawnPoint = transform;
        if(spawnParent)
        {
            spawnPoint = spawnParent;
        }

        // The list is indexed by the enum's value, so CityVehicleList must follow the
        // CityVehicleType order.
        GameObject prefab = VehicleManager.Instance.CityVehicleList[(int)cityVehicleType];
        newObj = Instantiate(prefab, spawnPoint.position, spawnPoint.rotation);
        newObj.transform.parent = SpawnParentManager.Instance.Vehicles;


        if(!spawnParent)
        {
            newObj.transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        }

        DVehicleController dVehicleController = newObj.GetComponent<DVehicleController>();
        if(dVehicleController)
        {
            dVehicleController.MeshChange(meshIndex);
        }

        BaseController bc = newObj.GetComponent<BaseController>();
        if (bc)
        {
            bc.EnableControls(0);
        }

        // This object is hidden before RideOn runs, so the scene vehicle and the spawned one are
        // never both visible.
        gameObject.SetActive(false);

        DVehicle dVehicle = newObj.GetComponent<DVehicle>();
        if (dVehicle)
        {
            dVehicle.RideOn();
        }

        Rigidbody newRb = newObj.GetComponent<Rigidbody>();
        if (newRb)
        {
            newRb.collisionDetectionMode = CollisionDetectionMode.Continuous;
        }

        // RidePosition is read with no null check here, so every spawned prefab must carry a
        // DVehicleController.
        SetDeer(true, dVehicleController.RidePosition);

        CargoTruckCheck(newObj);
    }

    void CargoTruckCheck(GameObject newObj)
    {
        // Only a cargo truck in the Future era gets angular drag 1 on its spawned body.
        if (EraManager.CurrentEra == EraType.Future && cityVehicleType == CityVehicleType.Car_CargoTruck)
        {
            newObj.GetComponent<Rigidbody>().angularDrag = 1f;
        }
    }

    public void GetOff()
    {
        if(!newObj)
        {
            return;
        }

        // Clears pitch and roll on the spawned vehicle, so the rider is placed upright from its
        // yaw.
        newObj.transform.localEulerAngles = new Vector3(0, newObj.transform.localEulerAngles.y, 0);

        // This must run before Destroy, since it reads newObj's ride point and yaw.
        DeerUpPosition();
        gameObject.SetActive(true);

        DVehicleController dVehicleController = newObj.GetComponent<DVehicleController>();
        if (dVehicleController && dVehicleController.GetOffPosition)
        {
            transform.SetPositionAndRotation(dVehicleController.GetOffPosition.position, dVehicleController.GetOffPosition.rotation);
        }
        else
        {
            transform.SetPositionAndRotation(newObj.transform.position, newObj.transform.rotation);
        }

        DVehicle dv = newObj.GetComponent<DVehicle>();
        if (dv)
        {
            dv.RideOff();
        }

        VehiclePostionSetter vpcs = transform.GetComponent<VehiclePostionSetter>();
        if(vpcs)
        {
            vpcs.PositionInit();
        }

        /* 戦闘機（AKIRA）はY軸が逆になることに対する処理 */
        if(cityVehicleType == CityVehicleType.AKIRA)
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
        // The scene vehicle gets physics back after it takes the exit pose.
        ActivateRigidbody(true);

        // Clearing newObj makes a second GetOff return at once.
        Destroy(newObj);
        newObj = null;
    }

    /// <summary>
    /// Drops the rider off the ride point, then puts the head controller 2 units above the rider,
    /// facing the vehicle's yaw, and realigns the puppet pelvis.
    /// </summary>
    private void DeerUpPosition()
    {
        DVehicleController dVehicleController = newObj.GetComponent<DVehicleController>();
        if (dVehicleController)
        {
            SetDeer(false, dVehicleController.RidePosition);
        }
        HeadController h = DeeeerManager.Instance.HeadControllerScript;
        // The head goes 2 units above the rider, not above the vehicle.
        h.transform.position = DeeeerManager.Instance.DRiderScript.transform.position + Vector3.up * 2;
        h.transform.eulerAngles = new Vector3(0, newObj.transform.eulerAngles.y, 0);
        h.ModifyPuppetPelvisPosition();
    }

    // 元に戻すとき
    public void ActivateRigidbody(bool isGetOff = false)
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        Collider collider = GetComponent<Collider>();

        // A body is added only when this object has none and has a collider to go with it. Its
        // mass of 1000 makes it heavy, and any CarPath stops driving it.
        if (!rb && collider)
        {
            Rigidbody newRb = gameObject.AddComponent<Rigidbody>();
            newRb.mass = 1000;
            CarPath carPath = GetComponent<CarPath>();
            if(carPath)
            {
                carPath.Stop();
            }
        }
    }

    void SetDeer(bool active, Transform rideParent)
    {
        Transform target = DeeeerManager.Instance.DRiderScript.transform;

        // On getting in, the rider is parented to the ride point, placed half a unit above it, and
        // takes its full rotation. On getting out it is parented with the head controller and
        // keeps only the yaw.
        if (active)
        {
            target.parent = rideParent;
            target.position = rideParent.position + Vector3.up / 2;
            target.rotation = rideParent.rotation;
        }
        else
        {
            target.parent = DeeeerManager.Instance.HeadControllerScript.transform.parent;
            target.position = rideParent.position + Vector3.up / 2;
            target.transform.eulerAngles = new Vector3(0, rideParent.eulerAngles.y, 0);
        }
    }
}
