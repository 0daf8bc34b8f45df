/*
 * Inspector-callable wrappers around BGMManager, with the disaster level chosen on this component.
 */
using UnityEngine;

/// <summary>
/// 再生可能なBGM。
/// </summary>
public class PlayableBGMController : MonoBehaviour
{
    /// <summary>
    /// ボスモード有りすけか。
    /// </summary>
    [SerializeField]
    private DisasterLevel disasterLevel;

    /// <summary>
    /// Instance methods, so a UnityEvent or button can call them from the Inspector.
    /// </summary>
    public void PlayBGM()
    {
        BGMManager.PlayBGM(disasterLevel);
    }
    public void StopBGM()
    {
        BGMManager.StopBGM();
    }
    public void ResumeBGM()
    {
        BGMManager.ResumeBGM();
    }
}
