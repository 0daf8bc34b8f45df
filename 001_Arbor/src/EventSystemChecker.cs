/*
 * On Awake, creates an EventSystem with a StandaloneInputModule when the scene has none, so UI
 * input still works in scenes that lack one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// シーン内にEventSystemが無い場合に生成する
/// </summary>
public class EventSystemChecker : MonoBehaviour {
  private void Awake() {
    //EventSystemがシーン内になかった場合代替のEventSystemを使用する。
    if (FindObjectOfType<EventSystem>() == false) {
      GameObject eventSystem = new GameObject("EventSystem");
      eventSystem.AddComponent<EventSystem>();
      //加えて、入力を認証するコンポーメントを追加する。
      var standardInputModule = eventSystem.AddComponent<StandaloneInputModule>();

      //このコンポーメントを起動しないことでマウス位置判定を停止することができるため、ここで活性化処理を常時行う。
      standardInputModule.forceModuleActive = true;
    }
  }
}
