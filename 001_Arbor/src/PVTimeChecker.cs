/*
 * Counts real time since the last input and loads the PV scene after 60 seconds without input. Any
 * stick movement or key or button press resets the countdown, and the optional text shows the
 * seconds left.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PVに遷移するまでの時間を検知する。
/// </summary>
public class PVTimeChecker : UpdateFromEx
{
    /// <summary>
    /// PVに遷移するまでの時間。
    /// </summary>
    private float loadPVTime = 60;

    /// <summary>
    /// 最終入力時間。
    /// </summary>
    private float lastInputTime;

    /// <summary>
    /// このシーンが起動した時間。
    /// </summary>
    private float sceneStartedTime;

    /// <summary>
    /// 残り時間を表示するテキスト。
    /// </summary>
    [SerializeField]
    private Text pvRemainingTimeText = default;

    private bool isSceneChanging = false;


    private void Start()
    {
        // realtimeSinceStartup does not depend on Time.timeScale, so the countdown still runs
        // while the game is paused or slowed.
        lastInputTime = Time.realtimeSinceStartup;
        sceneStartedTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 毎フレーム
    /// </summary>
    public override void UpdateMe()
    {
        Check_PVTime();
    }

    /// <summary>
    /// PVに遷移する時間になっているか。
    /// </summary>
    /// <returns>遷移する時間ならtrue</returns>
    private bool Check_PVTime()
    {
        // シーン遷移中は。
        if (isSceneChanging) return false;

        // キーボードが押されていたら。
        if (InputUtility.RightStick != Vector2.zero || 
            (Vector2)InputUtility.ActiveDevice.RightStick != Vector2.zero ||
            Input.anyKey ||
            InputUtility.ActiveDevice.AnyButtonIsPressed)
        {
            lastInputTime = Time.realtimeSinceStartup;
        }

        // Seconds left before the video. For example, 45 seconds after the last input this gives
        // 15.
        float timeCount = loadPVTime - (Time.realtimeSinceStartup - lastInputTime);

        // PVを読み込んでいい時間になったら
        if (timeCount <= 0)
        {
            // Set first, so later calls return straight away and the scene load is requested only
            // once.
            isSceneChanging = true;
            print($"指定秒数経過の為PV再生");
            SceneChanger.Load("PV Scene");
            return true;
        }
        // 残り時間を表示できる状態であれば。
        if (pvRemainingTimeText)
        {
            // Written as an unformatted float, so fractions of a second are shown too.
            pvRemainingTimeText.text = $"{timeCount}";
        }
        return false;
    }
}
