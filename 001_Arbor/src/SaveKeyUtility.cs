using UnityEngine;

/// <summary>
/// Keys of the save data (SaveDataManager) and of PlayerPrefs. Each key is its own name, so
/// renaming a key loses what was saved under it.
/// </summary>
public static class SaveKeyUtility
{
    // Version written at every start, so a save file tells which build wrote it last.
    public const string VersionKey = "VersionKey";
    public static string Version => Application.version;

    // PlayerPrefs: the scene the loading screen goes on to.
    public const string LoadScene = "LoadScene";

    // Settings and first run
    public const string SettingsKey = "SettingsKey";
    public const string FirstLocalize = "FirstLocalize";
    public const string TutorialDone = "TutorialDone";
    public const string MenuOpened = "MenuOpened";
    public const string DoneCharaEdit = "DoneCharaEdit";

    // Custom character
    public const string CharacterCustom = "CharacterCustom";
    public const string CharacterCustom_IsFemale = "CharacterCustom_IsFemale";

    // Progress
    public const string CurrentZoneType = "CurrentZoneType";
    public const string ReachedLV_A = "ReachedLV_A";
    public const string ReachedLV_A_Future = "ReachedLV_A_Future";
    public const string ReachedSpace = "ReachedSpace";
    public const string SpaceLoseCount = "SpaceLoseCount";
    public const string TimeTraveled = "TimeTraveled";
    public const string TimeTravelOpened = "TimeTravelOpened";
    public const string Robo = "Robo";
    public const string GunTimelinePlayed = "GunTimelinePlayed";
    public const string BigBoss_IsPlayerAttacked = "BigBoss_IsPlayerAttacked";
    // Present and future enemy editors share one dictionary.
    public const string EnemyCountDictionary = "EnemyCountDictionary";

    // Achievements and their counters
    public const string AchievementFlag = "AchievementFlag";
    public const string CountSheep = "CountSheep";
    public const string CountBeef = "CountBeef";
    public const string CountDeerfy = "CountDeerfy";
    public const string CountGun = "CountGun";

    // DLC
    public const string DLCUnlock_Koala = "DLCUnlock_Koala";
    public const string DLCUnlock_Koala_Holo = "DLCUnlock_Koala_Holo";

    /// <summary>
    /// Disaster level B reached in this play; opens the enemy editor until the game quits. Not saved.
    /// </summary>
    public static bool IsReachedLV_B { get; set; }

    /// <summary>
    /// Clears what lasts only for one play (called on quit).
    /// </summary>
    public static void ResetWhenQuit()
    {
        IsReachedLV_B = false;
    }
}
