/*
 * Turns three child objects on or off so one achievement cell shows as unlocked, locked or hidden
 * secret, depending on the two flags passed to Activate.
 */
using UnityEngine;

/// <summary>
/// 実績一覧の1マス。取得済みなら中身を見せ、未取得の隠し実績は中身を伏せる。
/// </summary>
public class AchievementsUGUI : MonoBehaviour
{
    /// <summary>
    /// 取得済みの表示。
    /// </summary>
    [SerializeField] GameObject unlockedObject;
    /// <summary>
    /// 未取得の表示。
    /// </summary>
    [SerializeField] GameObject lockedObject;
    /// <summary>
    /// 未取得の隠し実績の表示（「？？？」）。
    /// </summary>
    [SerializeField] GameObject secretObject;

    public void Activate(bool unlocked, bool secret)
    {
        if (unlockedObject) unlockedObject.SetActive(unlocked);
        // When unlocked is true, this view and the secret view both go off, whatever secret is.
        if (lockedObject) lockedObject.SetActive(!unlocked && !secret);
        if (secretObject) secretObject.SetActive(!unlocked && secret);
    }
}
