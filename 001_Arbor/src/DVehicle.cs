/*
 * Makes a rideable vehicle react when the deer mounts and dismounts it. RideOn and RideOff are
 * paired: RideOn turns on the special hit collider, moves the deer's hitbox point, hides the enemy
 * hit box and shows type-specific UI, and RideOff turns those back. Start prepares per-type state,
 * hiding the dragon until a saved flag is set and caching the zebra's skin, which UpdateMe then
 * drives while isRiding is true.
 */
using MalbersAnimations.Utilities;
using UnityEngine;

/// <summary>
/// 　 　∧＿∧
/// 　　（｡･ω･｡)つ━✫・*。
/// 　＼　⊃　　 　　　/＼
/// 　　 　しーＪ　　　＼／
///  DVehicleクラス 
/// </summary>
public class DVehicle : UpdateFromEx
{
    /// <summary>
    /// Set by RideOn and cleared by RideOff; UpdateMe does nothing while it is false.
    /// </summary>
    public bool isRiding = false;

    //車両の種類
    [SerializeField]
    public VehicleType vehicleType = VehicleType.Other;

    /// <summary>
    /// Only looked up in Start for Zebra vehicles, so it stays null for every other type.
    /// </summary>
    private ZebraSkin zebraSkin;

    //DHitColliderSpecial
    [SerializeField]
    public DHitColliderSpecial dHitColliderSpecial;

    //Dhitbox移動位置
    [SerializeField]
    Transform dHitBoxTransform;

    //EnemyHitBox
    [SerializeField]
    EnemyHitBox enemyHitBox = null;

    private bool setupFin;

    void Awake()
    {
        setupFin = true;
        if (dHitColliderSpecial)
        {
            // Kept off until RideOn, so the vehicle's special collider only counts while it is
            // ridden.
            dHitColliderSpecial.IsActive = false;
        }
        order = 2;
    }

    void Start()
    {
        if (vehicleType == VehicleType.Dragon)
        {
            // The dragon stays inactive unless the ReachedSpace save key holds true; false is the
            // default when nothing is saved.
            var isEnd = SaveDataManager.Instance.Load(SaveKeyUtility.ReachedSpace, false);
            gameObject.SetActive(isEnd);

            var look = gameObject.GetComponent<LookAt>();
            look.Active = true;
            look.Target = DeeeerManager.Instance.DHitboxScript.transform;
        }
        else if (vehicleType == VehicleType.Zebra)
        {
            zebraSkin = GetComponentInChildren<ZebraSkin>();
        }
    }

    /// <summary>
    /// 移動スピード暫定対応
    /// </summary>
    public override void UpdateMe()
    {
        if (!isRiding)
        {
            return;
        }
        // Zebra only, and only if a ZebraSkin was found in Start; RideOff sets its speed back with
        // SpeedChange_Normal.
        if (vehicleType != VehicleType.Zebra || !zebraSkin)
        {
            return;
        }
        zebraSkin.SpeedChange_Run();
    }

    //騎乗開始
    public void RideOn()
    {
        isRiding = true;
        // The camera Z offset comes from VehicleManager, chosen by vehicle type.
        DeeeerManager.Instance.CamTargetCTRL.ChangeCamZ(VehicleManager.Instance.VehicleCamZ(vehicleType));
        if (dHitColliderSpecial)
        {
            dHitColliderSpecial.IsActive = true;
        }
        if (dHitBoxTransform)
        {
            DeeeerManager.Instance.DHitboxScript.SetHitBoxPoint(dHitBoxTransform);
        }
        if (enemyHitBox)
        {
            enemyHitBox.gameObject.SetActive(false);
        }
        switch (vehicleType)
        {
            case VehicleType.Dragon:
                UIManager.Instance.DragonFlyButton.SetActive(true);
                UIManager.Instance.UpDownButton.SetActive(true);
                var look = gameObject.GetComponent<LookAt>();
                // A dragon without a LookAt skips the retarget but keeps its buttons shown.
                if (!look)
                {
                    break;
                }
                look.Active = true;
                look.Target = DeeeerManager.Instance.HeadControllerScript.target_long.transform;
                break;
            case VehicleType.Cow:
                SteamAchievements.Unlock(ACHVType.God_Disguised_as_a_Cow);
                break;
            case VehicleType.Robo:
                UIManager.Instance.TargetRobo.SetActive(true);
                UIManager.Instance.RoboButton.SetActive(true);
                SteamAchievements.Unlock(ACHVType.Kept_You_Waiting);
                break;
            case VehicleType.Ship:
                // Ship riding is forwarded only when the DLC parent exists.
                if(DLCParent.Instance)
                {
                    DLCParent.Instance.Ship.RideOn(transform);
                }
                break;
            default:
                break;
        }
    }

    //騎乗終了
    public void RideOff()
    {
        isRiding = false;
        if (dHitColliderSpecial)
        {
            dHitColliderSpecial.IsActive = false;
        }
        if (enemyHitBox)
        {
            enemyHitBox.gameObject.SetActive(true);
        }
        // These three buttons are hidden for every vehicle type, before the switch.
        UIManager.Instance.JumpButton.SetActive(false);
        UIManager.Instance.UpDownButton.SetActive(false);
        UIManager.Instance.DragonFlyButton.SetActive(false);
        switch (vehicleType)
        {
            // Types without a case, such as Cow and Other, leave here with nothing more to undo.
            default:
                return;
            case VehicleType.Dragon:
                var look = gameObject.GetComponent<LookAt>();
                if (!look)
                {
                    break;
                }
                look.Active = false;
                // Points the dragon back at the head controller instead of the long-range target
                // set in RideOn.
                look.Target = DeeeerManager.Instance.HeadControllerScript.transform;
                break;
            case VehicleType.Zebra:
                if (!zebraSkin)
                {
                    break;
                }
                zebraSkin.SpeedChange_Normal();
                break;
            case VehicleType.Robo:
                UIManager.Instance.TargetRobo.SetActive(false);
                UIManager.Instance.RoboButton.SetActive(false);
                break;
            case VehicleType.Ship:
                if(DLCParent.Instance)
                {
                    DLCParent.Instance.Ship.RideOff();
                }
                    break;
        }
    }
}
