/*
 * Selectable menu entry that edits one setting: Setup picks the setting and points ds at the
 * shared SettingsManager.DSettings, then each UpdateInput call reads the Jump button, left stick
 * or OK input for the entry's input kind, updates the toggle, slider or text, and writes the value
 * back into ds. Until Setup runs, ds is a private new Settings that nothing else reads.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingButton : SelectableButton
{
    Settings ds = new Settings();

    private SettingType settingType;
    enum SettingInputType
    {
        Other = -1,
        Toggle,Slider,Text
    }
    [SerializeField]
    private SettingInputType settingInputType;

    [SerializeField]
    public Toggle toggle;
    [SerializeField]
    public Slider slider;
    [SerializeField]
    public TextMeshProUGUI text;

    public void Setup(SettingType st)
    {
        settingType = st;
        ds = SettingsManager.DSettings;
    }

    public override void UpdateInput()
    {
        base.UpdateInput();

        if (settingInputType == SettingInputType.Toggle)
        {
            if (InputUtility.GetButtonDown("Jump"))
            {
                toggle.isOn = !toggle.isOn;   
            }

            // The toggle value is written into ds on every call, not just when Jump was pressed,
            // so changes made to the toggle by other means are picked up too.
            if (settingType == SettingType.CameraInverse_X)
            {
                ds.CameraInverse_X = toggle.isOn;
            }

            else if (settingType == SettingType.CameraInverse_Y)
            {
                ds.CameraInverse_Y = toggle.isOn;
            }else if (settingType == SettingType.Vibration)
            {
                ds.Vibration = toggle.isOn;
            }
            else if (settingType == SettingType.FullScreen)
            {
                FullScreenMode();
            }
            else if (settingType == SettingType.WaterReflection)
            {
                ds.WaterReflection = toggle.isOn;
            }
            else if (settingType == SettingType.LowLoadMode)
            {
                ds.LowLoadMode = toggle.isOn;
            }
        }

        if (settingInputType == SettingInputType.Slider)
        {
            // Each stick press moves a tenth of the range: a 0 to 1 slider steps by 0.1, and the
            // Slider clamps the result to its range.
            float step = (slider.maxValue - slider.minValue) / 10;

            if (StickInputManager.IsPressed_LeftStick_Left)
            {
                slider.value -= step;
            }
            if (StickInputManager.IsPressed_LeftStick_Right)
            {
                slider.value += step;
            }

            if (settingType == SettingType.CameraSpeed)
            {
                ds.CameraSpeed = slider.value;
            }
            else if (settingType == SettingType.Volume)
            {
                ds.Volume = slider.value;
            }
            else if (settingType == SettingType.Volume_BGM)
            {
                ds.Volume_BGM = slider.value;
            }
            else if (settingType == SettingType.Volume_SE)
            {
                ds.Volume_SE = slider.value;
            }
            else if (settingType == SettingType.CameraDistance)
            {
                ds.CameraDistance = slider.value;
            }
        }

        if (settingInputType == SettingInputType.Text)
        {
            if (InputUtility.GetButtonDown_OK(IsPointerIn))
            {
                if (settingType == SettingType.Language)
                {
                    int i = ds.Language;
                    i++;
                    if (i < 0) i = LanguageUtility.LanguageList.Count - 1;
                    // Cycles forward with wrap: with three languages, index 2 becomes 3 and then
                    // 0.
                    if (i > LanguageUtility.LanguageList.Count - 1) i = 0;

                    ds.Language = i;
                    LanguageUtility.SetLanguage(i);
                }
                if (settingType == SettingType.ResolutionIndex)
                {
                    // ScreenManager picks the next resolution index for the current full-screen
                    // state, and the label is refreshed from the returned index.
                    ds.ResoIndex = ScreenManager.SetNextResolution(ds.FullScreen, ds.ResoIndex);
                    text.text = ScreenManager.ResolutionText(ds.ResoIndex);
                }
            }
        }

    }

    public void FullScreenMode()
    {
        // Only a real change is applied, because this runs on every UpdateInput call and would
        // otherwise switch the screen mode each time.
        if (ds.FullScreen != toggle.isOn)
        {
            ds.FullScreen = toggle.isOn;
            ScreenManager.FullScreen(toggle.isOn);
        }
    }
}
