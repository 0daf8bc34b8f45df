/*
 * Shows either a closed box or its revealed item, depending on whether the configured equipment or
 * zone passes DLCUnlockChecker. DLCParent.UnlockCheck calls this for each box.
 */
using UnityEngine;

/// <summary>
/// 開封条件
/// </summary>
public class DLCSecretBox : MonoBehaviour {
  [SerializeField] GameObject box;
  [SerializeField] GameObject item;
  [SerializeField] DEquipType equipType;
  [SerializeField] ZoneType zoneType;

  /// <summary>
  /// 解放条件確認
  /// </summary>
  public void UnlockCheck() {
    // Equipment is checked before zone, and None skips a check. The checker returns true for types
    // it does not list.
    if (equipType != DEquipType.None && DLCUnlockChecker.IsUnlocked(equipType)) {
      //箱停止処理
      Open();
      return;
    }
    if (zoneType != ZoneType.None && DLCUnlockChecker.IsUnlocked(zoneType)) {
      //箱停止処理
      Open();
      return;
    }

    Close();
  }

  /// <summary>
  /// 開きます
  /// </summary>
  public void Open() {
    // Both objects are null-checked, so either may be left unassigned.
    if (box) box.SetActive(false);
    if (item) item.SetActive(true);
  }

  /// <summary>
  /// 閉じます
  /// </summary>
  void Close() {
    if (box) box.SetActive(true);
    if (item) item.SetActive(false);
  }
}
