/*
 * Clicking this UI element reloads the first currently loaded scene by name, replacing all loaded
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelReset : MonoBehaviour,  IPointerClickHandler
{
    public void OnPointerClick(PointerEventData data)
    {
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
