/*
 * Pops up DLC text for the current equipment and the current zone whenever either one changes, and
 * shows a DLC guide animation in the DLC_Induction zone. UpdateMe compares the checker's equipment
 * type and the zone manager's zone with the last seen values. On a change it hides the old text
 * object and then shows the one mapped in EquipTexts or SkinTexts, passing whether that content is
 * unlocked. Text pops up only in the Normal or Human state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DLCCanvas : UpdateFromExSerialized
{
    [SerializeField] UIAnimation induction;             // DLCへの案内
    [SerializeField] GameObject[] StoreTexts;           // 強制ストアへの案内
    [SerializeField] GameObject[] InductionTexts;       // 継続ストアへの案内

    public Dictionary<DEquipType, DLCTextObjects> EquipTexts = new Dictionary<DEquipType, DLCTextObjects>();
    [SerializeField] public Dictionary<ZoneType, DLCTextObjects> SkinTexts = new Dictionary<ZoneType, DLCTextObjects>();

    DLCTextObjects currentTextObjs_Equip;
    DLCTextObjects currentTextObjs_Zone;

    DEquipChecker dEquipChecker;

    DEquipType lastEquipType;
    ZoneType lastZoneType;

    void SetStoreMessage()
    {
        // Always shows entry 0 of both arrays, so each array must hold at least one object.
        int idx = 0;
        StoreTexts[idx].SetActive(true);
        InductionTexts[idx].SetActive(true);
    }

    void Start()
    {
        induction.SetActive(false);

        foreach (GameObject g in StoreTexts)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in InductionTexts)
        {
            g.SetActive(false);
        }
        // This runs before the manager check, so the store texts stay shown even when the
        // component disables itself below.
        SetStoreMessage();
        // Without a manager there is no equipment checker for UpdateMe to read, so the component
        // turns itself off.
        if (!DeeeerManager.Instance)
        {
            enabled = false;
            return;
        }
        dEquipChecker = DeeeerManager.Instance.DEquipCheckerScript;

        foreach (var t in EquipTexts)
        {
            t.Value.SetActive_False();
        }
        foreach (var t in SkinTexts)
        {
            t.Value.SetActive_False();
        }
    }

    public override void UpdateMe()
    {
        // The type is cached before the state check, so if a change happens outside Normal or
        // Human its text is skipped until the type changes again.
        if (lastEquipType != dEquipChecker.CurrentEquipType())
        {
            // The old text is hidden before the new one is picked, so at most one equipment text
            // is shown at a time.
            ResetCurrentTextObjs_Equip();
            lastEquipType = dEquipChecker.CurrentEquipType();
            if (lastEquipType != DEquipType.None)
            {
                if (CanPopupText())
                {
                    TextSetActive_True(lastEquipType);
                }
            }
        }

        if (lastZoneType != ZoneManager.CurrentZoneType)
        {
            ResetCurrentTextObjs_Zone();
            lastZoneType = ZoneManager.CurrentZoneType;
            if (lastZoneType != ZoneType.None)
            {
                if (CanPopupText())
                {
                    TextSetActive_True(lastZoneType);
                }
            }

            // The guide animation is set on every zone change, whatever the player state, unlike
            // the popup text.
            if (lastZoneType == ZoneType.DLC_Induction)
            {
                induction.SetActive(true);
            }
            else
            {
                induction.SetActive(false);
            }
        }
    }

    public void TextSetActive_True(DEquipType eType)
    {
        // A type with no entry in the map just hides the current text instead of showing anything.
        if (EquipTexts.ContainsKey(eType))
        {
            TextSetActive_True_Equip(EquipTexts[eType], DLCUnlockChecker.IsUnlocked(eType));
        }
        else
        {
            ResetCurrentTextObjs_Equip();
        }
    }

    public void TextSetActive_True(ZoneType zType)
    {
        if (SkinTexts.ContainsKey(zType))
        {
            DLCTextObjects dtObj = SkinTexts[zType];
            TextSetActive_True_Zone(dtObj, DLCUnlockChecker.IsUnlocked(zType));
        }
        else
        {
            ResetCurrentTextObjs_Zone();
        }
    }

    void TextSetActive_True_Equip(DLCTextObjects tObjects, bool isUnlocked)
    {
        currentTextObjs_Equip = tObjects;
        tObjects.SetActive_True(isUnlocked);
    }

    void TextSetActive_True_Zone(DLCTextObjects tObjects, bool isUnlocked)
    {
        currentTextObjs_Zone = tObjects;
        tObjects.SetActive_True(isUnlocked);
    }

    public void ResetCurrentTextObjs_Equip()
    {
        if (currentTextObjs_Equip != null)
        {
            currentTextObjs_Equip.SetActive_False();
            currentTextObjs_Equip = null;
        }
    }

    public void ResetCurrentTextObjs_Zone()
    {
        if (currentTextObjs_Zone != null)
        {
            currentTextObjs_Zone.SetActive_False();
            currentTextObjs_Zone = null;
        }
    }

    /// <summary>
    /// True only in the Normal or Human state, which is where the popups are allowed.
    /// </summary>
    public bool CanPopupText()
    {
        return
            DeeeerManager.StateEquals(DSTATE.Normal) ||
            DeeeerManager.StateEquals(DSTATE.Human);
    }
}
