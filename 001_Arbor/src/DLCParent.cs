/*
 * Scene singleton that gates DLC content and shares music control between the dolphin and tornado
 * groups. Start first clears both groups, then either shows the induction screen and hides the
 * ship when DLC 1 is locked, or shows and sets up the ship and refreshes every secret box.
 * Activating either group plays DLC music with a flag that is true only while both are active.
 * Deactivating either goes through DLCBattleEndCheck.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DLC全親
/// </summary>
public class DLCParent : SingletonMonoBehaviour<DLCParent> {
  /// <summary>DLCを解放してください画面</summary>
  [SerializeField] GameObject induction;
  /// <summary>船トランスフォーム</summary>
  [SerializeField] public DLCShip Ship;
  [SerializeField] List<DLCSecretBox> SecretBoxes;

  [SerializeField] GameObject dolphinParent;
  [SerializeField] GameObject tornadeParent;

  bool dolphinActive = false;
  bool tornadeActive = false;

  void Start() {
    // Both flags start false, so these calls reach DLCBattleEndCheck and stop the DLC music before
    // anything is shown.
    DolphinAcitve(false);
    TornadeActive(false, false);

    bool unlocked = DLCManager.Instance.IsDLCUnlocked(1);
    if (unlocked == false) {
      //DLC未購入時はおすすめ画面表示(プレイ不可)
      //DLC購入時は船が行ったり来たりしコンテンツを開放する。
      induction.SetActive(true);
      Ship.gameObject.SetActive(false);
    } else {
      induction.SetActive(false);
      Ship.gameObject.SetActive(true);
      Ship.Setup();

      UnlockCheck();
    }
  }

  /// <summary>
  /// スキンとか武器のアンロック確認
  /// </summary>
  public static void UnlockCheck() {
    // Uses Unity's implicit bool, so a missing or destroyed instance makes this static call a
    // no-op and it is safe to call from anywhere.
    if (DLCParent.Instance == false) return;

    foreach (var item in DLCParent.Instance.SecretBoxes) {
      item.UnlockCheck();
    }
  }

  /// <summary>
  /// イルカ
  /// </summary>
  public void DolphinAcitve(bool active) {
    dolphinActive = active;
    dolphinParent.SetActive(active);
    if (active) {
      BGMManager.PlayDLC(dolphinActive && tornadeActive);
    } else {
      DLCBattleEndCheck();
    }
  }

  /// <summary>
  /// 竜巻
  /// </summary>
  public void TornadeActive(bool active, bool isDead = false) {
    tornadeActive = active;
    // When the tornado dies (isDead true), only the flag is cleared and its parent object stays
    // active.
    if (isDead == false) {
      tornadeParent.SetActive(active);
    }
    if (active) {
      BGMManager.PlayDLC(dolphinActive && tornadeActive);
    } else {
      DLCBattleEndCheck();
    }
  }

  /// <summary>
  /// イルカ死亡
  /// </summary>
  public void DieDolphin() {
    DolphinAcitve(false);
  }
  /// <summary>
  /// 竜巻死亡
  /// </summary>
  public void DieTornade() {
    TornadeActive(false, true);
  }

  //DLC武器利用時にシーンチェックを行い、戦闘が終わったらBGM終了
  void DLCBattleEndCheck() {
    // Nothing changes while both groups are still active.
    if (dolphinActive && tornadeActive) {
      //どちらもアクティブ
      return;
    }

    //どちらも非アクティブ
    if (dolphinActive == false && tornadeActive == false) {
      // Neither group is active, so the DLC music stops.
      BGMManager.StopDLC();
    } else {
      // Exactly one group remains, so DLC music keeps playing with the both-active flag false.
      BGMManager.PlayDLC(false, true);
    }
  }
}
