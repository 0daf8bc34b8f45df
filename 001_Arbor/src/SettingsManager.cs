/*
 * Holds the player's Settings object. It is loaded lazily from save data on first access and
 * initialised from the system language when the stored copy was never set up. ApplySettings pushes
 * the values into the language, audio volumes, camera distance, fragment count, water reflection,
 * projector and screen resolution. Save writes the object back under the settings key. Assigning
 * DSettings saves at once, and Update re-applies the resolution whenever the window's aspect ratio
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : SingletonSerializedMonoBehaviour<SettingsManager>
{
    /// <summary>
    /// Cache behind DSettings. It stays null until the first read, and ReloadSettings replaces it.
    /// </summary>
    private Settings dSettings;
    public static Settings DSettings
    {
        get
        {
            if (Instance == false)
            {
                Debug.Log("SettingsManagerない");
                return null;
            }

            // Data is loaded only once; later reads return the cached object.
            if (Instance.dSettings == null)
            {
                Instance.dSettings = SaveDataManager.Instance.Load<Settings>(SaveKeyUtility.SettingsKey, new Settings());

                // A loaded copy whose Inithialized flag is false gets Init, which picks the
                // language and sets the flag, so later loads keep the stored language.
                if (Instance.dSettings.Inithialized == false)
                {
                    Instance.dSettings.Init();
                }
                else
                {
                    print("データがあった");
                }

                Debug.Log("Load Settings");
            }

            return Instance.dSettings;
        }
        set
        {
            if (Instance == false)
            {
                Debug.Log("SettingsManagerない");
            }
            Instance.dSettings = value;

            // Every assignment is written to save data at once, which Reset relies on.
            Save();
        }
    }

    [SerializeField] private I2.Loc.LanguageSource source;

    private float currentAspectRate;

    private void Start()
    {
        UpdateTranslation();
        ApplySettings();
        // The ratio is recorded after ApplySettings, so Update reacts only to later window
        // changes.
        currentAspectRate = (float)Screen.width / (float)Screen.height;
    }

    private void Update()
    {
        // Approximately ignores float noise. At 1920x1080 the ratio stays about 1.778, while a
        // switch to 1280x1024 gives 1.25 and re-applies the resolution.
        if(Mathf.Approximately(currentAspectRate, (float)Screen.width / (float)Screen.height) == false)
        {
            currentAspectRate = (float)Screen.width / (float)Screen.height;
            ScreenResolutionSet();
        }
    }

    public void UpdateTranslation()
    {
        source.Import_Google(false);
    }

    public static void Reset()
    {
        int last = DSettings.Language;
        // Only the language survives. Every other field returns to its initializer, and
        // Inithialized is true so that Init won't replace the kept language on the next load.
        DSettings = new Settings { Inithialized = true, Language = last };

        ApplySettings();
    }

    public static void ApplySettings()
    {
        LanguageUtility.SetLanguage(DSettings.Language);
        AudioListener.volume = DSettings.Volume;
        SoundManager.VolumeChange(ConstantScriptable.Sound_BGM, DSettings.Volume_BGM);
        SoundManager.VolumeChange(ConstantScriptable.Sound_SE, DSettings.Volume_SE);
        // The timeline SE channel follows the SE setting too. VolumeChange maps each 0–1 value to
        // mixer decibels.
        SoundManager.VolumeChange(ConstantScriptable.Sound_SE_Timeline, DSettings.Volume_SE);

        if (DeeeerManager.Instance)
        {
            DeeeerManager.Instance.CameraShakeScript.cameraDistance = DSettings.CameraDistance;
            CinemachineBrainChanger.EnableCinemachineBrain();
        }

        if (Exploder.Utils.ExploderSingleton.Instance)
        {
            print("ExploderSingleton");

            // Low-load mode cuts the target fragment count from 10 to 2.
            if (DSettings.LowLoadMode)
            {
                Exploder.Utils.ExploderSingleton.Instance.TargetFragments = 2;
            }
            else
            {
                Exploder.Utils.ExploderSingleton.Instance.TargetFragments = 10;
            }
        }

        if (WaterReflection.Instance)
        {
            print("WaterReflection");

            // Water reflection follows LowLoadMode here, so it is on only when low-load mode is
            // off.
            WaterReflection.Instance.IsEnabled = DSettings.LowLoadMode == false;
        }

        if (DeeeerManager.Instance)
        {
            print("DeeeerManager");
            DeeeerManager.Instance.ProjectorScript.enabled = DSettings.LowLoadMode == false;
        }

        ScreenResolutionSet();
    }

    private static void ScreenResolutionSet()
    {
        // A negative index, such as the default -1, goes to ScreenInit. Zero or more selects that
        // resolution with the fullscreen flag.
        int resolutionIndex = DSettings.ResoIndex;

        if (resolutionIndex >= 0)
        {
            ScreenManager.SetResolution(DSettings.FullScreen, resolutionIndex);
        }
        else
        {
            ScreenManager.ScreenInit();
        }
    }

    public static void Save()
    {
        Debug.Log("Save Settings");
        SaveDataManager.Instance.Save(SaveKeyUtility.SettingsKey, DSettings);
    }

    public static void ReloadSettings()
    {
        // Without an instance this does nothing. Otherwise it discards the cached copy, reads the
        // saved one again and applies it.
        if (Instance)
        {
            Instance.dSettings = SaveDataManager.Instance.Load<Settings>(SaveKeyUtility.SettingsKey, new Settings());

            if (Instance.dSettings.Inithialized == false)
            {
                Instance.dSettings.Init();
            }

            ApplySettings();
        }
    }
}

/// <summary>
/// Field initializers are the defaults that Reset returns to. The Range attributes only bound
/// inspector sliders, not values set from code.
/// </summary>
[System.Serializable]
public class Settings
{
    /// <summary>
    /// Stays false until Init runs or Reset builds a new object.
    /// </summary>
    public bool Inithialized = false;

    [Range(0.5f, 10)] public float CameraSpeed = 5;
    public bool CameraInverse_X = false;
    public bool CameraInverse_Y = false;

    public int Language;

    [Range(0f, 1)] public float Volume = 1;
    [Range(0f, 1)] public float Volume_BGM = 1;
    [Range(0f, 1)] public float Volume_SE = 0.8f;
    public bool Vibration = true;

    // 解像度
    public int ResoIndex = -1;
    public bool FullScreen = true;

    public float CameraDistance = 0;

    public bool WaterReflection = true;

    public bool LowLoadMode = false;

    public void Init()
    {
        Inithialized = true;

        // The checks run one after another, each for a different language. A system language not
        // listed leaves Language as it was, which is 0 for a fresh object.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            Language = 0;
        }
        if (Application.systemLanguage == SystemLanguage.English)
        {
            Language = 1;
        }
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            Language = 2;
        }
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            Language = 3;
        }
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            Language = 4;
        }
        if (Application.systemLanguage == SystemLanguage.Italian)
        {
            Language = 5;
        }
        if (Application.systemLanguage == SystemLanguage.French)
        {
            Language = 6;
        }
        if (Application.systemLanguage == SystemLanguage.German)
        {
            Language = 7;
        }
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            Language = 8;
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            Language = 9;
        }
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            Language = 10;
        }

        Debug.Log("初期Language : " + Language);
    }
}
