/*
 * Plays city cutscenes one at a time, looked up by PlayableType or by disaster level. Starting one
 * sets the time scale to zero, puts the Cinemachine brain on unscaled time and subscribes
 * TimelinePlayed to the director's stopped event. That handler, Dead and a newer timeline each
 * unsubscribe, so only the current director restores time. SkipTimeline jumps near the end instead
 * of stopping, so the usual stopped path runs, and after Dead no timeline starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// 街のカットシーン（タイムライン）。
/// 再生中は時間を止めてタイムライン用のカメラにし、メニューボタンでスキップできる（DInputManager）。
/// </summary>
public class CityTimelineManager : SingletonSerializedMonoBehaviour<CityTimelineManager>
{
    [SerializeField]
    private Dictionary<PlayableType, PlayableDirector> Timelines = new Dictionary<PlayableType, PlayableDirector>();

    /// <summary>
    /// 災害レベルが上がった時のタイムライン。
    /// </summary>
    [SerializeField]
    private Dictionary<DisasterLevel, PlayableDirector> DisasterTimelines = new Dictionary<DisasterLevel, PlayableDirector>();

    /// <summary>
    /// AKIRA のタイムラインが終わったら乗る乗り物（VehicleChanger が入れる）。
    /// </summary>
    public VehicleChanger CurrentVehicle { get; set; }

    PlayableDirector currentTimeline;

    /// <summary>
    /// 死んだ後はタイムラインを再生しない。
    /// </summary>
    bool isDead;

    private void OnDisable()
    {
        if (currentTimeline)
        {
            // This unsubscribes so that a director outliving this object does not call back into
            // it.
            currentTimeline.stopped -= TimelinePlayed;
        }
    }

    public void PlayTimeline(PlayableType playableType)
    {
        PlayableDirector playableDirector;
        // A type or level with no director in the dictionary is ignored.
        if (Timelines.TryGetValue(playableType, out playableDirector))
        {
            PlayTimeline(playableDirector);
        }
    }

    public void PlayTimeline(DisasterLevel currentDisasterLV)
    {
        PlayableDirector playableDirector;
        if (DisasterTimelines.TryGetValue(currentDisasterLV, out playableDirector))
        {
            PlayTimeline(playableDirector);
        }
    }

    void PlayTimeline(PlayableDirector playableDirector)
    {
        if (!playableDirector || isDead) return;

        // 再生中のものがあれば、後から来たものに切り替える
        if (currentTimeline)
        {
            // The replaced director keeps playing but no longer restores time when it stops.
            currentTimeline.stopped -= TimelinePlayed;
        }

        // 再生中はゲームの時間を止める
        TimeScaleManager.ToZero();
        CinemachineBrainChanger.EnableCinemachineBrainOnTimeline();
        currentTimeline = playableDirector;
        currentTimeline.time = 0;
        currentTimeline.Play();
        currentTimeline.stopped += TimelinePlayed;
    }

    void TimelinePlayed(PlayableDirector playableDirector)
    {
        playableDirector.stopped -= TimelinePlayed;
        if (playableDirector != currentTimeline) return;

        currentTimeline = null;
        CinemachineBrainChanger.DisableCinemachineBrainOnTimeline();
        TimeScaleManager.ToOne();

        // AKIRA は乗るところまでがタイムライン。終わったら実際に乗せる
        PlayableDirector akira;
        // The vehicle is cleared before RideOnly, so the ride happens once, and only when the
        // finished director is the AKIRA one.
        if (CurrentVehicle && Timelines.TryGetValue(PlayableType.AKIRA, out akira) && akira == playableDirector)
        {
            VehicleChanger vehicle = CurrentVehicle;
            CurrentVehicle = null;
            vehicle.RideOnly();
        }
    }

    public bool IsTimelinePlaying()
    {
        // This is true while a director is current. It is cleared when that director stops or on
        // Dead.
        return currentTimeline;
    }

    public void SkipTimeline()
    {
        if (!IsTimelinePlaying()) return;

        // 宇宙の最後は、実績（Stop）を持っていないとスキップできない
        PlayableDirector spaceEnd;
        if (Timelines.TryGetValue(PlayableType.SpaceEnd, out spaceEnd) && spaceEnd == currentTimeline
            && SpaceManager.Instance && SpaceManager.Instance.CantSkip)
        {
            return;
        }

        // 止めずに最後の直前に飛ばすので、stopped はいつも通り呼ばれる
        currentTimeline.time = currentTimeline.duration - 0.1f;
    }

    /// <summary>
    /// シカが死んだ。再生中のタイムラインは止めて、時間を戻す。
    /// </summary>
    public void Dead()
    {
        isDead = true;
        if (!currentTimeline) return;

        currentTimeline.stopped -= TimelinePlayed;
        currentTimeline.Pause();
        currentTimeline = null;
        CinemachineBrainChanger.DisableCinemachineBrainOnTimeline();
        TimeScaleManager.ToOne();
    }
}
