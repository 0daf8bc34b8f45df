/*
 * Applies screen resolutions from the Constant data's Resolutions list and cycles through them.
 * Every result is limited to an aspect ratio between 16:10 and 16:9. All paths end in Resize,
 * which also runs once at Start on the current screen size.
 */
using UnityEngine;

public class ScreenManager : UpdateFromEx
{
    void Start()
    {
        Resize();
    }

    public static string ResolutionText(int index)
    {
        // An index outside the list shows the monitor's current resolution instead.
        if (!Exists(index))
        {
            return Screen.currentResolution.width + " X " + Screen.currentResolution.height;
        }

        var size = ScriptableObjectManager.Constant.Resolutions[index];

        return size.x + " X " + size.y;

    }

    public static int SetNextResolution(bool fullScreen, int currentIndex)
    {
        ++currentIndex;

        // Past the last entry, the index wraps back to 0.
        if (!Exists(currentIndex))
        {
            currentIndex = 0;
        }

        SetResolution(fullScreen, currentIndex);

        return currentIndex;
    }

    public static void SetResolution(bool fullScreen, int index)
    {
        if (!Exists(index))
        {
            // An invalid index falls back to full screen at the monitor's resolution.
            ScreenInit();
            return;
        }

        var size = ScriptableObjectManager.Constant.Resolutions[index];
        Resize(fullScreen, size.x, size.y);
    }

    private static bool Exists(int index)
    {
        return index >= 0 && index < ScriptableObjectManager.Constant.Resolutions.Length;
    }

    public static void ScreenInit()
    {
       Resize(true, Screen.currentResolution.width, Screen.currentResolution.height);
    }

    public static void FullScreen(bool active)
    {
        Resize(active, Screen.width, Screen.height);
    }

    public static void Resize()
    {
        Resize(Screen.fullScreen, Screen.width, Screen.height);
    }

    public static void Resize(bool fullScreen,  int width, int height)
    {
        // Aspect is clamped between 16:10 and 16:9.
        float minRatio = 16.0f / 10.0f;
        float maxRatio = 16.0f / 9.0f;

        Vector2Int res = new Vector2Int(width, height);

        if (!fullScreen)
        {
            // In windowed mode, the size is first capped at the monitor's resolution.
            res.x = Mathf.Min(res.x, Screen.currentResolution.width);
            res.y = Mathf.Min(res.y, Screen.currentResolution.height);
        }

        float aspect = res.x / (float)res.y;


        // Too wide, so the width is cut: 2560x1080 (aspect 2.37) becomes 1920x1080.
        if (aspect > maxRatio)
        {
            res.x = (int)(res.y * maxRatio);
        }

        // Too tall, so the height is cut: 1280x1024 (aspect 1.25) becomes 1280x800.
        if (aspect < minRatio)
        {
            res.y = (int)(res.x / minRatio);
        }

        Screen.SetResolution(res.x, res.y, fullScreen);
    }
}
