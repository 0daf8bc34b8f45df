/*
 * Drives the settings screen. Opening it hides the other menus and the title panel, stops time and
 * fills every row from the stored settings. Closing it applies and saves those settings and
 * restarts time. The screen has a menu button group and a contents button group, and
 * ChangeSettings swaps between them together with two cover objects. Rows are kept in a dictionary
 * keyed by SettingType and are redrawn by ApplySettings_GUI, which Reset also calls after
 * restoring the defaults.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Setting rows in menu order. The numbers follow the order the settings were added (as in
/// Settings), not the declared order.
/// </summary>
public enum SettingType
{
    Language = 3,
    Volume = 4,
    Volume_BGM = 5,
    Volume_SE = 6,
    CameraSpeed = 0,
    CameraInverse_X = 1,
    CameraInverse_Y = 2,
    CameraDistance = 10,
    Vibration = 7,
    ResolutionIndex = 8,
    FullScreen = 9,
    WaterReflection = 11,
    LowLoadMode = 12,
}

public class SettingsGUIManager : SingletonSerializedMonoBehaviour<SettingsGUIManager>
{
    /// <summary>
    /// One row per SettingType. ApplySettings_GUI indexes this for every enum value, so a missing
    /// key throws.
    /// </summary>
    [SerializeField]
    private Dictionary<SettingType, SettingButton> SettingButtonDictionary = 
        new Dictionary<SettingType, SettingButton>();

    [SerializeField]
    private CanvasGroup CanvasGroup;

    [SerializeField]
    private SelectableButtonGroup SettingMenuGroup;

    [SerializeField]
    private SelectableButtonGroup SettingContentsGroup;

    public static bool IsOpen
    {
        get
        {
            // Unity's object comparison makes a destroyed or absent manager read as closed.
            if(Instance == false)
            {
                return false;
            }

            // The screen counts as open while either of its two groups is active.
            return Instance.SettingMenuGroup.IsOpen 
                || Instance.SettingContentsGroup.IsOpen;
        }
    }

    [Header("SettingTypeと対応させて設定する。enumの順番と数字の割り振りが違うので注意。")]
    [SerializeField]
    private SettingButton[] SettingButtonList;

    [SerializeField] private GameObject settingCover;
    [SerializeField] private GameObject settingButtonCover;

    private void Start()
    {
        // The screen starts hidden with both groups off, so IsOpen stays false until
        // DoSettings(true).
        SetActiveCanvasGroup(false);

        SettingMenuGroup.SetActive(false);
        SettingContentsGroup.SetActive(false);
    }

    public void DoSettings(bool open)
    {
        // Each other manager is touched only if its instance exists, so the method works in scenes
        // that lack some of them.
        if (SpaceManager.Instance)
        {
            SpaceManager.Instance.DoMenu(open);
        }

        if (UIManager.Instance)
        {
            // The regular menu parents are hidden on both open and close.
            UIManager.Instance.MenuParent.SetActive(false);
        }

        if (MenuManagerWithoutUIManager.Instance)
        {
            MenuManagerWithoutUIManager.Instance.MenuParent.SetActive(false);
        }
        
        if(open && TitleManager.Instance)
        {
            TitleManager.Instance.panel_Title.SetActive(false);
        }

        if (open == false)
        {
            // On close, the edited values reach the game here. They are saved further down, after
            // time is restored.
            SettingsManager.ApplySettings();         
        }

        SetActiveCanvasGroup(open);
        // Opening always lands on the menu group, never on the contents group. Closing turns both
        // groups off.
        SettingContentsGroup.SetActive(false);
        SettingMenuGroup.SetActive(open);

        // The covers are put back to the menu-group state, the same state that
        // ChangeSettings(false) sets.
        settingCover.SetActive(true);
        settingButtonCover.SetActive(false);

        if (open)
        {
            // A zero time scale also makes SoundManager mute the SE mixer for as long as the
            // screen stays open.
            TimeScaleManager.ToZero();
        }
        else
        {
            TimeScaleManager.ToOne();
        }

        if (open)
        {
            ApplySettings_GUI();
        }
        else
        {
            SettingsManager.Save();
        }

        if (TitleManager.Instance)
        {
            if (open == false)
            {
                TitleManager.Instance.panel_Title.SetActive(true);
            }
            else
            {
                // On the title screen, the cursor is unlocked and shown while settings are open.
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }
    }

    public void ChangeSettings(bool isContents)
    {
        // Each branch runs only when the other group is the open one, so repeating a call in the
        // same direction does nothing.
        if(isContents && SettingMenuGroup.IsOpen)
        {
            SettingMenuGroup.SetActive(false);
            SettingContentsGroup.SetActive(true);

            settingCover.SetActive(false);
            settingButtonCover.SetActive(true);
        }
        else if(isContents == false && SettingContentsGroup.IsOpen)
        {
            SettingContentsGroup.SetActive(false);
            SettingMenuGroup.SetActive(true);

            settingCover.SetActive(true);
            settingButtonCover.SetActive(false);
        }
    }

    public void Reset()
    {
        print("Reset");
        // SettingsManager.Reset keeps the language, saves the defaults and applies them. The rows
        // are then redrawn from the new values.
        SettingsManager.Reset();
        ApplySettings_GUI();
    }


    public void ApplySettings_GUI()
    {
        print("ApplySettings_GUI");
        Settings settings = SettingsManager.DSettings;

        // Enum.GetValues returns the values sorted by number, so rows are filled from CameraSpeed
        // (0) up to LowLoadMode (12).
        foreach (SettingType settingType in Enum.GetValues(typeof(SettingType))) 
        {
            SettingButton settingButton = SettingButtonDictionary[settingType];
            settingButton.Setup(settingType);

            // Language has no case, so its row only gets Setup.
            switch (settingType)
            {
                case SettingType.CameraSpeed:
                    settingButton.slider.value = settings.CameraSpeed;
                    break;
                case SettingType.CameraInverse_X:
                    settingButton.toggle.isOn = settings.CameraInverse_X;
                    break;
                case SettingType.CameraInverse_Y:
                    settingButton.toggle.isOn = settings.CameraInverse_Y;
                    break;
                case SettingType.Volume:
                    settingButton.slider.value = settings.Volume;
                    break;
                case SettingType.Volume_BGM:
                    settingButton.slider.value = settings.Volume_BGM;
                    break;
                case SettingType.Volume_SE:
                    settingButton.slider.value = settings.Volume_SE;
                    break;
                case SettingType.Vibration:
                    settingButton.toggle.isOn = settings.Vibration;
                    break;
                case SettingType.ResolutionIndex:
                    // The resolution row shows text that ScreenManager builds from the stored
                    // index, which is -1 by default.
                    settingButton.text.text = ScreenManager.ResolutionText(settings.ResoIndex);
                    break;
                case SettingType.FullScreen:
                    settingButton.toggle.isOn = settings.FullScreen;
                    break;
                case SettingType.CameraDistance:
                    settingButton.slider.value = settings.CameraDistance;
                    break;
                case SettingType.WaterReflection:
                    settingButton.toggle.isOn = settings.WaterReflection;
                    break;
                case SettingType.LowLoadMode:
                    settingButton.toggle.isOn = settings.LowLoadMode;
                    break;
            }
        }
    }

    private void SetActiveCanvasGroup(bool isOpen)
    {
        // The active flag, alpha, interactable and raycast blocking all change together, so a
        // closed group is both invisible and ignores input.
        if (isOpen)
        {
            CanvasGroup.gameObject.SetActive(true);
            CanvasGroup.alpha = 1;
            CanvasGroup.interactable = true;
            CanvasGroup.blocksRaycasts = true;
        }
        else
        {
            CanvasGroup.gameObject.SetActive(false);
            CanvasGroup.alpha = 0;
            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;
        }
    }
}
