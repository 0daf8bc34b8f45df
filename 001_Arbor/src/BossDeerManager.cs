/*
 * Runs the boss deer's two one-shot timelines and shows the future deer's HP bar. Each
 * PlayTimeline_ call sets its played flag before playing, so a second call does nothing.
 * PlayTimeline pauses any other running timeline and then starts the new one from time zero, and
 * Dead pauses whichever timeline is current.
 */
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// ボスデリア戦。HP が半分になったら立ち上がり、0 になったら最後のタイムラインを流す（どちらも一度だけ）。
/// </summary>
public class BossDeerManager : SingletonSerializedMonoBehaviour<BossDeerManager>
{
    [SerializeField] PlayableDirector timeline_Stand;
    [SerializeField] PlayableDirector timeline_End;

    PlayableDirector currentTimeline;

    /// <summary>
    /// 立ち上がりを再生済みか。歩き方の分岐に使う（BossDeerWalkTransition）。
    /// </summary>
    public bool IsPlayed_Stand { get; private set; }
    bool isPlayed_End;

    /// <summary>
    /// 未来のシカの HP 表示。ボス扱いの敵は EnemyController が自分で表示する。
    /// </summary>
    public static void ChangedHP(int hp, bool isBoss)
    {
        if (!Instance || isBoss) return;

        // An hp of 0 or less hides the bar instead of showing it empty.
        if (hp <= 0)
        {
            BossHPManager.HideHealthBar();
        }
        else
        {
            BossHPManager.DisplayHealthBar(hp, EnemyType.Deer_Future);
        }
    }

    public static void PlayTimeline_Stand()
    {
        if (!Instance || Instance.IsPlayed_Stand) return;
        Instance.IsPlayed_Stand = true;
        Instance.PlayTimeline(Instance.timeline_Stand);
    }

    public static void PlayTimeline_End()
    {
        if (!Instance || Instance.isPlayed_End) return;
        Instance.isPlayed_End = true;
        Instance.PlayTimeline(Instance.timeline_End);
    }

    void PlayTimeline(PlayableDirector playableDirector)
    {
        if (!playableDirector) return;
        // 一撃で 0 になった時は、立ち上がりを止めて最後を流す
        if (currentTimeline && currentTimeline != playableDirector)
        {
            currentTimeline.Pause();
        }
        currentTimeline = playableDirector;
        // The timeline is rewound to zero here. The played flags keep the static calls from ever
        // starting the same timeline twice.
        currentTimeline.time = 0;
        currentTimeline.Play();
    }

    /// <summary>
    /// シカが死んだら流れているタイムラインを止める。
    /// </summary>
    public void Dead()
    {
        if (currentTimeline)
        {
            currentTimeline.Pause();
        }
    }
}
