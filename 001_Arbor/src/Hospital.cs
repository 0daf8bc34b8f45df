/*
 * Runs the ending timeline. Start hides and locks the cursor, starts playback and reads from an
 * achievement flag whether skipping is allowed. The coroutine sets time scale to zero, enables the
 * Cinemachine brain and plays the timeline from the start. When the director stops, TimelinePlayed
 * restores both. Regaining focus during playback jumps to the end and starts the credits.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;
public class Hospital : UpdateFromEx
{
    [SerializeField] PlayableDirector ending;
    [SerializeField] GameObject       LoadBlack;
    [SerializeField] CreditScroller2  creditScroller;
    bool canSkip         = false;
    bool isTimelinePlaying = false;
    void Start()
    {
        Cursor.visible   = false;
        Cursor.lockState = CursorLockMode.Locked;
        PlayTimeline(ending);
        canSkip = SteamAchievements.Instance.AchievementFlag[4];
    }
    public override void UpdateMe()
    {
        if (!canSkip) { return; }
        if (InputUtility.GetButtonDown("Menu"))
        {
            SkipTimeline();
        }
    }

    void SkipTimeline()
    {
        // Playback only moves forward; once it is past this time, Menu has no effect.
        float StopTime = 38.333332f;
        if (ending.time < StopTime)
        {
            ending.time = StopTime;
        }
    }

    public void PlayTimeline(PlayableDirector playableDirector) => StartCoroutine(playTimeline(playableDirector));
    IEnumerator playTimeline(PlayableDirector playableDirector)
    {
        // Whatever director is passed, ending is reset and played; the argument only decides
        // whether the one-frame black flash and the BGM stop happen.
        if (playableDirector == ending)
        {
            LoadBlack.SetActive(true);
            yield return new WaitForEndOfFrame();
            LoadBlack.SetActive(false);
            BGMManager.StopBGM();
        }
        TimeScaleManager.ToZero();
        CinemachineBrainChanger.EnableCinemachineBrainOnTimeline();
        ending.time = 0;
        ending.Play();
        ending.stopped += TimelinePlayed;
        isTimelinePlaying = true;
    }
    void TimelinePlayed(PlayableDirector playableDirector)
    {
        // The flag makes the teardown run once, whether it is reached through the stopped event or
        // through AppFocusEvent.
        if (isTimelinePlaying)
        {
            TimeScaleManager.ToOne();
            playableDirector.stopped -= TimelinePlayed;
            CinemachineBrainChanger.DisableCinemachineBrainOnTimeline();
            isTimelinePlaying = false;
        }
    }

    public void AppFocusEvent(bool hasFocus)
    {
        if (hasFocus &&isTimelinePlaying)
        {
            ending.time = ending.duration - 0.1f;
            TimelinePlayed(ending);
            creditScroller.StartCreditSuspendingHospital();
        }

    }
}
