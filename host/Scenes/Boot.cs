using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Cinemachine;

/// <summary>
/// Boot: the manager container, the loading scene, the title, the character edit scene's base and
/// the city's camera, event system and canvas.
/// </summary>
public static partial class SceneTable
{
    static partial void BootContainer(GameObject container)
    {
        container.AddComponent<ManagerContainer>();
        Build.Add<SaveDataManager>(Build.Object("SaveDataManager", container.transform));
        Build.Add<DLCManager>(Build.Object("DLCManager", container.transform));
        Build.Add<UpdateManager>(Build.Object("UpdateManager", container.transform));

        var sound = Build.Object("SoundManager", container.transform);
        Build.Add<SoundManager>(sound,
            "audioMixer", Build.Blank<AudioMixer>("Mixer"),
            "audioMixer_SE", Build.Blank<AudioMixerGroup>("SE"),
            "pool_OneShot", Build.Object("OneShot", sound.transform).AddComponent<AudioSource>(),
            "pool_OneShot_Soft", Build.Object("OneShot Soft", sound.transform).AddComponent<AudioSource>());
        Build.Add<BGMManager>(Build.Object("BGMManager", container.transform, typeof(AudioSource)));

        // Data assets, in their plainest form; each part of the game sets what it reads.
        var effects = Build.Asset<EffectDataScriptable>();
        foreach (EffectType type in Enum.GetValues(typeof(EffectType)))
            effects.EffectList.Add(new Effect { Name = type.ToString(), EffectTYPE = type });
        Build.Add<ScriptableObjectManager>(Build.Object("ScriptableObjectManager", container.transform),
            "dEEEERSetting", Build.Asset<DEEEERSettingScriptable>(),
            "deerAttackData", Build.Asset<DeerAttackDataScriptable>(),
            "enemyData", Build.Asset<EnemyDataScriptable>(),
            "effectData", effects,
            // The pushes of blow-offs: small, medium (a knocked-over animal) and large.
            "constant", Build.Asset<ConstantScriptable>("FORCE_SMALL", 10f, "FORCE_MEDIUM", 20f, "FORCE_LARGE", 40f),
            "tvManData", Build.Asset<TVManData>());

        var settings = Build.Object("SettingsManager", container.transform, typeof(I2.Loc.LanguageSource));
        Build.Add<SettingsManager>(settings, "source", settings.GetComponent<I2.Loc.LanguageSource>());
        Build.Add<TimeScaleManager>(Build.Object("TimeScaleManager", container.transform));
        Build.Add<ControllerManager>(Build.Object("ControllerManager", container.transform));
        Build.Add<StickInputManager>(Build.Object("StickInputManager", container.transform));
        Build.Add<EffectManager>(Build.Object("EffectManager", container.transform));
    }

    /// <summary>A camera tagged MainCamera, an event system and a canvas: what every scene has.</summary>
    static GameObject SceneBase()
    {
        var camera = Build.Object("Main Camera", null, typeof(Camera), typeof(CinemachineBrain));
        camera.tag = "MainCamera";
        Build.Object("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));
        return Build.Object("Canvas", null, typeof(RectTransform), typeof(Canvas));
    }

    static partial void BootLoadScene()
    {
        var canvas = SceneBase();
        Build.Add<LoadSceneAcync>(canvas,
            "loadSlider", Build.Object("Slider", canvas.transform).AddComponent<Slider>(),
            "animator", Build.Object("Deer Image", canvas.transform).AddComponent<Animator>());
    }

    static partial void BootTitle()
    {
        var canvas = SceneBase();
        Build.Fill(Build.Add<TitleManager>(canvas));
        Build.Object("Version", canvas.transform, typeof(Text), typeof(VersionText));
        // Buttons' handlers for loading a scene or opening a web page.
        Build.Object("Pause Menu", Build.Object("Links", canvas.transform, typeof(SceneAndURLLoader)).transform, typeof(PauseMenu));
        // The title panel shows after the start panel is passed.
        canvas.transform.Find("panel_Title").gameObject.SetActive(false);
        canvas.transform.Find("panel_DeleteData").gameObject.SetActive(false);
    }

    static partial void BootCharacterEdit()
    {
        CharacterEditCanvas = SceneBase();
    }

    static partial void BootCity()
    {
        CityCanvas = SceneBase();
        var ui = Build.Fill(Build.Add<UIManager>(CityCanvas));
        // The HP bar shows full HP until the first hit.
        ui.HPBar.valueCurrent = 100;
        // The prompts slide in and out: each is a RectTransform.
        foreach (var f in typeof(UIManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (f.FieldType == typeof(UIAnimation) && f.GetValue(ui) is UIAnimation a && a) a.gameObject.AddComponent<RectTransform>();
    }

    static partial void BootRegister()
    {
        // The loading screen's overlay, shown until "Load Scene" replaces the scene.
        Resources.Register("Prefabs/Load Canvas", () => Build.Object("Load Canvas", null, typeof(RectTransform), typeof(Canvas)));
        // The bosses' HP bar on the screen.
        Resources.Register("Prefabs/Boss HP Bar", () =>
        {
            var canvas = Build.Object("Boss HP Bar", null, typeof(RectTransform), typeof(Canvas));
            Build.Object("Bar", canvas.transform, typeof(RectTransform), typeof(EnergyBar));
            return canvas;
        });
    }
}
