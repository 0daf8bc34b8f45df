using UnityEngine;

/// <summary>
/// OneAxisInputControlに機能を拡張する。
/// </summary>
public static class OneAxisInputControlExt
{
    /// <summary>
    /// 一定値以下から以上に立ち上がる瞬間を検知。WasPressedの拡張。
    /// </summary>
    /// <param name="self"></param>
    /// <param name="value">一定値</param>
    /// <returns></returns>
    public static bool IsDown(this InControl.OneAxisInputControl self, float value = 0.5f)
    {
        // Down only on the frame the value reaches the threshold from below, so a value held
        // exactly at the threshold counts once.
        return (value <= self.Value && self.LastValue < value);
    }
}
