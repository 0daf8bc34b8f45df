/*
 * Tracks the zone the deer is in and carries out that zone's action. Setting CurrentZoneType
 * updates the zone UI only on a real change, hiding the zone button for Other and showing it for
 * any other zone. LoadZoneScnene runs the action for the current zone and reports whether one ran.
 * For Othello and AnimalPuzzle, the zone is saved before the scene load. The next Start reads it
 * once, resets it to Other and moves the deer to that zone's spawn point.
 */
using UnityEngine;

/// <summary>
/// Zones the deer can stand in. None (0) is the default of unset fields and means "no zone";
/// Other is the open city.
/// </summary>
public enum ZoneType
{
    None,
    Other,
    Othello,
    AnimalPuzzle,
    EnemyEditor,
    Bread,
    TimeTravel,
    BossDeer,
    DLC_Induction,
    DLC_Skin_Tiger,
    DLC_Skin_Bear,
    DLC_Skin_You,
    DLC_Skin_Giraffe,
}

[RequireComponent(typeof(Zones))]
public class ZoneManager : SingletonMonoBehaviour<ZoneManager>
{
    public static ZoneType CurrentZoneType {
        get {
            // Goes through Instance, so a ZoneManager must be present.
            return Instance.currentZoneType;
        }
        set {
            // Setting the same value again does nothing, so the UI is not re-triggered.
            if (Instance.currentZoneType == value) return;

            Instance.currentZoneType = value;

            if (value == ZoneType.Other)
            {
                UIManager.Instance.ZoneButtonActive(false, value);
                return;
            }
            UIManager.Instance.ZoneButtonActive(true, Instance.currentZoneType);
        }
    }
    // The deer starts in the open city: DZoneChecker enters a zone only from Other.
    ZoneType currentZoneType = ZoneType.Other;
    Zones zones;

    public static bool LoadZoneScnene()
    {
        switch (CurrentZoneType)
        {
            case ZoneType.Othello:
            case ZoneType.AnimalPuzzle:
                SaveDataManager.Instance.Save(SaveKeyUtility.CurrentZoneType, CurrentZoneType);
                SceneChanger.Load(Instance.zones.ZoneInfos[CurrentZoneType].SceneName);
                return true;

            case ZoneType.EnemyEditor:
                if (SaveKeyUtility.IsReachedLV_B)
                {
                    EnemyEditorManager.Instance.PanelOpen();
                    return true;
                }
                // Before level B, the Enemy Editor has no action and the method returns false.
                break;

            case ZoneType.Bread:
                // Bread reports whatever BreadChangeStart returns.
                return DeeeerManager.Instance.DBreadScript.BreadChangeStart();

            case ZoneType.TimeTravel:
                EraManager.Instance.GoTo();
                return true;
            case ZoneType.BossDeer:
                EraManager.Instance.GoToBossDeer();
                return true;

            case ZoneType.DLC_Skin_Tiger:
                DeeeerManager.Instance.DMeshScript.SkinChange_ByType(SkinType.Tiger);
                return true;

            case ZoneType.DLC_Skin_Bear:
                DeeeerManager.Instance.DMeshScript.SkinChange_ByType(SkinType.Bear);
                return true;
            case ZoneType.DLC_Skin_You:
                DeeeerManager.Instance.DMeshScript.SkinChange_ByType(SkinType.You);
                return true;
            case ZoneType.DLC_Skin_Giraffe:
                DeeeerManager.Instance.DMeshScript.SkinChange_ByType(SkinType.Giraffe);
                return true;
            case ZoneType.DLC_Induction:
                DLCManager.Instance.GoToStore();
                return true;
        }

        // None, Other and any other unlisted zone land here too.
        return false;
    }
    void Start()
    {
        zones = GetComponent<Zones>();

        ZoneType saveType = SaveDataManager.Instance.Load(SaveKeyUtility.CurrentZoneType, ZoneType.Other);
        // Overwritten with Other right after reading, so the spawn restore happens once per scene
        // load.
        SaveDataManager.Instance.Save(SaveKeyUtility.CurrentZoneType, ZoneType.Other);

        DeerPositionSet(saveType);


        if (zones.CanUse_EnemyEditor && SaveKeyUtility.IsReachedLV_B)
        {
            zones.CanUse_EnemyEditor.SetActive(true);
        }
    }

    public void DeerPositionSet(ZoneType zoneType)
    {
        // A zone with no ZoneInfos entry is logged and leaves the deer where it is.
        if (!zones.ZoneInfos.ContainsKey(zoneType))
        {
            Debug.Log("そんなzoneはない");
            return;
        }

        Vector3 spawnPosition = zones.ZoneInfos[zoneType].SpawnTransform.position;

        DeeeerManager.Instance.transform.position = spawnPosition;
    }
}
