using System.Linq;
using Borodar.FarlandSkies.LowPoly;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The world: zones, thrill and disaster level, the clock, switches and time travel.</summary>
public class WorldTests : GameTest
{
    /// <summary>Starts the scene with the tutorial done and the given save keys set, runs its first frames.</summary>
    static void StartCity(string scene, params string[] keys)
    {
        StartGame(scene);
        SaveDataManager.Instance.Save(SaveKeyUtility.TutorialDone, true);
        foreach (var key in keys) SaveDataManager.Instance.Save(key, true);
        Engine.Frames(2);
    }

    static T Saved<T>(string key, T otherwise) => SaveDataManager.Instance.Load(key, otherwise);

    [Fact]
    public void J32_MountInAZoneLoadsItsScene()
    {
        StartCity(SceneName.City);
        Zone(ZoneType.AnimalPuzzle);
        Press("Mount");
        Assert.Equal(ZoneType.AnimalPuzzle, Saved(SaveKeyUtility.CurrentZoneType, ZoneType.Other));
        RunUntil(SceneTable.AnimalPuzzleScene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Zones_EnterLeaveTheEditorsGateAndComingBack()
    {
        StartCity(SceneName.City);
        var ui = UIManager.Instance;
        var images = Build.Get<System.Collections.Generic.Dictionary<ZoneType, GameObject>>(ui, "ZoneImages");

        // Entering shows the zone's button; another zone is ignored until this one is left.
        Zone(ZoneType.Othello);
        Zone(ZoneType.AnimalPuzzle);
        Assert.Equal(ZoneType.Othello, ZoneManager.CurrentZoneType);
        Assert.True(ui.ZoneButton.gameObject.activeSelf && images[ZoneType.Othello].activeSelf);
        Zone(ZoneType.Othello, "OnTriggerExit");
        Engine.Seconds(1);
        Assert.Equal(ZoneType.Other, ZoneManager.CurrentZoneType);
        Assert.False(ui.ZoneButton.gameObject.activeSelf);

        // The enemy editor opens only once level B has been reached.
        Zone(ZoneType.EnemyEditor);
        Press("Mount");
        Assert.False(EnemyEditorManager.IsOpen);
        SaveKeyUtility.IsReachedLV_B = true;
        Press("Mount");
        Assert.True(EnemyEditorManager.IsOpen);
        EnemyEditorManager.Instance.PanelClose();
        Zone(ZoneType.EnemyEditor, "OnTriggerExit");
        Engine.Seconds(0.2f);

        // Coming back from a zone's scene: the deer stands at that zone's spawn point, and the
        // saved zone is reset.
        SaveDataManager.Instance.Save(SaveKeyUtility.CurrentZoneType, ZoneType.AnimalPuzzle);
        SceneChanger.Load(SceneName.City);
        Engine.Frame();
        RunUntil(SceneName.City);
        var spawn = Object.FindObjectOfType<Zones>().ZoneInfos[ZoneType.AnimalPuzzle].SpawnTransform.position;
        Assert.Equal(spawn, SceneTable.Deer.transform.position);
        Assert.Equal(ZoneType.Other, Saved(SaveKeyUtility.CurrentZoneType, ZoneType.None));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Door_ClosesWhenLeftAfterItsDelay()
    {
        StartCity(SceneName.City);
        var door = Object.FindObjectOfType<DoorOpener>();
        var bone = Build.Get<Transform>(door, "doorBoneTra");
        door.gameObject.SendMessage("OnTriggerEnter", DeerHitbox);
        Engine.Seconds(1);
        Assert.Equal(120f, bone.localEulerAngles.y, 1);
        // Still in the doorway when the delay ends; the door shuts once the deer has left.
        Engine.Seconds(2);
        door.gameObject.SendMessage("OnTriggerExit", DeerHitbox);
        Engine.Seconds(1);
        Assert.Equal(0f, bone.localEulerAngles.y, 1);
    }

    [Fact]
    public void J33_ThrillRaisesTheDisasterLevel()
    {
        StartCity(SceneName.City);
        var spawns = ScriptableObjectManager.EnemyData.EnemySpawnList;
        var thrill = ThrillManager.Instance;
        thrill.AddThrill(spawns[0].NecessaryThrill / 2);
        Assert.Equal(DisasterLevel.E, thrill.CurrentDisasterLV);
        Assert.Equal(0.5f, Build.Get<Image>(thrill, "DisasterLVImage_Front2").fillAmount, 3);

        // Enough to leave level D at once: two levels up, to C, the clock set to C's hour.
        thrill.AddThrill(spawns[1].NecessaryThrill - thrill.CurrentThrill);
        Assert.Equal(DisasterLevel.C, thrill.CurrentDisasterLV);
        Assert.Equal(spawns[2].Hour, TimeManager.Hour);
        Assert.Equal(0, TimeManager.Minute);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Thrill_MaxLevelTutorialDeathAndSavedFlags()
    {
        StartCity(SceneName.City);
        var spawns = ScriptableObjectManager.EnemyData.EnemySpawnList;
        var thrill = ThrillManager.Instance;

        // Not counted during the tutorial.
        TutorialManager.Instance.IsPlayingTutorial = true;
        thrill.AddThrill(1000);
        Assert.Equal(0, thrill.CurrentThrill);
        TutorialManager.Instance.IsPlayingTutorial = false;

        // Level B raises its flag; past the last threshold it stops at the max level, A, saved.
        thrill.AddThrill(spawns[2].NecessaryThrill);
        Assert.True(thrill.CurrentDisasterLV == DisasterLevel.B && SaveKeyUtility.IsReachedLV_B);
        thrill.AddThrill(spawns[spawns.Length - 1].NecessaryThrill);
        Assert.Equal(DisasterLevel.A, thrill.CurrentDisasterLV);
        Assert.True(Saved(SaveKeyUtility.ReachedLV_A, false));
        var reached = thrill.CurrentThrill;
        thrill.AddThrill(10);
        Assert.Equal(reached, thrill.CurrentThrill);

        // Not counted once the deer is dead.
        thrill.SetDisasterLVOnly(DisasterLevel.E);
        SceneTable.Deer.GetComponent<DStatus>().KillDeer();
        thrill.AddThrill(10);
        Assert.Equal(reached, thrill.CurrentThrill);
    }

    [Fact]
    public void J34_ClockSkyAndNight()
    {
        StartCity(SceneName.City);
        var clock = Object.FindObjectOfType<TimeManager>().timeDisplay;
        Engine.Seconds(1);
        Assert.Equal("8:01", clock.text);
        Assert.True(SkyboxCycleManager.Instance.Paused);
        Assert.Equal(TimeManager.DayProgress, SkyboxCycleManager.Instance.CycleProgress);

        // At 19:00 the night schedule fires, once.
        int fired = 0;
        Object.FindObjectOfType<TimeManager>().scheduler[0].callMethod.AddListener(() => fired++);
        TimeManager.ChangeTime(18, 59);
        Engine.Seconds(2.5f);
        Assert.Equal("19:01", clock.text);
        Assert.Equal(1, fired);
        var night = Object.FindObjectOfType<CityNight>().transform;
        Assert.True(night.Find("Night Light").gameObject.activeSelf);
        Assert.False(night.Find("Day Light").gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SeaAnimalDemo_DiveAndRiseKeysCountOnFramesWithoutAPhysicsStep()
    {
        StartCity(SceneName.City);
        Object.FindObjectsOfType<GameObject>(true).First(g => g.name == "Debug & Samples").SetActive(true);
        var ammonite = GameObject.Find("Ammonite Demo").GetComponent<AmmoniteCharacter>();
        // A display at 100 frames a second: the physics step runs every other frame, and the
        // keys below are pressed and released on frames between two steps.
        Engine.FrameTime = 0.01f;
        try
        {
            Input.SetKey(KeyCode.N, true);
            Engine.Frames(4);
            Assert.Equal(-1f, ammonite.upDownAcceleration);
            Input.SetKey(KeyCode.N, false);
            Engine.Frames(4);
            Assert.Equal(0f, ammonite.upDownAcceleration);
            Input.SetKey(KeyCode.U, true);
            Engine.Frames(4);
            Assert.Equal(1f, ammonite.upDownAcceleration);
        }
        finally
        {
            Engine.FrameTime = 0.02f;
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J40_SwitchesCallTheRoboAndOpenThePortal()
    {
        StartCity(SceneName.City);
        var caller = Object.FindObjectOfType<SwitchCallRobo>();
        var switches = Build.Get<System.Collections.Generic.List<Switch>>(caller, "Switches");
        var robo = Build.Get<GameObject>(caller, "robo");

        // One switch still up: nothing. All down: the robot is saved and its timeline plays.
        foreach (var s in switches.Skip(1)) s.gameObject.SendMessage("OnTriggerEnter", DeerHitbox);
        Engine.Seconds(3);
        Assert.False(Saved(SaveKeyUtility.Robo, false));
        switches[0].gameObject.SendMessage("OnTriggerEnter", DeerHitbox);
        Engine.Seconds(2.5f);
        Assert.True(Saved(SaveKeyUtility.Robo, false));
        Assert.True(CityTimelineManager.Instance.IsTimelinePlaying());
        Engine.Seconds(6);
        Assert.True(robo.activeSelf);
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());
        Engine.Seconds(3);
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());

        // The portal: the deer's switch alone lights its cable only; with the dog's, it opens.
        var portal = Object.FindObjectOfType<SwitchTimeTravel>();
        Switch deer = Build.Get<Switch>(portal, "switch_Deer"), dog = Build.Get<Switch>(portal, "switch_Dog");
        deer.gameObject.SendMessage("OnTriggerEnter", DeerHitbox);
        Engine.Seconds(2.5f);
        Assert.Same(Build.Get<Material>(portal, "on"), Build.Get<System.Collections.Generic.List<MeshRenderer>>(portal, "Cable_Deer")[0].sharedMaterial);
        Assert.Same(Build.Get<Material>(portal, "off"), Build.Get<System.Collections.Generic.List<MeshRenderer>>(portal, "Cable_Dog")[0].sharedMaterial);
        Assert.False(Saved(SaveKeyUtility.TimeTravelOpened, false));
        dog.gameObject.SendMessage("OnTriggerEnter", DeerHitbox);
        Engine.Seconds(3);
        Assert.True(Saved(SaveKeyUtility.TimeTravelOpened, false));
        Assert.True(Build.Get<GameObject>(portal, "portal").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J41_TimeTravelGoesToTheNextEra()
    {
        StartCity(SceneName.City, SaveKeyUtility.TimeTravelOpened);
        Zone(ZoneType.TimeTravel);
        Press("Mount");
        Assert.True(Saved(SaveKeyUtility.TimeTraveled, false));
        Assert.True(EraManager.IsTravering);
        Assert.Equal(0, Time.timeScale);
        Engine.Seconds(6.5f);
        Assert.Equal(SceneName.City, SceneManager.GetActiveScene().name);
        RunUntil(SceneName.CityFuture);
        Assert.Equal(EraType.Future, EraManager.CurrentEra);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimeTravel_BackToTheCityFromTheFuture()
    {
        // From the future, the portal leads back to the city, in front of its portal.
        StartCity(SceneName.CityFuture);
        Zone(ZoneType.TimeTravel);
        Press("Mount");
        RunUntil(SceneName.City);
        Assert.Equal(EraType.Normal, EraManager.CurrentEra);
        var spawn = Object.FindObjectOfType<Zones>().ZoneInfos[ZoneType.TimeTravel].SpawnTransform.position;
        Assert.Equal(spawn, SceneTable.Deer.transform.position);
        Assert.Empty(Engine.Exceptions);
    }
}
