/*
 * Manages the deer's equipment. It remembers the pickup whose trigger it touches and equips it on
 * a mount press. Holding the mount button for unequipTime drops the most recently equipped item.
 * Attack presses are passed to every equipped item. It also reparents the head, spine and
 * right-hand attach points to transforms chosen by state and skin, and hides the antlers when a
 * gun is equipped or the skin is not Deer. Every update it refreshes the equip and unequip buttons
 * and the LookAt components. Mount input arrives as down, held and up calls, in that order.
 */
using MalbersAnimations.Utilities;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment kinds. None (0) is the default of unset fields and means "no equipment"; Other is an
/// equipment with no entry of its own.
/// </summary>
public enum DEquipType
{
    None,
    Other,
    LA,
    DesertEagle,
    DLC_KoalaBeam,
    DLC_KoalaBeam_Holo,
    DLC_GatlingGun,
    DLC_Chainsaw,
    DLC_Sushi,
    Boots,
    FlightUnit,
    MaxPower,
    NoDamage,
    Juke,
    SG01,
    RocketPods,
    FT01,
    Rpg,
    EG01,
    GAT01,
    GLA01,
    GoldenGun,
    Remington,
}

public class DEquipChecker : UpdateFromExSerialized
{
    [SerializeField]
    private Transform EquipParent;
    [SerializeField]
    private Transform EquipParent_Spine;
    [SerializeField]
    private Transform GrabParent_RightHand;
    [SerializeField]
    private Transform EquipTransform_Head_Ride;
    [SerializeField]
    private Transform EquipTransform_Spine_Ride;
    [SerializeField]
    private Transform AntlersParent;
    [SerializeField]
    private LookAt lookAt;
    [SerializeField]
    private LookAt lookAt_Tiger;
    [SerializeField]
    private LookAt lookAt_Bear;
    /// <summary> 足のぶつかったギミック </summary>
    private DEquipChanger currentDEquipChanger;

    [SerializeField]
    private Animator gunAnimator;
    [SerializeField]
    private Animator gunAnimator_Spine;
    private bool isLooking;
    [SerializeField]
    private DEquip_Boots boots;
    /// <summary>
    /// Seconds the mount button must be held to unequip. With 1 s and 0.02 s frames, that is 50
    /// held frames.
    /// </summary>
    private float unequipTime = 1f;
    private float pressedTime;
    /// <summary>
    /// True whenever at least one item is equipped, whether or not it is a gun.
    /// </summary>
    public bool IsEquiped => CurrentEquipTypes.Count > 0;

    /// <summary>
    /// ChangeEquipPosition_ByState indexes these by the current skin. Each skin used in a state
    /// needs an entry here, or the lookup throws KeyNotFoundException.
    /// </summary>
    public Dictionary<SkinType, Transform> EquipTransform_Head_Normal = new Dictionary<SkinType, Transform>();
    public Dictionary<SkinType, Transform> EquipTransform_Head_Human = new Dictionary<SkinType, Transform>();
    public Dictionary<SkinType, Transform> EquipTransform_Spine_Normal = new Dictionary<SkinType, Transform>();
    public Dictionary<SkinType, Transform> EquipTransform_Spine_Human = new Dictionary<SkinType, Transform>();
    public Dictionary<SkinType, Transform> GrabTransform_RightHand = new Dictionary<SkinType, Transform>();
    /// <summary>
    /// Every type that can be equipped needs an entry here, because Equip, Unequip and the attack
    /// calls index it directly.
    /// </summary>
    public Dictionary<DEquipType, DEquipInfo> DEquipments = new Dictionary<DEquipType, DEquipInfo>();

    [System.Serializable]
    public struct DEquipInfo
    {
        public DEquipment Equipment;
        public GameObject Prefab;
    }
    /// <summary>
    /// Keeps the equip order: Unequip always removes the last entry, and equipping a type again
    /// moves it to the end.
    /// </summary>
    private List<DEquipType> CurrentEquipTypes = new List<DEquipType>();

    private void Awake()
    {
        order = 2;
    }

    public bool CanEquip()
    {
        // Equipping is possible only when a pickup is in range and the deer is in the Normal or
        // Human state.
        return currentDEquipChanger &&
            (DeeeerManager.StateEquals(DSTATE.Normal) || DeeeerManager.StateEquals(DSTATE.Human));
    }

    public bool CanUnquip()
    {
        return (CurrentEquipTypes.Count > 0) &&
            (DeeeerManager.StateEquals(DSTATE.Normal) || DeeeerManager.StateEquals(DSTATE.Human));
    }

    public override void UpdateMe()
    {
        UIManager.Instance.EquipButton.SetActive(CanEquip());
        UIManager.Instance.UnequipButton.SetActive(CanUnquip());

        // All three LookAt components follow the same flag, which the attack calls set.
        lookAt.Active = isLooking;
        lookAt_Tiger.Active = isLooking;
        lookAt_Bear.Active = isLooking;
    }

    public void ChangeEquipPosition_ByState(DSTATE dSTATE)
    {
        SkinType _type = DeeeerManager.CurrentSkin;
        if (dSTATE == DSTATE.Human)
        {
            EquipParent.parent = EquipTransform_Head_Human[_type];
            EquipParent_Spine.parent = EquipTransform_Spine_Human[_type];
            GrabParent_RightHand.parent = GrabTransform_RightHand[_type];
        }
        else if (dSTATE == DSTATE.Ride)
        {
            // Riding uses fixed transforms for every skin and leaves the right-hand grab parent
            // where it was.
            EquipParent.parent = EquipTransform_Head_Ride;
            EquipParent_Spine.parent = EquipTransform_Spine_Ride;
        }
        else
        {
            EquipParent.parent = EquipTransform_Head_Normal[_type];
            EquipParent_Spine.parent = EquipTransform_Spine_Normal[_type];
        }
        // Local offsets are reset after reparenting, because changing the parent keeps the old
        // world pose.
        EquipParentSetup();
        boots.StateChanged(dSTATE);
    }

    private void EquipParentSetup()
    {
        // The attach points are hidden while riding a vehicle.
        bool _active = !DeeeerManager.Instance.DRiderScript.DVehicleCheckerScript.IsRiding;
        EquipParent.gameObject.SetActive(_active);
        EquipParent_Spine.gameObject.SetActive(_active);

        // The chained assignment sets both the local position and the local rotation to zero.
        EquipParent.localPosition = EquipParent.localEulerAngles = Vector3.zero;
        EquipParent_Spine.localPosition = EquipParent_Spine.localEulerAngles = Vector3.zero;

        GrabParent_RightHand.localPosition = Vector3.zero;
        GrabParent_RightHand.localEulerAngles = Vector3.zero;

        AntlersCheck();
    }

    private void OnTriggerStay(Collider other)
    {
        // Only the first pickup touched is kept; others are ignored until it is cleared.
        if (currentDEquipChanger)
        {
            return;
        }

        if (other.tag == ConstantScriptable.Tag_Equip)
        {
            currentDEquipChanger = other.GetComponent<DEquipChanger>();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == ConstantScriptable.Tag_Equip && currentDEquipChanger)
        {
            // The kept pickup is cleared only when the leaving collider belongs to it.
            DEquipChanger _gimmick = other.GetComponentInParent<DEquipChanger>();
            if (currentDEquipChanger == _gimmick)
            {
                currentDEquipChanger = null;
            }
        }
    }

    public bool GetButtonDown_Mount()
    {
        pressedTime = 0;
        UIManager.Instance.UnequipTimer.fillAmount = 0f;
        // Each press restarts the hold timer, and equipping happens only if CanEquip holds. The
        // timer keeps running after an equip.
        return CanEquip() && Equip();
    }

    public void GetButton_Mount()
    {
        // Example: with unequipTime 1, the fill reaches 0.5 after half a second of holding. At 1
        // the last item drops and counting starts over, so a long hold drops one item each second.
        pressedTime += Time.deltaTime;
        float _progress = pressedTime / unequipTime;
        UIManager.Instance.UnequipTimer.fillAmount = _progress;
        if (_progress >= 1)
        {
            pressedTime = 0;
            Unequip();
        }
    }

    public void GetButtonUp_Mount()
    {
        pressedTime = 0f;
        UIManager.Instance.UnequipTimer.fillAmount = 0f;
    }

    public bool GetButtonDown_Attack()
    {

        // In the Space era, LookAt turns on even with nothing equipped.
        if (EraManager.CurrentEra == EraType.Space)
        {
            isLooking = true;
        }

        if (CurrentEquipTypes.Count > 0)
        {
            isLooking = true;
            foreach (DEquipType _type in CurrentEquipTypes)
            {
                DEquipments[_type].Equipment.Use_Start();
            }
            // The return tells the caller whether a gun is among the equipped items; with nothing
            // equipped it is false.
            return IsEquipedGun();
        }
        return false;
    }

    public void GetButtonUp_Attack()
    {
        isLooking = false;
        if (CurrentEquipTypes.Count > 0)
        {
            foreach (DEquipType _type in CurrentEquipTypes)
            {
                DEquipments[_type].Equipment.Use_Finish();
            }
        }
    }

    private bool Equip()
    {
        if (!currentDEquipChanger)
        {
            return false;
        }
        // With a pickup present, CurrentEquipType returns that pickup's type, so this checks
        // whether its content is unlocked.
        if (!DLCUnlockChecker.IsUnlocked(CurrentEquipType()))
        {
            return false;
        }
        DEquipType _eType = currentDEquipChanger.EquipType;
        DEquipments[_eType].Equipment.OnEquip();

        // A type that is already equipped is removed and added again at the end, so it is never
        // listed twice, and the first-gun timeline check is skipped.
        if (CurrentEquipTypes.Contains(_eType))
        {
            CurrentEquipTypes.Remove(_eType);
        }
        else
        {
            GunTimelineCheck(_eType);
        }
        CurrentEquipTypes.Add(_eType);
        // The pickup's parent object is destroyed, so the DEquipChanger must sit on a child of the
        // pickup's root object.
        Destroy(currentDEquipChanger.transform.parent.gameObject);
        currentDEquipChanger = null;
        SoundManager.PlaySound(9, 1f);
        AntlersCheck();
        SteamAchievements.CountGun();
        return true;
    }

    private bool Unequip()
    {
        if (CurrentEquipTypes.Count <= 0)
        {
            return false;
        }
        // Last in, first out: the most recently equipped type is dropped.
        DEquipType _eType = CurrentEquipTypes[CurrentEquipTypes.Count - 1];
        CurrentEquipTypes.Remove(_eType);
        DEquipment _equipment = DEquipments[_eType].Equipment;
        _equipment.OnUnequip();

        GameObject _unequipPref = DEquipments[_eType].Prefab;
        // A pickup prefab is spawned where the item was, using the prefab's own rotation.
        Instantiate(_unequipPref, _equipment.transform.position, _unequipPref.transform.rotation);
        SoundManager.PlaySound(8, 1f);
        AntlersCheck();
        return true;
    }

    public void Fire()
    {
        // Restarting the shot state at time 0 on layer 0 replays it on every call, even in the
        // middle of the animation.
        gunAnimator.Play("shot", 0, 0);
    }
    public void Fire_Spine()
    {
        gunAnimator_Spine.Play("shot", 0, 0);
    }

    public void AntlersCheck()
    {
        SkinType type = DeeeerManager.CurrentSkin;
        // The antlers show only for the Deer skin with no gun equipped.
        if (IsEquipedGun() || type != SkinType.Deer)
        {
            AntlersParent.gameObject.SetActive(false);
        }
        else
        {
            AntlersParent.gameObject.SetActive(true);
        }
    }

    private bool IsEquipedGun()
    {
        foreach (DEquipType _type in CurrentEquipTypes)
        {
            System.Type _eType = DEquipments[_type].Equipment.GetType();
            // This matches DEquip_Gun itself and any subclass of it.
            if (_eType == typeof(DEquip_Gun) || _eType.IsSubclassOf(typeof(DEquip_Gun)))
            {
                return true;
            }
        }
        return false;
    }

    public void GunTimelineCheck(DEquipType eType)
    {
        // The first-gun timeline plays only in the Normal era, and only once per save because of
        // the flag.
        if (EraManager.CurrentEra != EraType.Normal)
        {
            return;
        }
        //DesertEagleが最初に装備された時、鹿の場合のみ、タイムラインを再生する
        if (eType == DEquipType.DesertEagle && DeeeerManager.Instance && DeeeerManager.CurrentSkin == SkinType.Deer && !SaveDataManager.Instance.Load(SaveKeyUtility.GunTimelinePlayed, false))
        {
            CityTimelineManager.Instance.PlayTimeline(PlayableType.Gun);
            SaveDataManager.Instance.Save(SaveKeyUtility.GunTimelinePlayed, true);
        }
    }

    public DEquipType CurrentEquipType()
    {
        // Other is returned when no pickup is in range.
        return currentDEquipChanger ? currentDEquipChanger.EquipType : DEquipType.Other;
    }
}
