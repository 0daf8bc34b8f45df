using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Sound, achievements, tutorial and HUD: the sound list and music clips, the achievements canvas
/// in the manager container; the HUD prompts, tutorial, counters and minimap in the city.
/// </summary>
public static partial class SceneTable
{
    /// <summary>Entries of the sound-effect list: the highest index the code names is 42.</summary>
    public const int SoundCount = 43;

    static partial void HudContainer(GameObject container)
    {
        // Blank clips of one second for every sound index and every music field.
        var effects = Build.Get<EffectDataScriptable>(container.GetComponentInChildren<ScriptableObjectManager>(), "effectData");
        for (int i = effects.SFXList.Count; i < SoundCount; i++)
        {
            var clip = Build.Blank<AudioClip>("SE " + i);
            clip.length = 1f;
            effects.SFXList.Add(clip);
        }
        foreach (var f in typeof(BGM).GetFields())
            if (f.GetValue(effects.BGM) == null) f.SetValue(effects.BGM, Build.Blank<AudioClip>(f.Name));

        // The achievements list (closed) and its popups, on their own canvas.
        var root = Build.Object("SteamAchievements", container.transform, typeof(RectTransform), typeof(Canvas));
        var panel = Build.Object("AchievementsParent", root.transform, typeof(RectTransform));
        var parent = Build.Add<SelectableButtonParent>(panel);
        panel.GetComponent<CanvasGroup>().alpha = 0;
        panel.SetActive(false);
        var tiles = new List<AchievementsUGUI>();
        var sprites = new List<Sprite>();
        for (int i = 0; i < SteamAchievements.AchievementMaxNum; i++)
        {
            var tile = Build.Object("Achievement " + i, panel.transform, typeof(RectTransform));
            tiles.Add(Build.Add<AchievementsUGUI>(tile,
                "unlockedObject", Build.Object("Unlocked", tile.transform),
                "lockedObject", Build.Object("Locked", tile.transform),
                "secretObject", Build.Object("Secret", tile.transform)));
            sprites.Add(Build.Blank<Sprite>("Achievement " + i));
        }
        // Its one choice closes it (the pad's Menu button does too).
        Choice(panel.transform, "Close", () => SteamAchievements.Instance.DoAchievements(false));
        var popup = Build.Object("Popup", root.transform, typeof(RectTransform), typeof(UIAnimationPopup), typeof(CanvasGroup));
        Build.Add<SteamAchievements>(root,
            "AchievementsParent", parent,
            "AchievementsUGUIs", tiles,
            "popup", popup.GetComponent<UIAnimationPopup>(),
            "popupAll", Build.Object("Popup All", root.transform, typeof(RectTransform), typeof(UIAnimationPopup)).GetComponent<UIAnimationPopup>(),
            "popupImage", Build.Object("Popup Image", popup.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>(),
            "Sprites", sprites,
            "popupGroup", popup.GetComponent<CanvasGroup>(),
            "debugPanel", Build.Object("Debug Panel", root.transform, typeof(RectTransform)));
        popup.SetActive(false);
        root.transform.Find("Popup All").gameObject.SetActive(false);
    }

    static partial void HudCity()
    {
        var ui = CityCanvas.GetComponent<UIManager>();
        var canvas = CityCanvas.transform;

        // One image a zone on the zone button, the befriend texts, the missile lock-on marks.
        var zoneImages = new Dictionary<ZoneType, GameObject>();
        foreach (ZoneType zone in System.Enum.GetValues(typeof(ZoneType)))
            if (zone != ZoneType.None && zone != ZoneType.Other)
                zoneImages[zone] = Build.Object("Zone " + zone, ui.ZoneButton.transform, typeof(RectTransform), typeof(Image));
        Build.Set(ui, "ZoneImages", zoneImages);
        ui.CivilDeerifyTexts = new[] { Build.Object("Deerify", ui.CivilPanel), Build.Object("Befriended", ui.CivilPanel) };
        for (int i = 0; i < 4; i++) Build.Object("Target " + i, ui.MissileTargetParent, typeof(RectTransform), typeof(Image));

        // The tutorial: its panel (shown after 3 s) holds the scrolling list of five check marks.
        var tutorialPanel = ui.TutorialPanel.gameObject;
        tutorialPanel.SetActive(false);
        var content = Build.Object("Content", tutorialPanel.transform, typeof(RectTransform));
        var marks = new List<GameObject>();
        foreach (var step in new[] { "Move", "Jump", "Human", "Attack", "Neck" })
            marks.Add(Build.Object("Check " + step, Build.Object(step, content.transform, typeof(RectTransform)).transform, typeof(RectTransform), typeof(Image)));
        Build.Add<TutorialManager>(Build.Object("TutorialManager", canvas), "content", content.GetComponent<RectTransform>(), "CheckMarks", marks);

        // Counters and the minimap marker, mapping the city's corners onto the map's corners.
        Build.Object("EnemyCounter", canvas, typeof(RectTransform), typeof(EnemyCounter));
        Build.Object("FPS", canvas, typeof(RectTransform), typeof(FPSUI));
        var map = Build.Object("Minimap", canvas, typeof(RectTransform), typeof(Image));
        var corner00 = Build.Object("Map 00", map.transform, typeof(RectTransform)).GetComponent<RectTransform>();
        var corner11 = Build.Object("Map 11", map.transform, typeof(RectTransform)).GetComponent<RectTransform>();
        corner00.anchoredPosition = new Vector2(-100, -100);
        corner11.anchoredPosition = new Vector2(100, 100);
        var world00 = Build.Object("World 00").transform;
        var world11 = Build.Object("World 11").transform;
        world00.position = new Vector3(-500, 0, -500);
        world11.position = new Vector3(500, 0, 500);
        Build.Add<DeerMapPosition>(Build.Object("Deer Marker", map.transform, typeof(RectTransform), typeof(Image)),
            "world00", world00, "world11", world11, "canvas00", corner00, "canvas11", corner11);

        // The police watch (the deer's DEnemyChecker) shows its time left here.
        Build.Object("BGMVolumeTime", canvas, typeof(RectTransform), typeof(BGMVolumeTimeUI));
        // The scene's start plays the music of the level that the city starts at.
        var bgm = Build.Add<PlayableBGMController>(Build.Object("BGM Timeline"), "disasterLevel", DisasterLevel.E);
        Build.Get<UnityEvent>(bgm.gameObject.AddComponent<EventScript>(), "event_Start").AddPersistentListener(bgm.PlayBGM);
    }
}
