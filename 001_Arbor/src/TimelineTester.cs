/*
 * When DEEEERSetting.IsDebug is true, the T key toggles the PlayableDirector: a nonzero time
 * rewinds and stops it, and a zero time rewinds and plays it. Otherwise the component disables
 * itself at Start.
 */
using UnityEngine;

using UnityEngine.Playables;

public class TimelineTester : MonoBehaviour
{
    PlayableDirector director;

    private void Start()
    {
        if (!ScriptableObjectManager.DEEEERSetting.IsDebug) { enabled = false; }

        director = GetComponent<PlayableDirector>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            if (director.time != 0) {

                print("TL終了");

                director.time = 0;
                director.Stop();
                return;
            }


            print("TL再生");
            director.time = 0;

            director.Play();
        }
    }
}
