/*
 * Turns the deer into the bread skin and keeps this object and its CCD IK chains attached to an
 * anchor for each state. BreadChangeStart is the entry point: it refuses if the skin is already
 * bread, and otherwise starts the change, hides the zone button and plays the bread timeline.
 * BreadChange(true) reparents through SetCurrentState, swaps the skin, moves the equipment and
 * enables the IK. BreadChange(false) only disables the IK.
 */
using RootMotion.FinalIK;
using System.Collections.Generic;
using UnityEngine;

public class DBread : UpdateFromExSerialized
{
    public BreadInfo[] BreadInfos;
    [SerializeField]
    private Dictionary<DSTATE, Transform> BreadPositions;
    public bool DeerIsBread => DeeeerManager.CurrentSkin == SkinType.Bread;

    private bool CanBecomeDeerSkin => DeerIsBread && DeeeerManager.StateIsNormalOrHuman;

    [System.Serializable]
    public class BreadInfo
    {
        public Transform Target_Normal;
        public Transform Target_Human;
        public Transform Target_Ride;
        public CCDIK CCDIK;

        public void SetInfo(DSTATE dSTATE)
        {
            // Human and Ride have their own targets; every other state uses the Normal target.
            if (dSTATE == DSTATE.Human)
            {
                CCDIK.solver.target = Target_Human;
            }
            else if (dSTATE == DSTATE.Ride)
            {
                CCDIK.solver.target = Target_Ride;
            }
            else
            {
                CCDIK.solver.target = Target_Normal;
            }
        }
    }

    private void Awake()
    {
        // The IK stays off until BreadChange(true) turns it on.
        foreach (BreadInfo _info in BreadInfos)
        {
            _info.CCDIK.enabled = false;
        }
    }

    public bool BreadChangeStart()
    {
        if (DeerIsBread)
        {
            return false;
        }

        BreadChange(true);
        UIManager.Instance.ZoneButton.SetActive(false);
        CityTimelineManager.Instance.PlayTimeline(PlayableType.Bread);
        return true;
    }

    public void BreadChange(bool active)
    {
        if (active)
        {
            SetCurrentState();
            DeeeerManager.Instance.DMeshScript.SkinChange_ByType(SkinType.Bread);
            // The equipment is moved after the skin swap, because ChangeEquipPosition_ByState
            // looks up its transforms by the current skin.
            DeeeerManager.Instance.DEquipCheckerScript.ChangeEquipPosition_ByState(DeeeerManager.CurrentSTATEValue);
        }

        foreach (BreadInfo _info in BreadInfos)
        {
            _info.CCDIK.enabled = active;
        }
    }

    public void SetCurrentState()
    {
        DSTATE _state = DeeeerManager.CurrentSTATEValue;
        // A state with no anchor leaves the object where it is and keeps the IK targets unchanged.
        if (!BreadPositions.ContainsKey(_state))
        {
            return;
        }
        Transform _breadPos = BreadPositions[_state];
        transform.parent = _breadPos;
        // Zeroing the local position and rotation snaps the object onto the anchor.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;

        foreach (BreadInfo _info in BreadInfos)
        {
            _info.SetInfo(_state);
        }
    }
}
