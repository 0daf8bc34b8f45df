/*
 * Plays the game's enemy, destructible and state-machine rules in a started City or CityFuture
 * scene and checks their outcomes. Most tests put an enemy down beside the deer, hit it through
 * the deer's attack colliders or by a direct GetDamage call, and read back its HP, the name of its
 * current FSM state, manager counters or saved data. Time passes only through Engine frames and
 * seconds, so the waits between steps set what each assertion sees. Each test ends by checking
 * that no engine exception was raised along the way.
 */
using System.Collections.Generic;
using System.Linq;
using Arbor;
using TMPro;
using UnityEngine;
using Xunit;

public class EnemiesTests : GameTest
{
    /// <summary>
    /// Looks only under the spawn parent's Enemies object, so enemies placed in the scene by hand,
    /// such as the walkers, are not counted.
    /// </summary>
    static EnemyController[] Spawned(EnemyType type)
    {
        return SpawnParentManager.Instance.Enemies.GetComponentsInChildren<EnemyController>().Where(e => e.enemyType == type).ToArray();
    }

    /// <summary>One enemy of the type, put down at the offset from the deer as SheepMuscle does.</summary>
    static EnemyController SpawnNearDeer(EnemyType type, Vector3 offset)
    {
        var spot = new GameObject("Spot").transform;
        // The spot sits at the offset from the deer's hit box and is turned by
        // LookRotation(-offset) to face the deer, as an enemy arriving from that side would.
        spot.position = DeeeerManager.Instance.DHitboxScript.transform.position + offset;
        spot.rotation = Quaternion.LookRotation(-offset);
        EnemyManager.Instance.EnemySpawn(spot, type, 1);
        // One frame lets the spawned enemy come into being before it is looked up.
        Engine.Frame();
        // Takes the last match, which is the newest of that type as long as new children are
        // appended after older ones.
        return Spawned(type).Last();
    }

    /// <summary>
    /// Tests compare states by the name of the Arbor FSM's current state.
    /// </summary>
    static string StateOf(EnemyController enemy) => enemy.arborFSM.currentState.name;

    /// <summary>
    /// The flag array is indexed by the enum's integer value.
    /// </summary>
    static bool Achieved(ACHVType type) => SteamAchievements.Instance.AchievementFlag[(int)type];

    [Fact]
    public void J35_EnemySpawnFollowsTheEraLevelAndEditorCounts()
    {
        StartCity();
        // The editor's count replaces the table's for Rabbit at level D only, so Sheep and
        // Car_Panda keep their table counts.
        EnemyEditorManager.Instance.ValueChanged(DisasterLevel.D, EnemyType.Rabbit, 1);
        // The level's timeline signals the spawn; one enemy comes a frame.
        EnemyManager.Instance.EnemySpawn(DisasterLevel.D);
        // Ten frames leave room for the seven enemies to arrive at one a frame.
        Engine.Frames(10);
        // With the editor's Rabbit count of 1 at level D, the level brings 5 Sheep, 1 Rabbit and 1
        // Car_Panda, seven in all.
        Assert.Equal(new[] { 5, 1, 1 }, new[] { EnemyType.Sheep, EnemyType.Rabbit, EnemyType.Car_Panda }.Select(t => Spawned(t).Length));
        Assert.Equal(7, EnemyManager.Instance.EnemyCount);

        // The future reads its own table; the editor's count for that level still overrides it.
        EraManager.CurrentEra = EraType.Future;
        // Sets Sheep at level C to 2 before the future's level C is signalled.
        EnemyEditorManager.Instance.ValueChanged(DisasterLevel.C, EnemyType.Sheep, 2);
        EnemyManager.Instance.EnemySpawn(DisasterLevel.C);
        // Fifteen frames cover the ten enemies that level C adds here.
        Engine.Frames(15);
        // Counts are cumulative, so Sheep is 5 from level D plus 2 from the editor, and Rabbit is
        // 1 plus 5. The future's table brings Cow_Big_Future and no normal Cow_Big.
        Assert.Equal(new[] { 7, 6, 1, 0 }, new[] { EnemyType.Sheep, EnemyType.Rabbit, EnemyType.Cow_Big_Future, EnemyType.Cow_Big }.Select(t => Spawned(t).Length));
        // The running total grows from 7 by the 10 enemies of level C.
        Assert.Equal(7 + 10, EnemyManager.Instance.EnemyCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J36_EnemyEditorClampsSavesAndResets()
    {
        StartCity();
        var editor = EnemyEditorManager.Instance;
        // Opening the panel sets the time scale to 0, so the game pauses while counts are edited.
        editor.PanelOpen();
        Assert.Equal(0f, Time.timeScale);
        editor.ChangeSettings(true);
        Assert.True(EnemyEditorManager.IsOpen);
        // Each input field is named after its level and enemy type with a space between, for
        // example "E Rabbit".
        TMP_InputField Field(DisasterLevel level, EnemyType type) => GameObject.Find(level + " " + type).GetComponent<TMP_InputField>();
        // Before any edit, the field shows the table's count for E Rabbit, which is 2.
        Assert.Equal("2", Field(DisasterLevel.E, EnemyType.Rabbit).text);

        // The player types into each field and leaves it.
        var typed = new[] { ("150", EnemyType.Sheep, "99"), ("150", EnemyType.Car_Panda, "50"), ("150", EnemyType.Rabbit, "20"), ("150", EnemyType.Cow_Big, "10"), ("7", EnemyType.Cow_Big, "7"), ("-3", EnemyType.Sheep, "0"), ("abc", EnemyType.Rabbit, "0") };
        // Each tuple holds the typed text, the enemy type and the text expected after the edit
        // ends. The first five edits are at level E and the last two at level D. Over 150 is
        // clamped per type (Sheep 99, Car_Panda 50, Rabbit 20, Cow_Big 10), -3 becomes 0, and
        // "abc" becomes 0.
        for (int i = 0; i < typed.Length; i++)
        {
            var field = Field(i < 5 ? DisasterLevel.E : DisasterLevel.D, typed[i].Item2);
            field.text = typed[i].Item1;
            // onEndEdit is invoked by hand, as when the player leaves the field, since setting
            // text alone does not fire it.
            field.onEndEdit.Invoke(typed[i].Item1);
            Assert.Equal(typed[i].Item3, field.text);
        }
        var saved = SaveDataManager.Instance.Load(SaveKeyUtility.EnemyCountDictionary, new Dictionary<DisasterEnemyStruct, int>());
        // Seven edits leave six keys. E Cow_Big is written twice, and its later 7 takes the place
        // of 10 without moving its entry, so the values come out in first-edit order.
        Assert.Equal(new[] { 99, 50, 20, 7, 0, 0 }, saved.Values);
        Assert.Equal(20, saved[new DisasterEnemyStruct { disasterLevel = DisasterLevel.E, enemyType = EnemyType.Rabbit }]);

        // Reset forgets the counts and shows the table again; closing lets time run.
        editor.Reset();
        Assert.Equal("2", Field(DisasterLevel.E, EnemyType.Rabbit).text);
        Assert.Equal("5", Field(DisasterLevel.D, EnemyType.Sheep).text);
        // The default passed here is not empty, so if Load fell back to it the check would fail.
        // It passes only when an empty dictionary is stored.
        Assert.Empty(SaveDataManager.Instance.Load(SaveKeyUtility.EnemyCountDictionary, new Dictionary<DisasterEnemyStruct, int> { { default, 1 } }));
        editor.PanelClose();
        // Closing the panel puts the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(EnemyEditorManager.IsOpen);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FutureEnemyEditorSavesForBothButOverridesOnlyInTheNormalEra()
    {
        StartGame(SceneName.CityFuture);
        // One frame lets the scene's managers, including the future editor's instance, come up.
        Engine.Frame();
        var future = EnemyEditorManagerFuture.Instance;
        future.PanelOpen();
        future.ChangeSettings(true);
        Assert.Equal((0f, true), (Time.timeScale, EnemyEditorManagerFuture.IsOpen));
        var key = new DisasterEnemyStruct { disasterLevel = DisasterLevel.E, enemyType = EnemyType.Sheep };
        future.ValueChanged(DisasterLevel.E, EnemyType.Sheep, 7);
        // An edit in the future editor is written at once to the same save key the normal editor
        // uses.
        Assert.Equal(7, SaveDataManager.Instance.Load(SaveKeyUtility.EnemyCountDictionary, new Dictionary<DisasterEnemyStruct, int>())[key]);
        // In the Future era, Count gives back the table value passed in (3) and ignores the saved
        // 7.
        Assert.Equal(3, future.Count(3, DisasterLevel.E, EnemyType.Sheep));
        EraManager.CurrentEra = EraType.Normal;
        // In the Normal era, the saved 7 replaces the passed 3.
        Assert.Equal(7, future.Count(3, DisasterLevel.E, EnemyType.Sheep));
        EraManager.CurrentEra = EraType.Future;

        // Reset forgets the counts for both editors and shows the future's table again.
        var field = GameObject.Find("E Sheep").GetComponent<TMP_InputField>();
        // The field is set to a different value first, so the check after Reset shows that Reset
        // rewrote it with the table's 3.
        field.text = "7";
        future.Reset();
        Assert.Empty(SaveDataManager.Instance.Load(SaveKeyUtility.EnemyCountDictionary, new Dictionary<DisasterEnemyStruct, int> { { key, 1 } }));
        Assert.Equal("3", field.text);
        future.PanelClose();
        Assert.Equal((1f, false), (Time.timeScale, EnemyEditorManagerFuture.IsOpen));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RunningCarsKnockAnimalsOverOnceASecondAndHitsChangeClothes()
    {
        StartGame(SceneName.CityFuture);
        // 1.1 s of play lets the walker and the car on its path start moving.
        Engine.Seconds(1.1f);
        var walker = GameObject.Find("Walker");
        var puppet = walker.GetComponentInChildren<RootMotion.Dynamics.PuppetMaster>();
        var pelvis = puppet.GetComponentInChildren<Rigidbody>();
        var hitBox = walker.transform.Find("HitBox").gameObject;
        // The deer's body is no car; the flying truck is.
        hitBox.SendMessage("OnTriggerEnter", DeeeerManager.Instance.DHitboxScript.GetComponent<Collider>());
        // The deer's collider has no car on it, so the puppet stays alive.
        Assert.Equal(RootMotion.Dynamics.PuppetMaster.State.Alive, puppet.state);
        var car = Object.FindObjectOfType<CarPath>().GetComponent<Collider>();
        hitBox.SendMessage("OnTriggerEnter", car);
        // The truck's collider kills the puppet at once.
        Assert.Equal(RootMotion.Dynamics.PuppetMaster.State.Dead, puppet.state);
        Engine.Seconds(0.1f);
        var push = pelvis.velocity;
        // A tenth of a second later the pelvis has been pushed upward.
        Assert.True(push.y > 0);
        hitBox.SendMessage("OnTriggerEnter", car);
        Engine.Seconds(0.1f);
        // A second hit 0.1 s after the first changes nothing, because it falls within the
        // once-a-second limit.
        Assert.Equal(push, pelvis.velocity);
        Engine.Seconds(1f);
        hitBox.SendMessage("OnTriggerEnter", car);
        Engine.Seconds(0.1f);
        // More than a second after the first hit, a new hit pushes the body again.
        Assert.NotEqual(push, pelvis.velocity);

        // A state that lays it down turns its colliders off, and on again when it is left.
        var state = ScriptableObject.CreateInstance<NoCollidersBehavior>();
        // The state is entered directly with a default AnimatorStateInfo on layer 0. This needs no
        // animator controller.
        state.OnStateEnter(walker.GetComponent<Animator>(), default, 0);
        Assert.All(walker.GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));
        state.OnStateExit(walker.GetComponent<Animator>(), default, 0);
        Assert.All(walker.GetComponentsInChildren<Collider>(), c => Assert.True(c.enabled));

        // Each hit puts the next clothes on; the second civilian also swaps its face.
        var civil = GameObject.Find("HitMaterialChangerWithFace").transform;
        var clothes = civil.Find("Clothes").GetComponent<SkinnedMeshRenderer>();
        // The clothes cycle through indices 1, 2 and then 0, so three hits wrap back to the first
        // material, while Face 1 toggles on, off and on. Exactly one of the two faces is active
        // after each hit.
        foreach (var (i, face1) in new[] { (1, true), (2, false), (0, true) })
        {
            DeerHits("Attack_Human", civil.Find("HitBox").GetComponent<Collider>());
            Assert.Equal(("Clothes " + i, face1), (clothes.material.name, civil.Find("Face 1").gameObject.activeSelf));
            Assert.NotEqual(civil.Find("Face 0").gameObject.activeSelf, civil.Find("Face 1").gameObject.activeSelf);
            // Waits between hits before the next one is made.
            Engine.Seconds(0.6f);
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J37_PoliceCloseInStrikeAndTakeTheDeersHits()
    {
        StartCity();
        var rabbit = SpawnNearDeer(EnemyType.Rabbit, new Vector3(0, 0, 10));
        // Spawned 10 m from the deer, the rabbit starts in Attack and, 2.5 s later, is in
        // AttackNear with isAttacking set.
        Assert.Equal("Attack", StateOf(rabbit));
        Engine.Seconds(2.5f);
        Assert.Equal("AttackNear", StateOf(rabbit));
        Assert.True(rabbit.GetComponent<Animator>().GetBool("isAttacking"));

        DeerHits("Attack_Human", rabbit.GetComponentInChildren<EnemyHitBox>().GetComponent<Collider>());
        // One Attack_Human hit leaves the rabbit at 70 HP. It moves the rabbit to Attacked and
        // clears isAttacking.
        Assert.Equal(70f, rabbit.HP);
        Assert.Equal("Attacked", StateOf(rabbit));
        Assert.False(rabbit.GetComponent<Animator>().GetBool("isAttacking"));
        // Left alone for 10 s it goes back to its mode: attacking.
        Engine.Seconds(10.5f);
        Assert.Equal("AttackNear", StateOf(rabbit));

        // A walker that reaches its waypoint heads for the next.
        var walker = GameObject.Find("Walker").GetComponent<AgentAIController>();
        // The next waypoint is read before the walker is moved, because reaching the target
        // replaces walker.target.
        var next = walker.target.GetComponent<MalbersAnimations.MWayPoint>().NextTarget;
        Assert.False(walker.Agent.isStopped);
        walker.transform.position = walker.target.position;
        Engine.Frame();
        // After one frame at its target, the walker's target and agent destination are the next
        // waypoint, and the agent is still moving.
        Assert.Equal((next, next.position, false), (walker.target, walker.Agent.destination, walker.Agent.isStopped));

        // Far from the camera's view, its body is hidden.
        rabbit.transform.position = new Vector3(0, 0, -500);
        Engine.Frame();
        Assert.False(rabbit.transform.Find("Body").GetComponent<MeshRenderer>().enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KoalaAndMonkeyCloseInOnTheDeerOnlyInTheFuture()
    {
        // In the present the monkey stands where it came.
        StartCity();
        // In the present, the monkey keeps its spawn position for 2.5 s while staying in Attack.
        var saru = SpawnNearDeer(EnemyType.BigSaru, new Vector3(10, 0, 0));
        var start = saru.transform.position;
        Engine.Seconds(2.5f);
        Assert.Equal(("Attack", start), (StateOf(saru), saru.transform.position));

        // The tutorial flag is saved before CityFuture starts, as StartCity does for the City.
        ES3.Save(SaveKeyUtility.TutorialDone, true);
        StartGame(SceneName.CityFuture);
        Engine.Seconds(1);
        var koala = SpawnNearDeer(EnemyType.Koala_Big_Future, new Vector3(0, 0, 10));
        saru = SpawnNearDeer(EnemyType.BigSaru, new Vector3(10, 0, 0));
        Assert.Equal(("Attack", "Attack"), (StateOf(koala), StateOf(saru)));
        // 4 m/s from 10 m: within 3 m after 1.75 s, where they strike.
        Engine.Seconds(1.5f);
        // At 1.5 s both are still short of the 1.75 s mark and stay in Attack. By 2.0 s both have
        // switched to AttackNear.
        Assert.Equal(("Attack", "Attack"), (StateOf(koala), StateOf(saru)));
        Engine.Seconds(0.5f);
        Assert.Equal(("AttackNear", "AttackNear"), (StateOf(koala), StateOf(saru)));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J38_EnemyAttacksHurtTheDeer()
    {
        StartCity();
        var deer = DeeeerManager.Instance.DStatusScript;
        var hitbox = DeerHitbox;
        var panda = SpawnNearDeer(EnemyType.Car_Panda, new Vector3(0, 0, 10));
        // Its bite swings and touches the deer's hit box, once a swing.
        var bite = panda.GetComponentInChildren<EnemyHitCollider>();
        // The bite collider is enabled by hand, as the animation would do during a swing.
        bite.Enable();
        bite.gameObject.SendMessage("OnTriggerEnter", hitbox);
        Engine.Seconds(1);
        bite.gameObject.SendMessage("OnTriggerEnter", hitbox);
        // Two touches a second apart, within the same enabled swing, cost the deer 10 HP only
        // once.
        Assert.Equal(90f, deer.DeerHP);
        // Its bumper keeps hurting the deer that stays against it.
        panda.GetComponentInChildren<EnemyHitColliderSpecial>().gameObject.SendMessage("OnTriggerStay", hitbox);
        // One OnTriggerStay from the bumper takes another 10, even though the bite already hit.
        Assert.Equal(80f, deer.DeerHP);
        // Its animation fires a burst of three at the deer.
        int shots = ProjectileManager.projectileCounter;
        panda.GetComponent<EnemyGunWithoutHit>().Fire();
        Engine.Seconds(0.4f);
        // Within 0.4 s of Fire, the global projectile counter rises by exactly three.
        Assert.Equal(shots + 3, ProjectileManager.projectileCounter);
        // A sheep's spit carries the heavy attack that it names.
        Engine.Seconds(1);
        var sheep = SpawnNearDeer(EnemyType.Sheep, new Vector3(0, 0, 10));
        sheep.GetComponentInChildren<EnemyAttackParticle>().gameObject.SendMessage("OnParticleCollision", hitbox.gameObject);
        // The spit's particle collision takes 30 HP at once, against 10 each for the bite and
        // bumper.
        Assert.Equal(50f, deer.DeerHP);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J39_DeerBreaksDestructiblesWithHealthBars()
    {
        StartCity();
        var machine = GameObject.Find("Vending Machine").GetComponent<ObjectHasHealthBar>();
        // One antler hit takes the vending machine from its full HP to 90.
        DeerHits("Attack_Antlers", machine.GetComponent<Collider>());
        Assert.Equal(90f, machine.HP);
        var bar = HealthBarManager.Instance.GetComponentsInChildren<EnergyBar>().Single();
        // The hit creates exactly one health bar. It follows the machine and shows the machine's
        // current HP.
        Assert.Equal((machine.gameObject, 90), (bar.GetComponent<EnergyBarFollowObject>().followObject, bar.valueCurrent));
        Engine.Seconds(0.5f);
        // Half a second after the hit, the bar has been removed again.
        Assert.Empty(HealthBarManager.Instance.GetComponentsInChildren<EnergyBar>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J52_ArborFindsStateMachinesByName()
    {
        StartCity();
        var rabbit = SpawnNearDeer(EnemyType.Rabbit, new Vector3(0, 0, 40));
        SpawnNearDeer(EnemyType.Rabbit, new Vector3(0, 0, 50));
        // FindFSMs by name searches the whole scene, so both spawned rabbits are found. FindFSM on
        // a game object only searches that object.
        Assert.Equal(2, ArborFSM.FindFSMs("Rabbit").Length);
        Assert.Contains(ArborFSM.FindFSM("Rabbit"), ArborFSM.FindFSMs("Rabbit"));
        Assert.Same(rabbit.arborFSM, ArborFSM.FindFSM(rabbit.gameObject, "Rabbit"));
        Assert.Null(ArborFSM.FindFSM(rabbit.gameObject, "Sheep"));
        var mill = GameObject.Find("Mill");
        // The mill holds one CivilFemale state machine and no Rabbit one.
        Assert.Single(ArborFSM.FindFSMs(mill, "CivilFemale"));
        Assert.Empty(ArborFSM.FindFSMs(mill, "Rabbit"));
        // The game moves an FSM by a state's name.
        rabbit.ModeChange(AgentMode.Escape);
        Assert.Equal("Escape", StateOf(rabbit));
        // The parameter faces and the behaviour tree on their object run their frames.
        var arbor = GameObject.Find("Arbor Parameters");
        Assert.Same(arbor.GetComponent<Arbor.BehaviourTree.BehaviourTree>(), NodeGraph.FindGraph<Arbor.BehaviourTree.BehaviourTree>("Parameters"));
        // The "Parameters" FSM on the same object starts in its "Set" state. The ten frames after
        // it only need to run without exceptions.
        Assert.Equal("Set", ArborFSM.FindFSM(arbor, "Parameters").currentState.name);
        Engine.Frames(10);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PoliceDeathsDownToNoneStartTheExtinction()
    {
        StartCity();
        EnemyManager.Instance.EnemySpawn(DisasterLevel.E);
        // 5.5 s gives level E time to bring in all five of its police.
        Engine.Seconds(5.5f);
        var police = Spawned(EnemyType.Sheep).Concat(Spawned(EnemyType.Rabbit)).ToArray();
        Assert.Equal(5, EnemyManager.Instance.EnemyCount);
        var extinction = EnemyManager.Instance.ExtinctionAnimator;
        // Every police enemy but the first dies, so one is left and the extinction does not start.
        foreach (var enemy in police.Skip(1)) enemy.GetDamage(1000);
        Assert.Equal(1, EnemyManager.Instance.EnemyCount);
        Assert.False(extinction.GetBool("Start"));
        police[0].GetDamage(1000);
        Assert.Equal(0, EnemyManager.Instance.EnemyCount);
        Assert.True(extinction.GetBool("Start"));
        // StartCity's 1 s plus the 5.5 s here make 6.5 s of play, and the clock text shows
        // 0:00:06.
        Assert.Equal("0:00:06", EnemyManager.Instance.ExtinctTime.text);

        // The DLC's dolphins end their battle on the third death, police or not.
        DLCParent.Instance.DolphinAcitve(true);
        // A frame lets the dolphins, enabled through the DLC parent, come into being.
        Engine.Frame();
        var dolphins = Object.FindObjectsOfType<EnemyController>().Where(e => e.enemyType == EnemyType.DLC_Dolphin).ToArray();
        Assert.Equal(3, dolphins.Length);
        dolphins[0].GetDamage(1000);
        dolphins[1].GetDamage(1000);
        Assert.False(EnemyManager.Instance.ExtinctionAnimator_Dolphin.GetBool("Start"));
        dolphins[2].GetDamage(1000);
        Assert.True(EnemyManager.Instance.ExtinctionAnimator_Dolphin.GetBool("Start"));
        // After the third death, the dolphins' parent object is switched off.
        Assert.False(dolphins[2].transform.parent.gameObject.activeSelf);
        // Dolphin deaths leave EnemyCount at 0 and do not count against the police total.
        Assert.Equal(0, EnemyManager.Instance.EnemyCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EnemyHPFallsByDurabilityAndDeathGivesItsRewards()
    {
        StartCity();
        var koala = SpawnNearDeer(EnemyType.Koala_Big, new Vector3(0, 0, 30));
        koala.GetDamage(50);
        // 50 damage takes only 5 HP off the big koala.
        Assert.Equal(95f, koala.HP);
        koala.GetDamage(2000);
        // This one death gives 10.3 thrill, the Like_a_Truck achievement and the koala DLC unlock,
        // but not the holo unlock.
        Assert.Equal(10.3f, ThrillManager.Instance.CurrentThrill, 3);
        Assert.True(Achieved(ACHVType.Like_a_Truck));
        Assert.True(SaveDataManager.Instance.Load(SaveKeyUtility.DLCUnlock_Koala, false));
        Assert.False(SaveDataManager.Instance.Load(SaveKeyUtility.DLCUnlock_Koala_Holo, false));
        Engine.Frame();
        // A frame after death, the koala is destroyed, so Unity's null check on it is false. A
        // ragdoll clone takes its place under DiedBodies.
        Assert.False(koala);
        Assert.Equal("Koala_Big Ragdoll(Clone)", SpawnParentManager.Instance.DiedBodies.GetChild(0).name);

        SpawnNearDeer(EnemyType.Sheep, new Vector3(0, 0, 30)).GetDamage(1000);
        // The private sheep counter, read by reflection, counts this first sheep kill.
        Assert.Equal(1, Build.Get<int>(SteamAchievements.Instance, "countSheep"));
        SpawnNearDeer(EnemyType.BigSaru, new Vector3(0, 0, 30)).GetDamage(1000);
        Assert.True(Achieved(ACHVType.Big_Time_Monkey));
        // Thrill adds up over the three deaths: 10.3 for the koala, 1.3 for the sheep and 10.3 for
        // the monkey.
        Assert.Equal(10.3f + 1.3f + 10.3f, ThrillManager.Instance.CurrentThrill, 3);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AgentModeTransitionPicksTheStateOfEachMode()
    {
        StartCity();
        var civil = SpawnNearDeer(EnemyType.CivilMale, new Vector3(0, 0, 20));
        Assert.Equal("Idle", StateOf(civil));
        // Each dance is the next of three, in turn (OrderTransition).
        var modes = new[] { AgentMode.Escape, AgentMode.Attack, AgentMode.Follow, AgentMode.Greet, AgentMode.Dance, AgentMode.Dance, AgentMode.Dance, AgentMode.Dance, AgentMode.Deefy, AgentMode.Friend, AgentMode.Deefy, AgentMode.Idle };
        // Four Dance requests give Dance 1, 2, 3 and then 1 again. Deefy while in Friend leaves it
        // in Friend, so the third-to-last state stays Friend.
        var states = new[] { "Escape", "Attack", "Follow", "Greet", "Dance 1", "Dance 2", "Dance 3", "Dance 1", "Deefy", "Friend", "Friend", "Idle" };
        Assert.Equal(states, modes.Select(m => { civil.ModeChange(m); return StateOf(civil); }));
        // The dead keep their state.
        civil.Die();
        civil.ModeChange(AgentMode.Escape);
        Assert.Equal("Idle", StateOf(civil));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AgentGetDamageTurnsAngryAfterItsHitCount()
    {
        StartCity();
        var civil = SpawnNearDeer(EnemyType.CivilMale, new Vector3(0, 0, 20));
        var agent = civil.EnemyAgentController;
        // The first three hits put the civilian in the Attacked state but leave its mode at Idle.
        for (int hit = 1; hit <= 3; hit++)
        {
            civil.GetDamage(1);
            Assert.Equal(("Attacked", AgentMode.Idle), (StateOf(civil), agent.AgentMode));
        }
        // The fourth hit switches its mode to Attack.
        civil.GetDamage(1);
        Assert.Equal(("Attacked", AgentMode.Attack), (StateOf(civil), agent.AgentMode));
        // After about 10 s in Attacked, the civilian goes to the state of its mode, which is now
        // Attack.
        Engine.Seconds(10.5f);
        Assert.Equal("Attack", StateOf(civil));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DestructiblesLoseHPByDurabilityAndBreakWithThrillAndADrop()
    {
        StartCity();
        var busStop = GameObject.Find("Bus Stop").GetComponent<ObjectHasHealthBar>();
        busStop.GetDamage(50);
        // 50 damage takes 25 HP off the bus stop, so its full HP is 100.
        Assert.Equal(75f, busStop.HP);
        // Within its interval a second hit is refused.
        Assert.True(busStop.GetDamage(10, 0.5f));
        Assert.False(busStop.GetDamage(10, 0.5f));
        Assert.Equal(70f, busStop.HP);
        Engine.Seconds(0.6f);
        // After 0.6 s the interval has passed, and a 1000 hit breaks the bus stop.
        Assert.True(busStop.GetDamage(1000, 0.5f));
        Assert.True(busStop.hasBreak);
        // The break gives 2.3 thrill and hides the Sign child at once. The object itself is
        // destroyed a frame later.
        Assert.Equal(2.3f, ThrillManager.Instance.CurrentThrill, 3);
        Assert.False(busStop.transform.Find("Sign").gameObject.activeSelf);
        Engine.Frame();
        Assert.False(busStop);
        // The first drop of the present is the first equipment of the list.
        Assert.NotNull(GameObject.Find(DeeeerManager.Instance.DEquipCheckerScript.DEquipments[DEquipType.LA].Prefab.name + "(Clone)"));

        GameObject.Find("Dunkleosteus").GetComponent<ObjectHasHealthBar>().GetDamage(1000);
        Assert.True(Achieved(ACHVType.Dunkleosteus));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PowerPlantGoesDarkAfterItsCablesAreCut()
    {
        StartCity();
        var plant = PowerPlant.Instance;
        // The plant's private Building material and Saru object are read by reflection before
        // anything changes.
        var building = Build.Get<Material>(plant, "Building");
        var saru = Build.Get<GameObject>(plant, "Saru");
        foreach (var hamster in plant.GetComponentsInChildren<HamsterHasHealthBar>()) hamster.GetDamage(1000);
        Assert.Equal("Cable OFF", plant.transform.Find("Cable 1").GetComponent<MeshRenderer>().material.name);
        // With all hamsters down, the cables show their OFF material, but the building still glows
        // white and the monkey stays hidden.
        Assert.Equal(Color.white, building.GetColor("_EmissionColor"));
        Assert.False(saru.activeSelf);
        // The mill stops once the last civilian pushing it has been hit away.
        foreach (var slave in GameObject.Find("Slaves").GetComponentsInChildren<EnemyController>()) DeerHits("Attack_Human", slave.GetComponentInChildren<EnemyHitBox>().GetComponent<Collider>());
        Engine.Frame();
        // One frame after the last civilian is hit, the building's emission turns black,
        // reflections go to 0 and the monkey appears.
        Assert.Equal(Color.black, building.GetColor("_EmissionColor"));
        Assert.Equal(0f, RenderSettings.reflectionIntensity);
        Assert.True(saru.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RhinoChainEndsInTheLightsaber()
    {
        StartCity();
        for (int generation = 0; generation <= 5; generation++)
        {
            // At each step exactly one unbroken rhino exists.
            var rhino = Object.FindObjectsOfType<RhinoHasHealthBar>().Single(r => !r.hasBreak);
            // Durability doubles with each generation: 1, 2, 4, 8, 16 and 32 for generations 0 to
            // 5.
            Assert.Equal((generation, Mathf.Pow(2, generation)), (rhino.Generation, rhino.Durability));
            // No lightsaber appears before the sixth rhino breaks.
            Assert.Null(GameObject.Find("Lightsaber(Clone)"));
            rhino.GetDamage(1000000);
            // A frame lets the next generation's rhino, or at the end the lightsaber, come into
            // being.
            Engine.Frame();
        }
        Assert.DoesNotContain(Object.FindObjectsOfType<RhinoHasHealthBar>(), r => !r.hasBreak);
        Assert.NotNull(GameObject.Find("Lightsaber(Clone)"));
        Assert.True(Achieved(ACHVType.Rhinosaber));
        Assert.Empty(Engine.Exceptions);
    }
}
