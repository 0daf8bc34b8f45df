/*
 * Shows the window size and the monitor resolution, for example "1280:720" on one line and
 * "1920:1080" below it.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// スクリーンの値を画面に表示。
/// </summary>
[RequireComponent(typeof(TextMeshProUGUI))]
public class ScreenSizeUIText : UpdateFromEx
{
    private TextMeshProUGUI _TEXT;
    private TextMeshProUGUI TEXT
    {
        get
        {
            // Looks up the text component once and caches it for later calls.
            if (!_TEXT) _TEXT = GetComponent<TextMeshProUGUI>();
            return _TEXT;
        }
    }

    /// <summary>
    /// Rebuilds the whole string on every call, so the numbers follow window resizes.
    /// </summary>
    public override void UpdateMe()
    {
        TEXT.text = Screen.width.ToString() + ":" + Screen.height.ToString() + "\n" +
            Screen.currentResolution.width.ToString() + ":" + Screen.currentResolution.height.ToString();
    }
}
