/// <summary>
/// 外部からDLCアンロック確認できるやつ
/// </summary>
public class DLCUnlockChecker {
  /// <summary>
  /// Koala beam unlocks come from save data, defaulting to false. Gatling gun and chainsaw read
  /// achievement flags by index. Any type not listed counts as unlocked.
  /// </summary>
  public static bool IsUnlocked(DEquipType eType) {
    switch (eType) {
      case DEquipType.DLC_KoalaBeam:
        return SaveDataManager.Instance.Load(SaveKeyUtility.DLCUnlock_Koala, false);
      case DEquipType.DLC_KoalaBeam_Holo:
        return SaveDataManager.Instance.Load(SaveKeyUtility.DLCUnlock_Koala_Holo, false);
      case DEquipType.DLC_GatlingGun:
        return SteamAchievements.Instance.AchievementFlag[3];
      case DEquipType.DLC_Chainsaw:
        return SteamAchievements.Instance.AchievementFlag[6];
    }

    return true;
  }

  /// <summary>
  /// Same fall-through to true. The You and Giraffe skins both read achievement index 4.
  /// </summary>
  public static bool IsUnlocked(ZoneType zType) {
    switch (zType) {
      case ZoneType.DLC_Skin_Bear:
        return SteamAchievements.Instance.AchievementFlag[7];
      case ZoneType.DLC_Skin_You:
        return SteamAchievements.Instance.AchievementFlag[4];
      case ZoneType.DLC_Skin_Giraffe:
        return SteamAchievements.Instance.AchievementFlag[4];
    }

    return true;
  }
}
