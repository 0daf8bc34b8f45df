using System.Collections.Generic;
using Borodar.FarlandSkies.LowPoly;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

/// <summary>
/// The world: zones and their table, the era, thrill and disaster level, the clock with the sky
/// and the night, the switches that call the robot and open the time portal, doors and the
/// fall-out triggers; in City and City Future (the future era of the same city).
/// </summary>
public static partial class SceneTable
{
    /// <summary>The animal puzzle's scene, named by the zone table (Othello's is the Othello part's).</summary>
    public const string AnimalPuzzleScene = "Animal Puzzle";

    static partial void WorldRegister()
    {
        // The future city holds the same parts as the city, less the present's set pieces.
        SceneManager.Register(SceneName.CityFuture, () =>
        {
            BootCity(); DeerCity(); MenusCity(); HudCity(); GearCity(); RideCity(); WorldCity(); EnemiesCity(); DlcCity();
        });
        // Nothing of the animal puzzle is in the code: its scene holds nothing that is looked up.
        SceneManager.Register(AnimalPuzzleScene, () => { });
    }

    static partial void WorldCity()
    {
        bool future = SceneManager.GetActiveScene().name == SceneName.CityFuture;
        var world = Build.Object("World").transform;

        // Cut scenes of the city (other parts add theirs to the same manager): one a rise of the
        // disaster level (level E, the start, has none, so the game starts in play).
        var timelines = CityTimelines();
        var played = Build.Get<Dictionary<PlayableType, PlayableDirector>>(timelines, "Timelines");
        var disasters = Build.Get<Dictionary<DisasterLevel, PlayableDirector>>(timelines, "DisasterTimelines");
        for (var lv = DisasterLevel.D; lv <= DisasterLevel.A; lv++)
        {
            disasters[lv] = Timeline("Timeline " + lv, 5, timelines.transform);
            // Its end signals the level's music.
            var bgm = Build.Add<PlayableBGMController>(disasters[lv].gameObject, "disasterLevel", lv);
            disasters[lv].stopped += d => bgm.PlayBGM();
        }

        // The era, with the travel animation and the wormholes shown when leaving.
        var era = Build.Object("EraManager", world, typeof(Animator));
        var wormhole = Build.Object("Wormhole", era.transform);
        var wormhole2 = Build.Object("Wormhole BossDeer", era.transform);
        wormhole.SetActive(false);
        wormhole2.SetActive(false);
        Build.Add<EraManager>(era, "_CurrentEra", future ? EraType.Future : EraType.Normal, "animator", era.GetComponent<Animator>(),
            "wormhole", wormhole, "wormhole2", wormhole2);

        // The zones: a trigger tagged Zone (in EventZone.Start) each, and the table of scenes and
        // spawn points that ZoneManager reads.
        var zoneRoot = Build.Object("ZoneManager", world, typeof(Zones));
        var zones = zoneRoot.GetComponent<Zones>();
        Transform Spawn(ZoneType type, Vector3 position, string scene = "")
        {
            var t = Build.Object("Spawn " + type, zoneRoot.transform).transform;
            t.position = position;
            zones.ZoneInfos[type] = new Zones.ZoneInfo { SceneName = scene, SpawnTransform = t };
            return t;
        }
        GameObject Zone(ZoneType type, Vector3 position, Transform parent = null)
        {
            var go = ZoneTrigger(type, parent ?? zoneRoot.transform);
            go.transform.position = position;
            return go;
        }
        Spawn(ZoneType.Other, future ? new Vector3(0, 1, 10) : new Vector3(0, 1, 0));
        Zone(ZoneType.EnemyEditor, new Vector3(-30, 0, 0));
        if (!future)
        {
            Zone(ZoneType.Othello, new Vector3(40, 0, 40));
            Spawn(ZoneType.Othello, new Vector3(40, 1, 35), OthelloScene);
            Zone(ZoneType.AnimalPuzzle, new Vector3(-40, 0, 40));
            Spawn(ZoneType.AnimalPuzzle, new Vector3(-40, 1, 35), AnimalPuzzleScene);
            Zone(ZoneType.Bread, new Vector3(0, 0, 50));
            Zone(ZoneType.DLC_Induction, new Vector3(50, 0, -50));
        }
        else Zone(ZoneType.BossDeer, new Vector3(0, 0, 80));
        // The enemy editor's stand shows once level B has been reached.
        var editorStand = Build.Object("CanUse_EnemyEditor", zoneRoot.transform);
        editorStand.SetActive(false);
        zones.CanUse_EnemyEditor = editorStand;
        Build.Add<ZoneManager>(zoneRoot);

        // The deer reports the zone triggers it stands in.
        Deer.GetComponentInChildren<HeadController>(true).gameObject.AddComponent<DZoneChecker>();

        // The time portal: two switches (the deer's and the dog's) open it; the deer coming back
        // from the future stands in front of it.
        var portalSite = Build.Object("TimeTravel", world);
        portalSite.transform.position = new Vector3(0, 0, -60);
        var portal = Build.Object("Portal", portalSite.transform);
        portal.SetActive(false);
        Zone(ZoneType.TimeTravel, portalSite.transform.position, portal.transform);
        Spawn(ZoneType.TimeTravel, portalSite.transform.position + new Vector3(0, 1, 5));
        var on = Build.Blank<Material>("Cable On");
        var off = Build.Blank<Material>("Cable Off");
        played[PlayableType.TimeTravel] = Timeline("Timeline TimeTravel", 5, portalSite.transform);
        Build.Add<SwitchTimeTravel>(portalSite, "switch_Deer", WorldSwitch("Switch Deer", portalSite.transform, new Vector3(-5, 0, 0)),
            "switch_Dog", WorldSwitch("Switch Dog", portalSite.transform, new Vector3(5, 0, 0)), "portal", portal,
            "Cable_Deer", Cables(portalSite.transform, "Cable Deer"), "Cable_Dog", Cables(portalSite.transform, "Cable Dog"), "on", on, "off", off);

        if (!future)
        {
            // Three switches call the robot; its timeline ends with the robot standing in the city.
            var roboSite = Build.Object("SwitchCallRobo", world);
            roboSite.transform.position = new Vector3(60, 0, 0);
            var robo = RoboMount;
            var switches = new List<Switch>();
            for (int i = 0; i < 3; i++) switches.Add(WorldSwitch("Switch " + i, roboSite.transform, new Vector3(i * 10, 0, 10)));
            var roboTimeline = Timeline("Timeline Robo", 5, roboSite.transform);
            roboTimeline.stopped += d => { if (robo) robo.SetActive(true); };
            played[PlayableType.Robo] = roboTimeline;
            Build.Add<SwitchCallRobo>(roboSite, "robo", robo, "Switches", switches);
        }

        // Thrill: the disaster level's letter and its bar, on the HUD's level panel.
        var ui = CityCanvas.GetComponent<UIManager>();
        var level = ui && ui.ThirilLevel ? ui.ThirilLevel.transform : CityCanvas.transform;
        var letters = new List<Sprite>();
        foreach (var lv in new[] { "E", "D", "C", "B", "A" }) letters.Add(Build.Blank<Sprite>("Level " + lv));
        T Image<T>(string name) where T : Image => Build.Object(name, level, typeof(RectTransform), typeof(T)).GetComponent<T>();
        Build.Add<ThrillManager>(Build.Object("ThrillManager", world), "AlphabetSprites", letters, "maxLevel", DisasterLevel.A,
            "DisasterLVImage_Back", Image<Image>("Level Back"), "DisasterLVImage_Front", Image<ProceduralImage>("Level Front"),
            "DisasterLVImage_Front2", Image<ProceduralImage>("Level Front 2"));

        // The clock (a game minute a second from 8:00) drives the sky; at 19:00 the city lights
        // come on.
        var night = Build.Object("CityNight", world);
        var dayLight = Build.Object("Day Light", night.transform);
        var nightLight = Build.Object("Night Light", night.transform);
        nightLight.SetActive(false);
        var cityNight = Build.Add<CityNight>(night, "BuildingMaterials", new[] { Build.Blank<Material>("Buildings") },
            "dayEmissiveColor", Color.black, "nightEmissiveColor", new Color(1f, 0.9f, 0.6f), "daySkyColor", new Color(0.5f, 0.7f, 1f),
            "nightSkyColor", new Color(0.05f, 0.05f, 0.2f), "dayLight", dayLight, "nightLight", nightLight);
        var dusk = new Schedule { name = "Night", hour = 19 };
        dusk.callMethod.AddPersistentListener(() => cityNight.ChangeNight(true));
        var clock = Build.Object("Clock", CityCanvas.transform, typeof(RectTransform), typeof(Text));
        Build.Add<TimeManager>(Build.Object("TimeManager", world), "timeDisplay", clock.GetComponent<Text>(),
            "scheduler", new List<Schedule> { dusk });
        var cycle = Engine.CreateAsset(() => Build.Object("SkyboxCycleManager", null, typeof(SkyboxCycleManager)));
        var dayNight = Engine.CreateAsset(() => Build.Object("SkyboxDayNightCycle"));
        Build.Add<SkyManager>(Build.Object("SkyManager", world), "skyboxCycleManagerObj", cycle, "skyboxDayNightCycle", dayNight);

        // A door that swings open for whoever walks in; under the city, what falls out of the
        // world is caught (put back in the air, or killed in space); past the edge, the city reloads.
        var door = Build.Object("Door", world, typeof(BoxCollider));
        door.transform.position = new Vector3(20, 0, 30);
        var bone = Build.Object("Door Bone", door.transform);
        bone.transform.localEulerAngles = new Vector3(0, 0, -90);
        Build.Add<DoorOpener>(door, "doorBoneTra", bone.transform);
        var floor = Build.Object("DeadCollider", world, typeof(BoxCollider), typeof(DeadCollider));
        floor.transform.position = new Vector3(0, -50, 0);
        var edge = Build.Object("DeerWarp", world, typeof(BoxCollider), typeof(DeerWarp));
        edge.transform.position = new Vector3(0, 0, 600);
        foreach (var trigger in new[] { door, floor, edge }) trigger.GetComponent<BoxCollider>().isTrigger = true;
    }

    /// <summary>A floor switch pressed by anything that steps on it: down 0.2 in a second.</summary>
    static Switch WorldSwitch(string name, Transform parent, Vector3 position)
    {
        var go = Build.Object(name, parent, typeof(BoxCollider));
        go.transform.localPosition = position;
        go.GetComponent<BoxCollider>().isTrigger = true;
        return Build.Add<Switch>(go, "Z_Normal", position.y, "Z_Pressd", position.y - 0.2f, "duration", 1f);
    }

    /// <summary>A zone: a trigger that EventZone tags Zone, of the given type.</summary>
    static GameObject ZoneTrigger(ZoneType type, Transform parent)
    {
        var go = Build.Object("Zone " + type, parent, typeof(BoxCollider));
        go.GetComponent<BoxCollider>().isTrigger = true;
        Build.Add<EventZone>(go, "zoneType", type);
        return go;
    }
}
