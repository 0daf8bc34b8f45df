using UnityEngine;

/// <summary>
/// DLCの解説文、未開封の場合文言を表示し、
/// 解説文を再生、DLC解説文が終わったら通常の解説文を再生する。
/// </summary>
public class DLCTextObjects : UIAnimation {
  /// <summary>解説テキスト ロック時は表示しない</summary>
  [SerializeField] GameObject Title;
  /// <summary>解説テキスト ロック時は表示しない</summary>
  [SerializeField] GameObject Description;
  /// <summary>ロック時に表示するテキスト「未開封」</summary>
  [SerializeField] GameObject Description_Locked;

  /// <summary>
  /// DLCの解説文を 開封時なら表示し、そうでなければ未開封説明を表示する。
  /// </summary>
  /// <param name="IsUnlocked">DLCを開封しているなら真</param>
  public void SetActive_True(bool IsUnlocked) {
    // Exactly one of the unlocked text and the locked text is shown.
    SetActive(true);
    Title.SetActive(IsUnlocked);
    Description.SetActive(IsUnlocked);
    Description_Locked.SetActive(!IsUnlocked);
  }

  public void SetActive_False() {
    SetActive(false);
  }
}
