/*
 * Registers five scene builders under their scene names, so each name leads to a static method
 * that builds that scene's objects when it runs. The boss deer's city and the space battle start
 * from PlayScene, which sets up the shared city parts, the player deer, the era and the disaster
 * meter, and returns a new cut-scene manager. The duel, the hospital and the credits start from
 * SceneBase's canvas instead. Each timeline is a PlayableDirector of a fixed length made by
 * Timeline. Moves between scenes hang off a timeline's stopped event or a button, and go through a
 * SceneChanger.
 */
using System.Collections.Generic;
using Arbor;
using Arbor.StateMachine.StateBehaviours;
using AdvancedCustomizableSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bosses' own scenes: the boss deer's city (boss deer, koala beams, the You lasers), the duel,
/// the space battle, the hospital ending and the credits.
/// </summary>
public static partial class SceneTable
{
    static partial void BossesRegister()
    {
        // The two boss deer names lead to different builders: the first to the boss deer's city,
        // the second to the duel.
        UnityEngine.SceneManagement.SceneManager.Register(SceneName.CityFutureBossDeer, BossDeerScene);
        UnityEngine.SceneManagement.SceneManager.Register(SceneName.CityFutureBossDeer2, DuelScene);
        UnityEngine.SceneManagement.SceneManager.Register(SceneName.Space, SpaceScene);
        UnityEngine.SceneManagement.SceneManager.Register(SceneName.Hospital, HospitalScene);
        UnityEngine.SceneManagement.SceneManager.Register(SceneName.Credits, CreditsScene);
    }

    /// <summary>
    /// The player's part of a play scene: camera, canvas with the HUD and the pause menu, the deer,
    /// the era, the disaster level and the cut scenes' manager.
    /// </summary>
    static CityTimelineManager PlayScene(EraType era)
    {
        // BootCity and MenusCity run before anything else here, because the ThrillManager below is
        // parented under CityCanvas, which must already exist at that point.
        BootCity();
        MenusCity();
        // The result goes into the shared Deer field, the same field DeerCity sets, so the last
        // scene built holds the deer.
        Deer = MakeDeer();
        var wormholes = Build.Object("Wormholes");
        // One inactive Wormholes object is given to both of the EraManager's wormhole fields.
        wormholes.SetActive(false);
        var eraManager = Build.Object("EraManager", null, typeof(Animator));
        Build.Add<EraManager>(eraManager, "_CurrentEra", era, "animator", eraManager.GetComponent<Animator>(),
            "wormhole", wormholes, "wormhole2", wormholes);
        var letters = new List<Sprite>();
        // The sprites are added from E up to A, so index 0 is level E and index 4 is level A, the
        // level maxLevel is set to.
        foreach (var lv in new[] { "E", "D", "C", "B", "A" }) letters.Add(Build.Blank<Sprite>("Level " + lv));
        Build.Fill(Build.Add<ThrillManager>(Build.Object("ThrillManager", CityCanvas.transform), "AlphabetSprites", letters, "maxLevel", DisasterLevel.A));
        // This always adds a new CityTimelineManager rather than finding one as CityTimelines
        // does, so each play scene gets its own manager.
        return Build.Add<CityTimelineManager>(Build.Object("CityTimelineManager"));
    }

    static void BossDeerScene()
    {
        PlayScene(EraType.BossDeer);
        Build.Add<BossDeerManager>(Build.Object("BossDeerManager"), "timeline_Stand", Timeline("Timeline Stand", 5), "timeline_End", Timeline("Timeline End", 10));

        // The boss deer: it walks crawling until it has stood up, and can't be hit while attacking.
        var go = Build.Object("Boss Deer", null, typeof(ArborFSM), typeof(Animator));
        go.transform.position = new Vector3(0, 0, 100);
        var fsm = go.GetComponent<ArborFSM>();
        fsm.graphName = "BossDeer";
        var walk = fsm.CreateState("Walk");
        var crawl = fsm.CreateState("Walk Crawl");
        var stand = fsm.CreateState("Walk Stand");
        var attack = fsm.CreateState("Attack");
        fsm.CreateState("Damage");
        fsm.CreateState("Die");
        // BossDeerWalkTransition sits on the Walk state and has two links: the first goes to Walk
        // Crawl and the second to Walk Stand.
        var choose = fsm.AddBehaviour<BossDeerWalkTransition>(walk);
        // The links are set by state ID, so the target states must already exist when this runs,
        // which is why every state is created first.
        Build.Get<StateLink>(choose, "_FirstState").stateID = crawl.stateID;
        Build.Get<StateLink>(choose, "_SecondState").stateID = stand.stateID;
        var checker = Build.Object("HitChecker", go.transform, typeof(BoxCollider), typeof(BossDeerHitChecker));
        checker.tag = "BossDeerHitChecker";
        Build.Object("HitBox", go.transform, typeof(CapsuleCollider), typeof(EnemyHitBox));
        // The checker's box collider is the only entry in the BossDeer's hitCheckers.
        var boss = Build.Add<BossDeer>(go, "arborFSM", fsm, "hitCheckers", new List<Collider> { checker.GetComponent<BoxCollider>() });
        // The Attack state's flag behaviour is given this BossDeer; this ties the attack to the
        // rule above that it can't be hit while attacking.
        Build.Set(fsm.AddBehaviour<BossDeerAttackFlag>(attack), "bossDeer", boss);
        Build.Add<EnemyController>(go, "enemyType", EnemyType.Deer_Future, "arborFSM", fsm, "animator", go.GetComponent<Animator>());

        // A koala whose beam state fires its mouth beam, and the You on a koala, fired by name.
        var koala = Build.Object("Koala", null, typeof(ArborFSM), typeof(AudioSource));
        koala.transform.position = new Vector3(40, 0, 80);
        var koalaFsm = koala.GetComponent<ArborFSM>();
        koalaFsm.graphName = "Koala";
        koalaFsm.CreateState("Idle");
        // The AgentBeam sits on the Beam state, so it is entering that state that fires; its list
        // holds a single beam placed at the koala's mouth.
        var beam = koalaFsm.AddBehaviour<AgentBeam>(koalaFsm.CreateState("Beam"));
        Build.Set(beam, "KoalaBeams", new List<KoalaBeam> { Beam(koala.transform) });
        Build.Set(beam, "audioSource", koala.GetComponent<AudioSource>());
        var you = Build.Object("YouKoala", null, typeof(ArborFSM));
        you.transform.position = new Vector3(-40, 0, 80);
        var youFsm = you.GetComponent<ArborFSM>();
        youFsm.CreateState("Idle");
        // The You's LaserStart state holds its own beam, built by Beam at the same offset the
        // koala's beam uses.
        Build.Set(youFsm.AddBehaviour<AgentYouBeam>(youFsm.CreateState("LaserStart")), "koalaBeam", Beam(you.transform));
        Build.Add<YouKoala>(you, "fsm", youFsm);

        // Ten Yous whose mouths open and fire lasers one after another.
        var lasers = Build.Object("MouseLaserController");
        var fsms = new List<ArborFSM>();
        var faces = new List<CharacterCustomController>();
        // Both lists get one entry per You, in the same order, so LaserFSMs[i] and CCCs[i] always
        // belong to the same You.
        for (int i = 0; i < 10; i++)
        {
            var y = Build.Object("You " + i, lasers.transform, typeof(ArborFSM));
            var f = y.GetComponent<ArborFSM>();
            foreach (var state in new[] { "Idle", "OpenMouse", "LaserStart" }) f.CreateState(state);
            fsms.Add(f);
            // Each face controller gets both a male and a female character, each built under that
            // You.
            faces.Add(Build.Add<CharacterCustomController>(y, "male", Character("Male", y.transform), "female", Character("Female", y.transform)));
        }
        Build.Add<MouseLaserController>(lasers, "LaserFSMs", fsms, "CCCs", faces);
    }

    /// <summary>A mouth beam and the shot and wave prefabs it copies.</summary>
    static KoalaBeam Beam(Transform parent)
    {
        // The beam sits 3 up and 1 forward of its parent. The shot and wave are separate assets
        // made by Engine.CreateAsset, one with a BeamParam and one with a BeamWave, and the
        // KoalaBeam copies them.
        var go = Build.Object("Beam", parent, typeof(BeamParam));
        go.transform.localPosition = new Vector3(0, 3, 1);
        return Build.Add<KoalaBeam>(go, "Shot2", Engine.CreateAsset(() => Build.Object("Beam Shot", null, typeof(BeamParam))),
            "Wave", Engine.CreateAsset(() => Build.Object("Beam Wave", null, typeof(BeamWave))));
    }

    static void DuelScene()
    {
        // This scene doesn't call PlayScene, so the duel has no player deer and no city HUD, only
        // SceneBase's canvas.
        var canvas = SceneBase().transform;
        Build.Object("Exploder", null, typeof(Exploder.Utils.ExploderSingleton));
        // The pad's navigation of the last choice.
        Build.Object("SelectableButtonManager", null, typeof(SelectableButtonManager));
        // Index 0 is the player and index 1 is the boss. The Shot timeline runs for 80 seconds,
        // while Dont Shot runs for only 2.
        var manager = Build.Add<BigBossFighterManager>(Build.Object("BigBossFighterManager"),
            "Bosses", new[] { Fighter("Player", true), Fighter("Boss", false) }, "AttackInterval", 6f,
            "intro1", Timeline("Intro 1", 1), "intro2", Timeline("Intro 2", 1), "end", Timeline("End", 3),
            "shot", Timeline("Shot", 80), "dontShot", Timeline("Dont Shot", 2),
            "DogVoices", new[] { Build.Blank<AudioClip>("Dog 0"), Build.Blank<AudioClip>("Dog 1") });
        // Each UI animation is set under a field name that is also the name of its object.
        foreach (var name in new[] { "buttonsDescription", "buttonsDescriptionOpener", "HowToPlay" })
            Build.Set(manager, name, Build.Object(name, canvas, typeof(RectTransform), typeof(UIAnimation)).GetComponent<UIAnimation>());
        // The last choice: shoot, or not.
        var choice = Build.Object("Choice", canvas, typeof(RectTransform), typeof(SelectableButtonParent));
        Build.Set(manager, "choiceButton", choice.GetComponent<SelectableButtonParent>());
        // Each pair links a button name to one of the manager's handlers: Shot calls Choice_Shot
        // and DontShot calls Choice_DontShot.
        foreach (var (name, pick) in new (string, UnityEngine.Events.UnityAction)[] { ("Shot", manager.Choice_Shot), ("DontShot", manager.Choice_DontShot) })
        {
            var button = Choice(choice.transform, name, pick);
            button.gameObject.AddComponent<Button>();
            // Each button's neighbours are given as offsets: -1 to the left and 1 to the right.
            Build.Add<SelectableButton>(button.gameObject, "nextLeft", -1, "nextRight", 1);
        }
        foreach (var name in new[] { "UI", "LoadBlack", "DiedPanel", "toTitleText" })
            Build.Set(manager, name, Build.Object(name, canvas, typeof(RectTransform)));
        // Fill comes after every explicit Set. The next lines use PostProcessVolume_Dead and
        // dogVoice, which no line above sets, so they must come after Fill.
        Build.Fill(manager);
        // The died panel starts hidden, and the dead post-process volume starts switched off.
        Build.Get<GameObject>(manager, "DiedPanel").SetActive(false);
        manager.PostProcessVolume_Dead.enabled = false;
        // An AudioSource is added to the object of the dog voice's pitch randomizer.
        Build.Get<ETFXPitchRandomizer>(manager, "dogVoice").gameObject.AddComponent<AudioSource>();
        // The pause menu: its Back closes it.
        var menu = Build.Object("Menu", canvas).AddComponent<MenuManagerWithoutUIManager>();
        // The panel has a single button, Back, which calls DoMenu(false) on this same menu.
        menu.MenuParent = ButtonPanel("Menu Panel", canvas, ("Back", () => menu.DoMenu(false)));
    }

    /// <summary>A duel fighter: its shield, trails, bars and animator.</summary>
    static BigBossFighter Fighter(string name, bool isPlayer)
    {
        var go = Build.Object(name);
        var fighter = Build.Add<BigBossFighter>(go, "isPlayer", isPlayer, "shieldFadeDuration", 0.2f, "colorChangeDuration", 0.2f,
            "shakeDuration", 0.2f, "shakeStrength", 1f, "shakeVibrato", 10, "blue", Color.blue,
            "Trails", new[] { Build.Object("Trail L", go.transform), Build.Object("Trail R", go.transform) });
        // shieldBreakOriginal is read only after Fill, and is then hidden.
        Build.Fill(fighter);
        Build.Get<GameObject>(fighter, "shieldBreakOriginal").SetActive(false);
        return fighter;
    }

    static void SpaceScene()
    {
        var timelines = PlayScene(EraType.Space);
        var end = Timeline("Timeline SpaceEnd", 30, timelines.transform);
        // This replaces the Timelines dictionary outright rather than adding to it, so it holds
        // only SpaceEnd.
        Build.Set(timelines, "Timelines", new Dictionary<PlayableType, UnityEngine.Playables.PlayableDirector> { { PlayableType.SpaceEnd, end } });
        // The end goes on to the hospital.
        var changer = Build.Object("SceneChanger").AddComponent<SceneChanger>();
        // When the 30-second end timeline stops, the SceneChanger loads the hospital.
        end.stopped += d => changer.Load_ForEvent(SceneName.Hospital);

        // The battle runs along its timeline; the waves of Yous are its parts.
        var go = Build.Object("SpaceManager");
        var hearts = Build.Object("Hearts", CityCanvas.transform, typeof(RectTransform), typeof(EnergyBarToolkit.RepeatedRendererUGUI));
        // The battle timeline lasts 166.6 seconds. Two wave objects are given, and wave2Time and
        // wave3Time are set to 3000 and 6000.
        Build.Add<SpaceManager>(go, "battleTimeline", Timeline("Timeline Battle", 166.6, go.transform),
            "bar", Build.Object("Battle Bar", CityCanvas.transform, typeof(RectTransform), typeof(EnergyBar)).GetComponent<EnergyBar>(),
            "audio", Build.Object("You Voice", go.transform, typeof(AudioSource), typeof(ETFXPitchRandomizer)).GetComponent<ETFXPitchRandomizer>(),
            "wave2Time", 3000f, "wave3Time", 6000f, "repeated", hearts.GetComponent<EnergyBarToolkit.RepeatedRendererUGUI>(),
            "wave1", Build.Object("Wave 1", go.transform), "wave2", Build.Object("Wave 2", go.transform));
        // The intro plays at the scene's start; its end starts the battle.
        var intro = Timeline("Timeline Intro", 5, go.transform);
        Build.Get<UnityEngine.Events.UnityEvent>(intro.gameObject.AddComponent<EventScript>(), "event_Start").AddPersistentListener(intro.Play);
        // The SpaceManager is looked up when the intro stops, not when this handler is added.
        intro.stopped += d => go.GetComponent<SpaceManager>().StartBattle();
        // Below the battle: falling out of it kills.
        var fall = Build.Object("DeadCollider", null, typeof(BoxCollider), typeof(DeadCollider));
        // The trigger sits 100 units below the origin.
        fall.transform.position = new Vector3(0, -100, 0);
        fall.GetComponent<BoxCollider>().isTrigger = true;
    }

    static void HospitalScene()
    {
        var canvas = SceneBase().transform;
        var credits = Build.Object("Credits", canvas, typeof(RectTransform));
        // The credits start hidden. The scroller is given both the credits and the hospital room.
        credits.SetActive(false);
        var room = Build.Object("Hospital Room");
        var scroller = Build.Add<CreditScroller2>(Build.Object("CreditScroller"), "credits", credits.GetComponent<RectTransform>(),
            "hospital", room);
        var ending = Timeline("Ending", 90);
        Build.Add<Hospital>(Build.Object("Hospital"), "ending", ending, "LoadBlack", Build.Object("LoadBlack", canvas, typeof(RectTransform)),
            "creditScroller", scroller);
        // The ending's end goes back to the title, unless the room was left for the credits, whose end goes there.
        var changer = Build.Object("SceneChanger").AddComponent<SceneChanger>();
        // The room is checked at the moment the ending stops, so a room hidden before then is
        // enough to skip loading the title.
        ending.stopped += d => { if (room.activeSelf) changer.Load_ForEvent(SceneName.Title); };
    }

    static void CreditsScene()
    {
        var canvas = SceneBase().transform;
        var list = Build.Object("Credits List", canvas, typeof(RectTransform)).transform;
        // The heading stays first and the closing line last; the names between are sorted.
        foreach (var name in new[] { "Staff", "Yamada", "Abe", "Sato", "Kato", "Thanks For Playing" })
            Build.Object(name, list, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = name;
        // With startIndex 1, child 0 (the heading) stays where it is, and sorting begins at the
        // second child.
        Build.Add<CreditsSort>(Build.Object("CreditsSort"), "targetParent", list, "startIndex", 1);
        var changer = Build.Object("SceneChanger").AddComponent<SceneChanger>();
        // The Back button goes to the title through the SceneChanger.
        Click(canvas, "Back", () => changer.Load_ForEvent(SceneName.Title));
    }
}
