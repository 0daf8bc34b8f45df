/*
 * Tests for sound, achievements, tutorial and HUD in the city scene, run through the same GameTest
 * harness of simulated time, input and named-member access. Sound tests read the sound manager's
 * pooled sources and the mixer's "SE" parameter. Achievement tests read the unlock flags both live
 * and from the save, and check what the Steam stub records (its calls are recorded only after
 * `SteamManager.InitializeForTest`). The HUD tests set zone and camera state directly and read the
 * UI texts and marks that follow.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// The pooled source that plays ordinary one-shot sounds; the soft variant below is a second
    /// source.
    /// </summary>
    static AudioSource OneShot => Build.Get<AudioSource>(SoundManager.Instance, "pool_OneShot");
    static AudioSource SoftShot => Build.Get<AudioSource>(SoundManager.Instance, "pool_OneShot_Soft");
    static float MixerSE
    {
        // Reads the mixer's exposed "SE" parameter, in dB; the returned bool is ignored.
        get { float v; Build.Get<AudioMixer>(SoundManager.Instance, "audioMixer").GetFloat("SE", out v); return v; }
    }

    [Fact]
    public void J14_SoundEffectsAndMusicPlayAndThePoliceWatchFadesTheMusic()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        // An animator state's sound: a one-second clip on the one-shot source.
        var se = ScriptableObject.CreateInstance<SEBehavior>();
        // Sets the behaviour's sound index before its state is entered, as the animator's
        // inspector would.
        Build.Set(se, "index", SEType.GrassCut);
        se.OnStateEnter(DeeeerManager.Instance.Animator_Normal, default(AnimatorStateInfo), 0);
        Assert.True(OneShot.isPlaying);
        // The clip lasts one second, so 1.1 s later the source has stopped.
        Engine.Seconds(1.1f);
        Assert.False(OneShot.isPlaying);
        // An animation event on the deer's animator plays the sound it names.
        DeeeerManager.Instance.Animator_Normal.SendMessage("Play", (int)SEType.GrassCut);
        Assert.True(OneShot.isPlaying);
        // Lets this clip finish, so the later checks start with silence.
        Engine.Seconds(1.1f);

        // The scene's start plays the level's music; 30 s without police fade it out over 2 s.
        var music = BGMManager.Instance.GetComponent<AudioSource>();
        // Level E is the starting level, so its music is the first clip.
        Assert.Same(ScriptableObjectManager.EffectData.BGM.BGM_E, music.clip);
        Assert.True(music.isPlaying);
        // About 29 s have passed since the scene started, under the 30 s mark, so the volume is
        // still 1. 3.5 s more make about 32.5 s, past 30 plus the 2 s fade, so it reaches 0.
        Engine.Seconds(26.8f);
        Assert.Equal(1f, music.volume);
        Assert.Equal("BGM:1.0", Object.FindObjectOfType<BGMVolumeTimeUI>().GetComponent<TMPro.TextMeshProUGUI>().text);
        Engine.Seconds(3.5f);
        Assert.Equal(0f, music.volume);

        // Police touching the watch bring it back.
        EnemyManager.Instance.EnemySpawn(DisasterLevel.E);
        Engine.Frame();
        // Takes the first spawned hit box whose enemy type is police.
        var police = Object.FindObjectsOfType<EnemyHitBox>().First(h => EnemyManager.IsPolice(h.EnemyControllerScript.enemyType));
        DeerHitbox.SendMessage("OnTriggerEnter", police.GetComponent<Collider>());
        // Within 2.1 s of the police contact, the music fades back to full volume.
        Engine.Seconds(2.1f);
        Assert.Equal(1f, music.volume);

        // The end of level D's cut scene plays its music.
        ThrillManager.Instance.SetDisasterLV(DisasterLevel.D);
        // After 5.5 s, level D's cut scene has ended and its music is playing.
        Engine.Seconds(5.5f);
        Assert.Same(ScriptableObjectManager.EffectData.BGM.BGM_D, music.clip);
        Assert.True(music.isPlaying);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SoundIndexOutsideTheListPlaysNothingAndEffectsAreMutedWhileTimeStops()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        // SoundCount is one past the last index, and SoundCount + 5 and 100 are further out; none
        // of them plays anything.
        SoundManager.PlaySound(SceneTable.SoundCount);
        SoundManager.PlaySound_Soft(SceneTable.SoundCount + 5);
        SoundManager.PlaySound_PitchRandom(100);
        Engine.Frame();
        Assert.False(OneShot.isPlaying);
        Assert.False(SoftShot.isPlaying);

        // The settings' volume (in dB) comes back after a pause.
        float volume = MixerSE;
        // Volume_SE maps onto -20..0 dB: a setting of 0.5 gives -20 + 10 = -10 dB, compared to
        // three decimals.
        Assert.Equal(-20f + 20f * SettingsManager.DSettings.Volume_SE, volume, 3);
        TimeScaleManager.ToZero();
        Engine.Frame();
        // While time is stopped, the effects are at -80 dB.
        Assert.Equal(-80f, MixerSE);
        TimeScaleManager.ToOne();
        Engine.Frame();
        // Setting time back to 1 restores exactly the dB value it had before.
        Assert.Equal(volume, MixerSE);
        Assert.Empty(Engine.Exceptions);
    }

    static SteamAchievements Achievements => SteamAchievements.Instance;
    /// <summary>
    /// With no saved flags, the load returns a new all-false array of AchievementMaxNum entries.
    /// </summary>
    static bool[] SavedFlags => SaveDataManager.Instance.Load(SaveKeyUtility.AchievementFlag, new bool[SteamAchievements.AchievementMaxNum]);
    /// <summary>
    /// The popup is read from the named field; "popup" is the single-achievement popup and
    /// "popupAll" the one for All.
    /// </summary>
    static GameObject Popup(string field) => Build.Get<UIAnimationPopup>(Achievements, field).gameObject;

    [Fact]
    public void J15_AnAchievementUnlocksIsSavedShownAndToldToSteam()
    {
        // Only after this call does the Steam stub record achievements and stores.
        SteamManager.InitializeForTest();
        Own();
        StartGame(SceneName.City);
        Engine.Frame();
        Assert.False(Popup("popup").activeSelf);

        SteamAchievements.Unlock(ACHVType.Rhinosaber);
        Assert.True(Achievements.AchievementFlag[7]);
        Assert.True(SavedFlags[7]);
        // The Steam name is "SteamACHV_" followed by the flag index.
        Assert.Contains("SteamACHV_7", SteamUserStats.Achievements);
        Assert.True(Popup("popup").activeSelf);
        // The popup shows the sprite at the achievement's own index.
        Assert.Same(Build.Get<System.Collections.Generic.List<Sprite>>(Achievements, "Sprites")[7], Build.Get<UnityEngine.UI.Image>(Achievements, "popupImage").sprite);
        // The DLC's secret box that this achievement opens shows its item at once.
        SteamAchievements.Unlock(ACHVType.Big_Time_Monkey);
        // Boxes are matched by the end of their name, which carries the item's enum name.
        var chainsaw = Build.Get<System.Collections.Generic.List<DLCSecretBox>>(DLCParent.Instance, "SecretBoxes").Find(b => b.name.EndsWith("DLC_Chainsaw"));
        Assert.True(Build.Get<GameObject>(chainsaw, "item").activeSelf);
        // The popup leaves after 4 s, even while time is stopped.
        TimeScaleManager.ToZero();
        // The popup closes within 4.5 s although Time.timeScale is 0, so its timer is not stopped
        // by the pause.
        Engine.Seconds(4.5f);
        Assert.False(Popup("popup").activeSelf);

        // Counts are kept over a quit: three beef, Quit from the pause menu (its last choice), and
        // the fourth after a restart unlocks the achievement.
        TimeScaleManager.ToOne();
        for (int i = 0; i < 3; i++) SteamAchievements.CountBeef();
        // The 2 s wait lets the three counts settle before the menu opens.
        Engine.Seconds(2f);
        Press("Menu");
        // One Up press lands on the menu's last choice, Quit, which Jump then confirms.
        Press(KeyCode.UpArrow);
        Press("Jump");
        Assert.True(Application.isQuitting);
        Restart(SceneName.City);
        // The three counts saved before the quit carry over, so this fourth one reaches the
        // threshold of 4.
        SteamAchievements.CountBeef();
        Assert.True(Achievements.AchievementFlag[(int)ACHVType._100_BEEF]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnAchievementDuringThePopupsLeavingShowsItAgain()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        SteamAchievements.Unlock(ACHVType.Victim);
        // 4 s on, the popup is sliding out when the next achievement comes; it stays shown.
        Engine.Seconds(4.1f);
        Assert.True(Popup("popup").activeSelf);
        SteamAchievements.Unlock(ACHVType.Rhinosaber);
        Engine.Seconds(1);
        // The second unlock shows the popup again instead of letting it close.
        Assert.True(Popup("popup").activeSelf);
        Engine.Seconds(3.5f);
        // 4.5 s after the second unlock it closes, following the same timing as the first.
        Assert.False(Popup("popup").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AchievementsUnlockOnceTellSteamOnlyWhenInitialisedAndAllComesLast()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        SteamAchievements.Unlock(ACHVType.Victim);
        Assert.True(SavedFlags[1]);
        // Before Steam is initialised, the unlock is saved but nothing is recorded for Steam.
        Assert.Empty(SteamUserStats.Achievements);

        SteamManager.InitializeForTest();
        SteamAchievements.Unlock(ACHVType.Victim);
        // A second unlock of the same achievement does nothing, so Steam gets no record even now.
        Assert.Empty(SteamUserStats.Achievements);
        // i runs from 2 to AchievementMaxNum - 2, so AchievementMaxNum - 3 unlocks happen, each
        // stored once; index 1 was unlocked earlier.
        for (int i = 2; i < SteamAchievements.AchievementMaxNum - 1; i++) SteamAchievements.Unlock((ACHVType)i);
        Assert.Equal(SteamAchievements.AchievementMaxNum - 3, SteamUserStats.StoreCount);
        Assert.False(Achievements.AchievementFlag[(int)ACHVType.All]);
        Assert.False(Popup("popupAll").activeSelf);
        // Casting 17 unlocks the one achievement left; only then are All's flag, save and popup
        // set.
        SteamAchievements.Unlock((ACHVType)17);
        Assert.True(Achievements.AchievementFlag[(int)ACHVType.All]);
        Assert.True(SavedFlags[(int)ACHVType.All]);
        // The recorded name "SteamACHV_0" shows that All is sent under index 0.
        Assert.Contains("SteamACHV_0", SteamUserStats.Achievements);
        Assert.True(Popup("popupAll").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AchievementCountersUnlockAtTheirThresholds()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        var counters = new (System.Action count, int threshold, ACHVType achv)[]
        {
            (SteamAchievements.CountSheep, 100, ACHVType.Counting_Sheep), (SteamAchievements.CountBeef, 4, ACHVType._100_BEEF),
            (SteamAchievements.CountDeerfy, 10, ACHVType.Dead_or_Deer), (SteamAchievements.CountGun, 30, ACHVType.Deer_hunting),
        };
        foreach (var c in counters)
        {
            // threshold - 1 counts leave the achievement locked; the count that reaches the
            // threshold unlocks it.
            for (int i = 1; i < c.threshold; i++) c.count();
            Assert.False(Achievements.AchievementFlag[(int)c.achv]);
            c.count();
            Assert.True(Achievements.AchievementFlag[(int)c.achv]);
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AchievementsMenuPausesTimeAndShowsEachTile()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        SteamAchievements.Unlock(ACHVType.Victim);
        // Opening the menu stops time and marks it as open.
        Achievements.DoAchievements(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(SteamAchievements.IsOpen);
        var tiles = Build.Get<System.Collections.Generic.List<AchievementsUGUI>>(Achievements, "AchievementsUGUIs");
        GameObject Part(int i, string part) => Build.Get<GameObject>(tiles[i], part);
        // Tile 1 belongs to Victim, unlocked above. Tile 5 shows its secret face with the locked
        // face hidden, and tile 6 shows as locked.
        Assert.True(Part(1, "unlockedObject").activeSelf);
        Assert.True(Part(5, "secretObject").activeSelf);
        Assert.False(Part(5, "lockedObject").activeSelf);
        Assert.True(Part(6, "lockedObject").activeSelf);

        // The pad's Menu button closes it (input rests for 0.1 s after a pause).
        Engine.Seconds(0.2f);
        Input.SetButton("Menu", true);
        Engine.Frame();
        Assert.False(SteamAchievements.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    static System.Collections.Generic.List<GameObject> CheckMarks => Build.Get<System.Collections.Generic.List<GameObject>>(TutorialManager.Instance, "CheckMarks");
    static int MarksShown => CheckMarks.Count(m => m.activeSelf);

    [Fact]
    public void J16_TheTutorialRunsItsFiveStepsAndIsSavedAsDone()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        var ui = UIManager.Instance;
        Assert.True(TutorialManager.Instance.IsPlayingTutorial);
        // The thrill level stays hidden while the tutorial runs.
        Assert.False(ui.ThirilLevel.gameObject.activeSelf);
        // After 3.1 s the tutorial panel is showing.
        Engine.Seconds(3.1f);
        Assert.True(ui.TutorialPanel.gameObject.activeSelf);
        Assert.Equal(0, MarksShown);

        // Walk 5 m (the body moves as the animal would), jump, hold Human while moving for 2 s,
        // attack, and hold Neck on a branch ahead, so that the antlers stick for 0.3 s.
        var body = DeeeerManager.Instance.HeadControllerScript.transform;
        // Moving the body's transform directly stands in for walking: the 5 m move checks the
        // first step.
        body.position += new Vector3(5, 0, 0);
        Engine.Frame();
        Assert.True(CheckMarks[0].activeSelf);
        Press("Jump");
        // The jump adds the second mark.
        Assert.Equal(2, MarksShown);
        Input.SetKey(KeyCode.W, true);
        // W is held during the 2.2 s of Human, so the deer is moving the whole time, and the third
        // mark shows.
        Hold("Human", 2.2f);
        Input.SetKey(KeyCode.W, false);
        Assert.Equal(3, MarksShown);
        Press("Attack");
        Assert.Equal(4, MarksShown);
        // Four steps done, but the tutorial is saved as done only after the fifth.
        Assert.False(SaveDataManager.Instance.Load(SaveKeyUtility.TutorialDone, false));
        var branch = new GameObject("Branch", typeof(BoxCollider));
        branch.transform.position = body.position + Vector3.forward * 3;
        // Every raycast now returns the branch 3 m ahead, which the held Neck latches onto.
        Physics.RayHit = ray => branch.GetComponent<BoxCollider>();
        Hold("Neck", 1.5f);
        Assert.Equal(5, MarksShown);
        Assert.True(SaveDataManager.Instance.Load(SaveKeyUtility.TutorialDone, false));
        Assert.False(TutorialManager.Instance.IsPlayingTutorial);
        Assert.True(ui.ThirilLevel.gameObject.activeSelf);
        // 5.5 s after the last step, the panel is gone.
        Engine.Seconds(5.5f);
        Assert.False(ui.TutorialPanel.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TutorialStepsCountOnlyInOrderAndASecondStartSkipsIt()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        var body = DeeeerManager.Instance.HeadControllerScript.transform;
        // A later step does not count before the current one.
        Engine.Seconds(3.1f);
        Press("Attack");
        Press("Jump");
        // Attack and Jump belong to later steps, so before the walk neither counts.
        Assert.Equal(0, MarksShown);
        body.position += new Vector3(5, 0, 0);
        Engine.Frame();
        Assert.Equal(1, MarksShown);
        Assert.True(CheckMarks[0].activeSelf);
        Press("Attack");
        // After the walk the current step is the jump, so a second Attack still adds no mark.
        Assert.Equal(1, MarksShown);

        // Saved as done: the next start hides the panel and runs no step.
        SaveDataManager.Instance.Save(SaveKeyUtility.TutorialDone, true);
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneName.City);
        // Two steps let the reloaded scene start up and read the saved flag.
        Engine.Frames(2);
        Assert.False(TutorialManager.Instance.IsPlayingTutorial);
        Assert.False(TutorialManager.Instance.enabled);
        Engine.Seconds(3.1f);
        // Past the 3.1 s at which the panel would show, it stays hidden.
        Assert.False(UIManager.Instance.TutorialPanel.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Finds the first active component of type T and returns the text of the TextMeshPro label on
    /// the same object.
    /// </summary>
    static string Text<T>() where T : Component => Object.FindObjectOfType<T>().GetComponent<TMPro.TextMeshProUGUI>().text;

    [Fact]
    public void J17_HudShowsTheZoneButtonMinimapAndCounters()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        var ui = UIManager.Instance;
        var button = ui.ZoneButton.transform;
        var rest = button.localPosition;

        // Entering the Othello zone slides in its button with its image and the reset caution.
        ZoneManager.CurrentZoneType = ZoneType.Othello;
        // Setting the zone type shows the zone button with only the Othello image, together with
        // the reset caution.
        Assert.True(ui.ZoneButton.IsActive);
        Assert.True(button.Find("Zone Othello").gameObject.activeSelf);
        Assert.False(button.Find("Zone Bread").gameObject.activeSelf);
        Assert.True(ui.CautionZone_Reset.IsActive);
        Engine.Seconds(0.4f);
        // Within 0.4 s the button has slid back to its resting place.
        Assert.Equal(rest, button.localPosition);
        ZoneManager.CurrentZoneType = ZoneType.Other;
        Engine.Seconds(0.4f);
        Assert.False(ui.ZoneButton.IsActive);
        Assert.False(ui.CautionZone_Reset.IsActive);

        // The minimap maps the city's corners (-500..500) onto the map's (-100..100), turned
        // against the camera's yaw; the frame rate shows every half second.
        DeeeerManager.Instance.HeadControllerScript.transform.position = new Vector3(250, 0, -250);
        Camera.main.transform.eulerAngles = new Vector3(0, 90, 0);
        Engine.Seconds(0.5f);
        var marker = Object.FindObjectOfType<DeerMapPosition>().GetComponent<RectTransform>();
        Assert.Equal(new Vector2(50, -50), marker.anchoredPosition);
        // The camera's yaw of 90 turns the marker the other way: 360 - 90 = 270.
        Assert.Equal(270f, marker.eulerAngles.z, 3);
        // The harness runs 50 steps a second, so the frame-rate label shows 50.00.
        Assert.Equal("FPS:50.00", Text<FPSUI>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HudPromptsStartHiddenAndTheEnemyCounterCounts()
    {
        StartGame(SceneName.City);
        Engine.Frame();
        var ui = UIManager.Instance;
        var prompts = new[] { ui.RideButton, ui.GetOffButton, ui.HaveButton, ui.GetUpButton, ui.DiedPanel, ui.ZoneButton, ui.EquipButton,
            ui.UnequipButton, ui.DevelopperComment, ui.EnemyEditorVoice, ui.UnderDevMark, ui.CivilButtonsPanel, ui.TargetRobo, ui.RoboButton,
            ui.CamDistanceButton, ui.CautionZone_Reset, ui.CautionZone_Dog, ui.BeDeerButton, ui.CautionZone_TimeTravel, ui.JumpButton,
            ui.UpDownButton, ui.FlightUnitButton, ui.DragonFlyButton, ui.SushiExplodeButton };
        // Every prompt listed starts hidden, and so does the civilian panel.
        Assert.All(prompts, p => Assert.False(p.IsActive));
        Assert.False(ui.CivilPanel.gameObject.activeSelf);

        // The enemy editor's zone before level B asks only for its voice line.
        ZoneManager.CurrentZoneType = ZoneType.EnemyEditor;
        // In the enemy editor's zone before level B, only the voice prompt shows, not the zone
        // button.
        Assert.True(ui.EnemyEditorVoice.IsActive);
        Assert.False(ui.ZoneButton.IsActive);

        int count = EnemyManager.Instance.EnemyCount;
        // The counter label is "ENEMY:" followed by the current enemy count.
        Assert.Equal("ENEMY:" + count, Text<EnemyCounter>());
        // The police arrive one a frame.
        EnemyManager.Instance.EnemySpawn(DisasterLevel.E);
        // One second of steps lets police spawn one per step, so the count rises, and the label
        // follows it.
        Engine.Seconds(1);
        Assert.True(EnemyManager.Instance.EnemyCount > count);
        Assert.Equal("ENEMY:" + EnemyManager.Instance.EnemyCount, Text<EnemyCounter>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheThrillBarIsEmptyOnceTheMaxLevelIsReached()
    {
        StartCity();
        var thrill = ThrillManager.Instance;
        // Past level B's threshold of 100 (not yet A's 150): at once the max level, A.
        thrill.AddThrill(120);
        // The level jumps straight to A, the highest.
        Assert.Equal(DisasterLevel.A, thrill.CurrentDisasterLV);
        // At the highest level, both fill images of the level bar read 0.
        Assert.Equal(0f, Build.Get<UnityEngine.UI.Image>(thrill, "DisasterLVImage_Front").fillAmount);
        Assert.Equal(0f, Build.Get<UnityEngine.UI.Image>(thrill, "DisasterLVImage_Front2").fillAmount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheHudDialsShowTheAnglesTheyTurnBy()
    {
        StartCity();
        // The dials are under an inactive object, so the search must include inactive objects, and
        // that object is then turned on.
        Object.FindObjectsOfType<GameObject>(true).First(g => g.name == "Debug & Samples").SetActive(true);
        // The camera looks 30 degrees down and 90 degrees to the right.
        Camera.main.transform.eulerAngles = new Vector3(30, 90, 0);
        // Three seconds let the dials turn to the camera's angles.
        Engine.Seconds(3);
        var dialX = GameObject.Find("Dial X").transform;
        var dialY = GameObject.Find("Dial Y").transform;
        // The X dial turns by the yaw (90) and the Y dial by the pitch (30), compared to one
        // decimal, and each label shows the whole degree.
        Assert.Equal(90f, dialX.localEulerAngles.z, 1);
        Assert.Equal("90", dialX.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(30f, dialY.localEulerAngles.z, 1);
        Assert.Equal("30", dialY.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Empty(Engine.Exceptions);
    }
}
