using System.Collections.Generic;
using System.Linq;
using Arbor;
using AdvancedCustomizableSystem;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

public class BossesTests : GameTest
{
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    static string State(ArborFSM fsm) => fsm.currentState.name;

    /// <summary>Runs frames until the loading screen has come and gone.</summary>
    static void WaitForLoad()
    {
        Engine.Frame();
        for (int i = 0; i < 500 && LoadSceneAcync.IsLoading(); i++) Engine.Frame();
        Engine.Frames(2);
    }

    [Fact]
    public void J42_BossDogGateOpensOnlyAfterLevelA()
    {
        StartGame(SceneName.City);
        Engine.Frames(2);
        var gate = GameObject.Find("BossDogGate");
        var caution = UIManager.Instance.CautionZone_Dog;
        Assert.False(gate.transform.Find("Dog_Sit").gameObject.activeSelf);

        // Refused: the notice shows for 2 s and no cut scene plays.
        gate.SendMessage("OnTriggerEnter", DeerHitbox);
        Assert.True(caution.IsActive);
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());
        Engine.Seconds(2.5f);
        Assert.False(caution.IsActive);

        // With level A reached, the boss dog's cut scene plays once and the level is set to A.
        SaveDataManager.Instance.Save(SaveKeyUtility.ReachedLV_A, true);
        gate.SendMessage("OnTriggerEnter", DeerHitbox);
        Assert.True(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Equal(DisasterLevel.A, ThrillManager.Instance.CurrentDisasterLV);
        Engine.Seconds(5.5f);
        var dog = Object.FindObjectOfType<BossDog>();
        Assert.NotNull(dog);
        Assert.Equal("Idle", State(dog.ArborFSM));
        gate.SendMessage("OnTriggerEnter", DeerHitbox);
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BossDogSwitchesBreakTheArmsAndTheDogAloneEndsTheFight()
    {
        StartGame(SceneName.City);
        Engine.Frames(2);
        var go = Object.FindObjectOfType<BossDog>(true).gameObject;
        go.SetActive(true); // as the BossDog timeline shows it
        Engine.Frame();
        var dog = go.GetComponent<BossDog>();
        // Leaving a punch's state pulls the arm back, and no way cube is built.
        go.SendMessage("_SpineLong_Start_R");
        Engine.Seconds(0.3f);
        ScriptableObject.CreateInstance<BossDogArmTransition>().OnStateExit(go.GetComponent<Animator>(), default, 0);
        Engine.Seconds(0.6f);
        Assert.Equal((Vector3.zero, false), (go.transform.Find("Shoulder_R/BearSpine_R").localPosition, Build.Get<GameObject>(dog, "wayCube").activeSelf));
        foreach (var side in new[] { "R", "L" })
        {
            var sw = go.transform.Find("Switch_" + side);
            // The switch does nothing until its car is broken.
            sw.SendMessage("OnTriggerEnter", DeerHitbox);
            Engine.Seconds(2f);
            Assert.False(sw.GetComponent<Switch>().IsPressed);
            DeerHits("Attack_Foot", go.transform.Find("Shoulder_" + side + "/BearSpine_" + side + "/PoliceCar_" + side + "/HitBox").GetComponent<Collider>(), 5);
            Assert.Equal(BossDog.ArmSTATE.CarBroken, side == "R" ? dog.ArmSTATE_R : dog.ArmSTATE_L);

            float hp = dog.EnemyController.HP;
            sw.SendMessage("OnTriggerEnter", DeerHitbox);
            Engine.Seconds(1.6f);
            Assert.Equal(BossDog.ArmSTATE.ArmBroken, side == "R" ? dog.ArmSTATE_R : dog.ArmSTATE_L);
            Assert.False(go.transform.Find("DogShoulder_" + side).gameObject.activeSelf);
            Assert.Equal(hp - 20, dog.EnemyController.HP);
            Assert.Same(SpawnParentManager.Instance.DiedBodies, GameObject.Find("BearRagdoll_" + side).transform.parent);
        }
        Assert.True(dog.BothArmBroken);
        Assert.Equal("Dead", State(dog.ArborFSM));
        Assert.False(go.transform.Find("DogHead").gameObject.activeSelf);

        // The dog alone spins after 3 s; breaking it ends the fight with its achievement.
        var only = Object.FindObjectOfType<BossDogOnly>();
        Engine.Seconds(3.1f);
        Assert.True(only.GetComponent<AutoRotate>().enabled);
        Assert.False(SteamAchievements.Instance.AchievementFlag[(int)ACHVType.Town_Musicians_of_Bremen]);
        DeerHits("Attack_Foot", only.transform.Find("HitBox").GetComponent<Collider>(), 5);
        Assert.Equal("Dead", State(only.GetComponent<ArborFSM>()));
        Assert.False(only.GetComponent<AutoRotate>().enabled);
        Assert.True(SteamAchievements.Instance.AchievementFlag[(int)ACHVType.Town_Musicians_of_Bremen]);
        // Its fall's event swaps in the ragdoll.
        only.transform.Find("Model").SendMessage("_ChangeRagdoll");
        Assert.Equal((false, only.transform.position), (only.gameObject.activeSelf, GameObject.Find("DogOnly Ragdoll(Clone)").transform.position));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ArenaDogPunchesEachSecondAndTheHologramOnlySpins()
    {
        StartGame(SceneName.City);
        var arm = Find<DogArm>("DogArm");
        var wan = arm.GetComponent<AudioSource>();
        for (int i = 0; i < 3; i++)
        {
            wan.Stop();
            Engine.Seconds(1.05f);
            Assert.True(wan.isPlaying);
            Assert.InRange(Build.Get<List<GameObject>>(arm, "Arms").Count(a => a.activeSelf), 1, 2);
        }
        var holo = Find<BossDogHolo>("BossDog Holo");
        DeerHits("Attack_Foot", holo.GetComponent<Collider>(), 2);
        Assert.Equal((60f, 100f), (holo.GetComponent<AutoRotate>().RotationSpeed.y, holo.HP));
        Assert.Empty(Engine.Exceptions);
    }

    BigBossFighterManager duel;
    BigBossFighter player, boss;
    Animator bossAnimator;

    /// <summary>Starts the duel and runs its two intros (time stopped) and the first cool-down.</summary>
    void StartDuel(bool start = true)
    {
        if (start) StartGame(SceneName.CityFutureBossDeer2);
        duel = BigBossFighterManager.Instance;
        player = Find<BigBossFighter>("Player");
        boss = Find<BigBossFighter>("Boss");
        bossAnimator = Build.Get<Animator>(boss, "animator");
        Engine.Seconds(2.5f);
        Assert.False(duel.IsTimelinePlaying());
        Assert.Equal(1f, Time.timeScale);
        Engine.Seconds(5.1f);
    }

    /// <summary>The boss's last command, which its animator takes (and consumes).</summary>
    string BossCommand()
    {
        var command = new[] { "AttackWeek", "AttackStrong", "Defend" }.FirstOrDefault(bossAnimator.GetBool);
        if (command != null) bossAnimator.ResetTrigger(command);
        return command;
    }

    [Fact]
    public void J43_DuelStrongAttackLandsAndTheBossAnswers()
    {
        StartDuel();
        Press(KeyCode.D);
        Assert.True(Build.Get<Animator>(player, "animator").GetBool("AttackStrong"));
        Assert.True(SaveDataManager.Instance.Load(SaveKeyUtility.BigBoss_IsPlayerAttacked, false));
        player.AttackCheck(1); // the strong swing's animation event
        Assert.Equal(90, boss.HP);
        Assert.Equal(90, Build.Get<EnergyBar>(boss, "energyBar").valueCurrent);
        Engine.Seconds(0.6f);
        Assert.NotNull(BossCommand());
        // Menu pauses the fight; Menu again goes back to it.
        Press("Menu");
        Assert.True(MenuManagerWithoutUIManager.IsOpen);
        Assert.Equal(0f, Time.timeScale);
        Press("Menu");
        Assert.False(MenuManagerWithoutUIManager.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DuelHitsGuardsAndTheEnd()
    {
        StartDuel();
        // A weak blow against a guard bounces back; a strong one breaks it; every hit takes 10.
        boss.ShiedOn();
        player.AttackCheck(0);
        Assert.Equal((90, 100), (player.HP, boss.HP));
        boss.ShiedOn();
        player.AttackCheck(1);
        Assert.Equal(90, boss.HP);
        Assert.False(boss.IsDefending);
        Assert.NotNull(Exploder.Utils.ExploderSingleton.Instance.LastExploded);
        player.AttackCheck(0);
        boss.AttackCheck(0);
        Assert.Equal((80, 80), (player.HP, boss.HP));

        // Lost: the died panel, and Menu starts the duel again.
        player.SetHP(10);
        boss.AttackCheck(1);
        Assert.True(Build.Get<GameObject>(duel, "DiedPanel").activeSelf);
        Assert.True(duel.PostProcessVolume_Dead.enabled);
        Press("Menu");
        WaitForLoad();
        Assert.NotSame(duel, BigBossFighterManager.Instance);

        // Won: the ending plays; skipping it opens the choice.
        StartDuel(false);
        boss.SetHP(10);
        player.AttackCheck(1);
        Assert.False(boss.gameObject.activeSelf);
        var choice = Build.Get<SelectableButtonParent>(duel, "choiceButton");
        Assert.False(choice.IsOpen);
        Press("Menu");
        Assert.True(choice.IsOpen);

        // Shooting (the first button): its scene skips to 65 s only with achievement 3.
        Press("Jump");
        var shot = Find<PlayableDirector>("Shot");
        Assert.False(choice.IsOpen);
        Assert.Equal(PlayState.Playing, shot.state);
        duel.SkipTimeline();
        Assert.True(shot.time < 1);
        SteamAchievements.Unlock((ACHVType)3);
        duel.SkipTimeline();
        Assert.Equal(65, shot.time);

        // Not shooting (the second button): after its scene, to space.
        duel.Choice_Open();
        Press(KeyCode.RightArrow);
        Press("Jump");
        Engine.Seconds(2f);
        WaitForLoad();
        Assert.Equal(SceneName.Space, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DuelBossCountersByItsHPAndNeverRepeatsACommandThrice()
    {
        StartDuel();
        Random.InitState(7);
        // At 20 HP the boss always answers a weak blow with its counter, the guard.
        boss.SetHP(20);
        Press(KeyCode.LeftArrow);
        Engine.Seconds(0.6f);
        Assert.Equal("Defend", BossCommand());
        // At 120 HP it never does.
        boss.SetHP(120);
        Engine.Seconds(4.5f);
        Press(KeyCode.LeftArrow);
        Engine.Seconds(0.6f);
        Assert.Contains(BossCommand(), new[] { "AttackWeek", "AttackStrong" });

        // Once the player has attacked (saved), the boss attacks on its own after a restart;
        // at 50 HP or less it never guards, and no command comes three times running.
        SceneChanger.Reload();
        WaitForLoad();
        StartDuel(false);
        boss.SetHP(40);
        var commands = new List<string>();
        for (int i = 0; i < 6000 && commands.Count < 8; i++)
        {
            Engine.Frame();
            var c = BossCommand();
            if (c != null) commands.Add(c);
        }
        Assert.Equal(8, commands.Count);
        Assert.DoesNotContain("Defend", commands);
        for (int i = 2; i < commands.Count; i++)
            Assert.False(commands[i] == commands[i - 1] && commands[i] == commands[i - 2]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J44_BossDeerAndBeams()
    {
        StartGame(SceneName.CityFutureBossDeer);
        Engine.Frames(2);
        var fsm = Find<ArborFSM>("Boss Deer");
        var checker = Find<Collider>("HitChecker");
        Assert.Equal("Walk Crawl", State(fsm));

        // While attacking it can't be hit; a hit on its checker makes it flinch.
        fsm.Transition(fsm.FindState("Attack"));
        Assert.False(checker.enabled);
        fsm.Transition(fsm.FindState("Walk"));
        Assert.True(checker.enabled);
        DeerHits("Attack_Antlers", checker);
        Assert.Equal("Damage", State(fsm));

        // At half HP it stands up (once), and walks standing from then on.
        DeerHits("Attack_Antlers", GameObject.Find("Boss Deer/HitBox").GetComponent<Collider>(), 6);
        Assert.True(BossDeerManager.Instance.IsPlayed_Stand);
        fsm.Transition(fsm.FindState("Walk"));
        Assert.Equal("Walk Stand", State(fsm));

        // The koala's beam state fires its beam, which turns toward the deer.
        var koala = Find<ArborFSM>("Koala");
        var beam = koala.GetComponentInChildren<KoalaBeam>();
        koala.Transition(koala.FindState("Beam"));
        var shot = beam.GetComponentsInChildren<BeamParam>().Last();
        Assert.NotSame(beam.GetComponent<BeamParam>(), shot);
        Assert.True(koala.GetComponent<AudioSource>().isPlaying);
        var toDeer = (DeerHitbox.transform.position - beam.transform.position).normalized;
        float before = Vector3.Angle(beam.transform.forward, toDeer);
        Engine.Seconds(2f);
        Assert.True(Vector3.Angle(beam.transform.forward, toDeer) < before);
        koala.Transition(koala.FindState("Idle"));
        Assert.True(shot.bEnd);
        Assert.False(koala.GetComponent<AudioSource>().isPlaying);

        // The You on a koala fires and stops by name.
        var you = Find<YouKoala>("YouKoala");
        you.LaserStart();
        Assert.Equal("LaserStart", State(you.GetComponent<ArborFSM>()));
        you.LaserFinish();
        Assert.Equal("Idle", State(you.GetComponent<ArborFSM>()));
        Assert.True(you.GetComponentsInChildren<BeamParam>().Last().bEnd);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MouseLasersOpenAndFireInTurn()
    {
        StartGame(SceneName.CityFutureBossDeer);
        Engine.Frames(2);
        var lasers = Find<MouseLaserController>("MouseLaserController");
        var fsms = Build.Get<List<ArborFSM>>(lasers, "LaserFSMs");
        CharacterCustomization Mouth(int i) => fsms[i].transform.Find("Male").GetComponent<CharacterCustomization>();

        lasers.MouthOpen();
        lasers.MouthOpen();
        Assert.Equal(new[] { "OpenMouse", "OpenMouse", "Idle" }, fsms.Take(3).Select(State));
        Engine.Seconds(0.6f);
        Assert.Equal(100, Mouth(0).MouthOpen);
        lasers.LaserStart();
        Assert.Equal("LaserStart", State(fsms[0]));
        // A laser's mouth closes one second after it fires.
        Engine.Seconds(1.6f);
        Assert.Equal(0, Mouth(0).MouthOpen);
        Assert.Equal(100, Mouth(1).MouthOpen);
        // Back to the first You: its mouth closes after a second.
        lasers.ResetIndex();
        lasers.MouthOpen();
        Engine.Seconds(0.6f);
        lasers.ResetIndex();
        lasers.MouthClose();
        Engine.Seconds(1.6f);
        Assert.Equal(0, Mouth(0).MouthOpen);

        lasers.LaserStartAll();
        Assert.All(fsms, f => Assert.Equal("LaserStart", State(f)));
        lasers.Finish();
        Assert.All(fsms, f => Assert.Equal("Idle", State(f)));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J45_SheepSummonerSpawnsSheepAndMissileVolleys()
    {
        StartGame(SceneName.City);
        Engine.Frames(2);
        var muscle = Find<SheepMuscle>("Sheep Muscle");
        var enemies = SpawnParentManager.Instance.Enemies;
        int count = EnemyManager.Instance.EnemyCount;
        muscle._SheepSpawn();
        muscle._SheepSpawn2();
        Assert.Equal(count + 4, EnemyManager.Instance.EnemyCount);

        // Missiles take the spawn points in turn and wait until the volley goes.
        for (int i = 0; i < 4; i++) muscle._SheepMissileSpawn();
        var missiles = enemies.GetComponentsInChildren<SheepMissile>().ToList();
        var spawns = Build.Get<Transform[]>(muscle, "SpawnPositions");
        Assert.Equal(new[] { 0, 1, 2, 0 }.Select(i => spawns[i].position), missiles.Select(m => m.transform.position));
        Engine.Seconds(0.5f);
        Assert.Equal(spawns[0].position, missiles[0].transform.position);
        muscle._SheepMissileGo();
        Engine.Seconds(0.5f);
        Assert.All(missiles, m => Assert.True(m.IsActive));
        Assert.NotEqual(spawns[0].position, missiles[0].transform.position);
        // The next volley starts empty, at the next spawn point.
        muscle._SheepMissileSpawn();
        var next = enemies.GetComponentsInChildren<SheepMissile>().Except(missiles).Single();
        Assert.Equal(spawns[1].position, next.transform.position);
        Assert.False(next.IsActive);

        // A missile that reaches the deer hurts it and is gone; the others burn out after 10 s.
        float hp = DeeeerManager.Instance.DStatusScript.DeerHP;
        missiles[0].GetComponentInChildren<SheepMissileHitCollider>().OnTriggerEnter(DeerHitbox);
        Engine.Frame();
        Assert.True(missiles[0] == null);
        Assert.True(DeeeerManager.Instance.DStatusScript.DeerHP < hp);
        Engine.Seconds(10f);
        Assert.All(missiles, m => Assert.True(m == null));
        Assert.True(next != null);
        // Leaving the missile state puts the summoner back.
        var state = ScriptableObject.CreateInstance<SheepMissileState>();
        var anim = muscle.GetComponent<Animator>();
        state.OnStateEnter(anim, default, 0);
        muscle.transform.position += Vector3.up;
        state.OnStateExit(anim, default, 0);
        Assert.Equal(new Vector3(60, 0, 60), muscle.transform.position);

        // The shark's missile aims while it waits, flies once launched, and holds still in a pause.
        var shark = Find<SharkMissile>("Shark Missile");
        var start = shark.transform.position;
        Assert.NotEqual(Quaternion.identity, shark.transform.rotation);
        Assert.Equal(start, shark.transform.position);
        shark.IsActive = true;
        Engine.Frame();
        Assert.NotEqual(start, shark.transform.position);
        TimeScaleManager.ToZero();
        var stopped = shark.transform.position;
        Engine.Frames(5);
        Assert.Equal(stopped, shark.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SheepSummonerCaps()
    {
        StartGame(SceneName.City);
        Engine.Frames(2);
        var muscle = Find<SheepMuscle>("Sheep Muscle");
        // Sheep stop at 50 enemies in all.
        EnemyManager.Instance.EnemyCount = 50;
        int sheep = Object.FindObjectsOfType<EnemyController>().Length;
        muscle._SheepSpawn2();
        Assert.Equal(50, EnemyManager.Instance.EnemyCount);
        Assert.Equal(sheep, Object.FindObjectsOfType<EnemyController>().Length);
        // Other kinds stop at 8 under the enemies' parent.
        Build.Set(muscle, "spawnEnemyType", EnemyType.Rabbit);
        var enemies = SpawnParentManager.Instance.Enemies;
        int before = enemies.childCount;
        for (int i = 0; i < 10; i++) muscle._SheepSpawn();
        Assert.Equal(System.Math.Max(8, before), enemies.childCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J46_TVManChangesChannelAndSpeaksWhenHit()
    {
        StartGame(SceneName.City);
        var tv = Find<TVMan>("TV Man");
        var screen = tv.GetComponent<MeshRenderer>();
        string Showing() => screen.materials[1].name;
        Engine.Frames(2);
        Assert.StartsWith("Noise", Showing());
        Engine.Seconds(0.5f);
        int first = int.Parse(Showing().Substring("Channel ".Length, 1));
        // Every 3 s: noise for half a second, then the next channel round the list.
        Engine.Seconds(2.55f);
        Assert.StartsWith("Noise", Showing());
        Engine.Seconds(0.5f);
        Assert.StartsWith("Channel " + (first + 1) % 3, Showing());
        // Only the screen's own copies are destroyed, never the channels' materials.
        Assert.True(ScriptableObjectManager.TVManData.TVNoiseMaterial != null);

        var voice = Build.Get<AudioSource>(SoundManager.Instance, "pool_OneShot_Soft");
        Engine.Seconds(1.1f);
        Assert.False(voice.isPlaying);
        DeerHits("Attack_Antlers", tv.transform.Find("HitBox").GetComponent<Collider>());
        Assert.True(voice.isPlaying);
        Assert.True(tv.HP < 100);
        Assert.Empty(Engine.Exceptions);
    }

    SpaceManager space;
    PlayableDirector battle;

    void ToSpace(int loseCount)
    {
        SaveDataManager.Instance.Save(SaveKeyUtility.SpaceLoseCount, loseCount);
        SceneChanger.Load(SceneName.Space);
        WaitForLoad();
        space = SpaceManager.Instance;
        battle = Find<PlayableDirector>("Timeline Battle");
    }

    int Hearts => Find<EnergyBarToolkit.RepeatedRendererUGUI>("Hearts").repeatCount;

    void Die()
    {
        DamageManager.DamageFromEnemy(DeerHitbox, new EnemyAttack { Damage = 1000 }, Vector3.zero);
        Engine.Frame();
    }

    [Fact]
    public void J47_SpaceBattleCountsLossesInHearts()
    {
        StartGame(SceneName.Space);
        Engine.Frames(2);
        space = SpaceManager.Instance;
        battle = Find<PlayableDirector>("Timeline Battle");
        Assert.True(SaveDataManager.Instance.Load(SaveKeyUtility.ReachedSpace, false));
        Assert.Equal(1, Hearts);
        Assert.Equal(30, DeeeerManager.Instance.DStatusScript.DeerHP);
        Assert.True(GameObject.Find("Wave 1"));
        Assert.Equal(PlayState.Paused, battle.state);

        // The intro's end starts the battle; its bar drains along the timeline.
        Engine.Seconds(5f);
        Assert.Equal(PlayState.Playing, battle.state);
        Engine.Seconds(16.66f);
        Assert.Equal(100 - (int)(battle.time / 166.6 * 100), Find<EnergyBar>("Battle Bar").valueCurrent);
        Assert.InRange(Find<EnergyBar>("Battle Bar").valueCurrent, 89, 91);
        // The pause menu holds the battle until Resume.
        Press("Menu");
        Assert.Equal(PlayState.Paused, battle.state);
        MenuManager.Instance.DoMenu(false);
        Assert.Equal(PlayState.Playing, battle.state);

        // A death stops the battle and counts the loss; Menu restarts with one more heart.
        Die();
        Assert.Equal(PlayState.Paused, battle.state);
        Assert.Equal(2, SpaceManager.SpaceLoseCount);
        Engine.Seconds(0.2f);
        Press("Menu");
        WaitForLoad();
        Assert.Equal(2, Hearts);
        Assert.Equal(60, DeeeerManager.Instance.DStatusScript.DeerHP);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SpaceWaveSkipsHeartCapAndTheEnd()
    {
        StartGame(SceneName.Space);
        Engine.Frames(2);
        // From the fourth attempt the first wave is skipped, from the tenth the second too.
        ToSpace(4);
        Assert.Equal(4, Hearts);
        Assert.False(GameObject.Find("Wave 1"));
        Assert.True(GameObject.Find("Wave 2"));
        Assert.Equal(PlayState.Playing, battle.state);
        Assert.InRange(battle.time, 166.6 * 3000 / 9997, 166.6 * 3000 / 9997 + 0.1);
        ToSpace(10);
        Assert.False(GameObject.Find("Wave 2"));
        Assert.InRange(battle.time, 166.6 * 6000 / 9997, 166.6 * 6000 / 9997 + 0.1);
        // Hearts stop at 25; falling out of the battle kills even then, and saves 26.
        ToSpace(30);
        Assert.Equal(25, Hearts);
        GameObject.Find("DeadCollider").SendMessage("OnTriggerEnter", DeerHitbox);
        Engine.Frame();
        Assert.Equal(DSTATE.Dead, DeeeerManager.CurrentSTATEValue);
        Assert.Equal(26, SpaceManager.SpaceLoseCount);

        // Winning plays the end, which can't be skipped without Stop, and resets the count.
        ToSpace(5);
        battle.time = battle.duration - 0.05;
        Engine.Frames(3);
        var end = Find<PlayableDirector>("Timeline SpaceEnd");
        Assert.Equal(PlayState.Playing, end.state);
        Assert.True(space.CantSkip);
        Assert.Equal(1, SpaceManager.SpaceLoseCount);
        CityTimelineManager.Instance.SkipTimeline();
        Assert.True(end.time < 1);
        // Its end goes on to the hospital.
        Engine.Seconds(30f);
        RunUntil(SceneName.Hospital);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J48_HospitalEndingSkipsOnlyWithAchievement4()
    {
        StartGame(SceneName.Hospital);
        Engine.Frames(3);
        var ending = Find<PlayableDirector>("Ending");
        Assert.Equal(PlayState.Playing, ending.state);
        Assert.Equal(0f, Time.timeScale);
        Press("Menu");
        Assert.True(ending.time < 1);
        // The ending's own end goes back to the title.
        Engine.Seconds(90);
        RunUntil(SceneName.Title);

        SteamAchievements.Unlock((ACHVType)4);
        SceneChanger.Load(SceneName.Hospital);
        WaitForLoad();
        ending = Find<PlayableDirector>("Ending");
        Press("Menu");
        Assert.InRange(ending.time, 38.333, 38.4);
        // Coming back to the window mid-ending skips to the credits.
        Object.FindObjectOfType<Hospital>().AppFocusEvent(true);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find<RectTransform>("Credits"));
        Assert.False(GameObject.Find("Hospital Room"));
        // The credits scroll on past the ending's end, and their own end goes back to the title.
        var credits = Find<RectTransform>("Credits");
        Engine.Seconds(1);
        Assert.Equal(SceneName.Hospital, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(credits.anchoredPosition.y > 0);
        Engine.Seconds(48);
        RunUntil(SceneName.Title);
        Assert.Equal(3000f, credits.anchoredPosition.y);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CreditsSortNamesBetweenHeadingAndClosing()
    {
        StartGame(SceneName.Credits);
        Engine.Frame();
        var list = GameObject.Find("Credits List").transform;
        Assert.Equal(new[] { "Staff", "Abe", "Kato", "Sato", "Yamada", "Thanks For Playing" },
            Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).name));
        // Back returns to the title.
        Click("Back");
        RunUntil(SceneName.Title);
        Assert.Empty(Engine.Exceptions);
    }
}
