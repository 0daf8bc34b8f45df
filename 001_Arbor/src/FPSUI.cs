/*
 * Counts frames and, once at least half a second of real time has passed since the last reading,
 * shows the average frame rate and starts a new count.
 */
using TMPro;
using UnityEngine;
/// <summary>
///     fps計測中...
/// </summary>
[RequireComponent(typeof(TextMeshProUGUI))]
public class FPSUI : UpdateFromEx
{
    TextMeshProUGUI _fpsText;
    TextMeshProUGUI FPSText
    {
        get
        {
            if (!_fpsText) { _fpsText = GetComponent<TextMeshProUGUI>(); }
            return _fpsText;
        }
    }
    int frameCount;
    float preTime;
    void Awake() => order = 1;
    void Start()
    {
        frameCount           = 0;
        preTime              = 0f;
    }
    public override void UpdateMe()
    {
        frameCount++;
        // realtimeSinceStartup ignores time scale, and the first reading measures from startup
        // because preTime starts at zero.
        float time = Time.realtimeSinceStartup - preTime;
        if (time >= 0.5f)
        {
            // Example: 30 frames over 0.5 s gives 60, shown as FPS:60.00.
            float fps = frameCount / time;
            FPSText.text = "FPS:" + fps.ToString("F");
            frameCount   = 0;
            preTime      = Time.realtimeSinceStartup;
        }
    }

}
