/*
 * Each frame, when the ResetObject button goes down, reloads the first currently loaded scene by
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// とにかくr押したら再起動するやつ
/// </summary>
public class ForcedReset : MonoBehaviour {
  private void Update() {
    if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("ResetObject")) {
      SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }
  }
}
