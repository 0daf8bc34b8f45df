/*
 * Quits the application when Quit is called; the editor ignores this.
 */
using UnityEngine;

public class GameQuit : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
