using System;
using System.Collections.Generic;
using System.Linq;
using Arbor;
using Arbor.StateMachine.StateBehaviours;
using Cinemachine;
using MalbersAnimations;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using Object = UnityEngine.Object;

/// <summary>
/// Enemies and their state machines: the enemy table and its prefabs in the manager container; in
/// the city the enemy manager and its extinction screens, the enemy editor, the health bars and item
/// drops, the destructibles, the power plant with its hamster wheels and mill, and the rhino.
/// </summary>
public static partial class SceneTable
{
    const string RhinoPath = "Prefabs/City Residents/Rhino Total";

    /// <summary>The world police: everything the spawn tables send, but not civilians, DLC animals or the bosses of other eras.</summary>
    static bool IsPoliceType(EnemyType t)
    {
        return t != EnemyType.CivilMale && t != EnemyType.CivilFemale && t != EnemyType.You_Sheep && t != EnemyType.Deer_Future && t < EnemyType.DLC_Dolphin;
    }

    static float DurabilityOf(EnemyType t)
    {
        switch (t)
        {
            case EnemyType.Car_Panda: case EnemyType.Koala_Big_Future_Mini: return 3f;
            case EnemyType.Cow_Big: case EnemyType.Cow_Big_Future: return 5f;
            case EnemyType.BigSaru: case EnemyType.Koala_Big: case EnemyType.Koala_Big_Future: return 10f;
            default: return 1f;
        }
    }

    static partial void EnemiesContainer(GameObject container)
    {
        var data = Build.Get<EnemyDataScriptable>(container.GetComponentInChildren<ScriptableObjectManager>(true), "enemyData");
        data.EnemyList = ((EnemyType[])Enum.GetValues(typeof(EnemyType))).Select(type => new Enemy
        {
            enemyType = type,
            Durability = DurabilityOf(type),
            IsPolice = IsPoliceType(type),
            // A light hit, and a heavy one that knocks the deer over.
            EnemyAttackList = new List<EnemyAttack>
            {
                new EnemyAttack { Damage = 10, DamageInterval = 0.5f },
                new EnemyAttack { Damage = 30, activateRagdoll = true, effectType = EffectType.Explosion_M },
            },
            EnemyPrefab = Engine.CreateAsset(() => MakeEnemy(type)),
            Voices_Damaged = new List<AudioClip> { Build.Blank<AudioClip>(type + " Damaged") },
            Voices_Dead = new List<AudioClip> { Build.Blank<AudioClip>(type + " Dead") },
            DeadRagdoll = Engine.CreateAsset(() => Build.Object(type + " Ragdoll", null, typeof(Rigidbody))),
        }).ToArray();
        data.EnemySpawnList = SpawnTable(EnemyType.Cow_Big, EnemyType.Koala_Big);
        data.EnemySpawnList_Future = SpawnTable(EnemyType.Cow_Big_Future, EnemyType.Koala_Big_Future);
    }

    /// <summary>One entry a disaster level, E to A: who comes, the thrill to reach it, the hour it sets.</summary>
    static EnemySpawn[] SpawnTable(EnemyType cow, EnemyType koala)
    {
        var counts = new[]
        {
            new[] { (EnemyType.Sheep, 3), (EnemyType.Rabbit, 2) },
            new[] { (EnemyType.Sheep, 5), (EnemyType.Rabbit, 3), (EnemyType.Car_Panda, 1) },
            new[] { (EnemyType.Sheep, 5), (EnemyType.Rabbit, 5), (EnemyType.Car_Panda, 2), (cow, 1) },
            new[] { (EnemyType.Sheep, 10), (EnemyType.Rabbit, 5), (EnemyType.Car_Panda, 3), (cow, 2) },
            new[] { (EnemyType.Sheep, 10), (koala, 1) },
        };
        float[] thrill = { 10, 30, 60, 100, 150 };
        int[] hours = { 8, 11, 14, 17, 20 };
        return counts.Select((list, i) => new EnemySpawn
        {
            disasterLevel = (DisasterLevel)i,
            EnemySpawnCountList = list.Select(c => new EnemySpawnCount { enemyType = c.Item1, Count = c.Item2 }).ToList(),
            NecessaryThrill = thrill[i],
            Hour = hours[i],
        }).ToArray();
    }

    /// <summary>
    /// An enemy as its prefab holds it: the agent and its FSM, the controller, a body that the
    /// distance checker hides, its hit box and melee attack, and each kind's own weapon.
    /// </summary>
    public static GameObject MakeEnemy(EnemyType type, Type hitBox = null)
    {
        var go = Build.Object(type.ToString(), null, typeof(Animator), typeof(NavMeshAgent), typeof(EnemyAgentController), typeof(ArborFSM));
        bool police = IsPoliceType(type);
        Build.Set(go.GetComponent<EnemyAgentController>(), "agentMode", police ? AgentMode.Attack : AgentMode.Idle);
        var fsm = go.GetComponent<ArborFSM>();
        fsm.graphName = type.ToString();
        var enemy = Build.Add<EnemyController>(go, "enemyType", type, "arborFSM", fsm, "animator", go.GetComponent<Animator>(), "waitToRevive", 3f);
        Build.Add<CharacterDistanceChecker>(go, "obj", Build.Object("Body", go.transform, typeof(MeshRenderer)));
        // A running car that touches the hit box knocks the animal over.
        Build.Object("HitBox", go.transform, typeof(CapsuleCollider), hitBox ?? typeof(EnemyHitBox), typeof(EnemyBlowOff)).layer = LayerMask.NameToLayer("EnemyHitCollider");
        Build.Add<EnemyHitCollider>(Build.Object("Attack", go.transform), "enemyType", type);
        AddStates(fsm, enemy, police ? 1 : 3);

        if (type == EnemyType.Rabbit)
        {
            // Shoots when its laser sight is on the deer.
            var laser = Build.Object("LaserSight", go.transform, typeof(LineRenderer));
            var sight = Build.Add<LaserSight>(laser, "startTransform", Build.Object("Start", laser.transform).transform,
                "hitPointSphere", Build.Object("HitPoint", laser.transform).transform, "maxDistance", 30f, "lineRenderer", laser.GetComponent<LineRenderer>());
            Build.Add<EnemyGun>(go, "gunType", GunType.RabbitGun, "laserSight", sight, "FireFXParent", new List<Transform> { laser.transform });
        }
        else if (type == EnemyType.Car_Panda)
        {
            // Its animation fires bursts at the deer; its bumper hits what it drives into.
            Build.Add<EnemyGunWithoutHit>(go, "gunType", GunType.SMG02, "enemyController", enemy, "isRapid", true,
                "bullet_s", Build.Object("Muzzle", go.transform).transform);
            var bumper = Build.Object("Bumper", go.transform, typeof(BoxCollider));
            bumper.GetComponent<BoxCollider>().isTrigger = true;
            Build.Add<EnemyHitColliderSpecial>(bumper, "enemyType", type);
        }
        else if (type == EnemyType.Sheep)
        {
            // Its spit is a particle stream with the heavy attack.
            Build.Add<EnemyAttackParticle>(Build.Object("Spit", go.transform, typeof(ParticleSystem)), "enemyType", type, "attackIndex", 1);
        }
        return go;
    }

    /// <summary>
    /// The enemy FSM: "AgentTransition" goes to the state of the agent's mode (friends and deerified
    /// ones by friendship); "Attack" closes in on the deer and "AttackNear" strikes; "Attacked"
    /// counts hits and turns angry after attackedMoveCount, or goes back after 10 s of peace.
    /// </summary>
    static void AddStates(ArborFSM fsm, EnemyController enemy, int attackedMoveCount)
    {
        var s = new[] { "AgentTransition", "Idle", "Escape", "Attack", "AttackNear", "Follow", "Greet", "Dance", "Dance 1", "Dance 2", "Dance 3", "Friend", "Deefy", "Attacked", "Angry", "Die" }
            .ToDictionary(n => n, n => fsm.CreateState(n));
        Func<string, StateLink> link = n => new StateLink { stateID = s[n].stateID };
        foreach (var state in new[] { s["AgentTransition"], s["Angry"] })
        {
            if (state == s["Angry"]) Build.Set(fsm.AddBehaviour<AgentModeChange>(state), "newMode", AgentMode.Attack);
            var t = fsm.AddBehaviour<AgentModeTransition>(state);
            foreach (var mode in new[] { "Idle", "Escape", "Attack", "Follow", "Greet", "Dance" }) Build.Set(t, "_State_" + mode, link(mode));
        }
        var friend = fsm.AddBehaviour<AgentFriendTransition>(s["AgentTransition"]);
        Build.Set(friend, "_State_Friend", link("Friend"));
        Build.Set(friend, "_State_Enemy", link("Deefy"));

        fsm.AddBehaviour<AgentAnimation>(s["Idle"]);
        fsm.AddBehaviour<AgentAnimation>(s["Follow"]);
        Build.Set(fsm.AddBehaviour<AgentApproach>(s["Escape"]), "speed", 3f);
        var go = fsm.gameObject;
        var type = enemy.enemyType;
        fsm.AddBehaviour<AgentLookAtDeer>(s["Attack"]);
        // The future koala and the monkey walk straight at the deer (the monkey halts 2 m short);
        // the others run ahead. All turn fast and raise their alert mark while closing in.
        if (type == EnemyType.Koala_Big_Future) Build.Set(fsm.AddBehaviour<AgentApproachKoala>(s["Attack"]), "speed", 4f);
        else if (type == EnemyType.BigSaru) With(fsm.AddBehaviour<AgentApproachSaru>(s["Attack"]), "speed", 4f, "minDistance", 2f);
        else Build.Set(fsm.AddBehaviour<AgentApproach>(s["Attack"]), "speed", 4f);
        Build.Set(fsm.AddBehaviour<AgentAngularSpeed>(s["Attack"]), "speed", 360f);
        var alert = Build.Object("Alert", go.transform);
        alert.SetActive(false);
        With(fsm.AddBehaviour<ActivateOtherGameObject>(s["Attack"]), "_Target", alert, "_BeginActive", new FlexibleBool(true));
        // Steam puffs from it while it strikes.
        With(fsm.AddBehaviour<ArborParticle>(s["AttackNear"]), "particle", Build.Object("Rage", go.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(), "BeginActive", true);
        var near = fsm.AddBehaviour<DeerDistanceTransition>(s["Attack"]);
        Build.Set(near, "_NearDistance", 3f);
        Build.Set(near, "_NearState", link("AttackNear"));
        fsm.AddBehaviour<AgentAttack>(s["AttackNear"]);
        var far = fsm.AddBehaviour<DeerDistanceTransition>(s["AttackNear"]);
        Build.Set(far, "_FarDistance", 5f);
        Build.Set(far, "_FarState", link("Attack"));
        fsm.AddBehaviour<AgentLookAtDeer>(s["Friend"]);
        // A friend's head follows the deer and a heart grows over it.
        var look = go.AddComponent<MalbersAnimations.Utilities.LookAt>();
        look.Active = false;
        With(fsm.AddBehaviour<AgentLookAt>(s["Friend"]), "lookAt", look, "_BeginActive", true);
        var heart = Build.Object("Heart", go.transform);
        heart.transform.localScale = Vector3.zero;
        With(fsm.AddBehaviour<DoChangeState>(s["Friend"]), "target", heart.transform, "toScale", Vector3.one, "duration", 0.5f);
        Build.Set(fsm.AddBehaviour<AgentAction>(s["Greet"]), "triggerName", "Greet");
        // Each dance is the next of its three, in turn.
        Build.Set(fsm.AddBehaviour<OrderTransition>(s["Dance"]), "States", new List<StateLink> { link("Dance 1"), link("Dance 2"), link("Dance 3") });
        foreach (var n in new[] { "Dance 1", "Dance 2", "Dance 3" })
        {
            With(fsm.AddBehaviour<AgentAnimatorSetBool>(s[n]), "paramaterName", "Dance", "enable", true);
            Build.Set(fsm.AddBehaviour<AgentAnimatorSetTrigger>(s[n]), "paramaterName", n);
        }
        Build.Set(fsm.AddBehaviour<AgentAnimatorSetTrigger>(s["Deefy"]), "paramaterName", "Deefy");
        Build.Set(fsm.AddBehaviour<AgentAnimatorSetTrigger>(s["Die"]), "paramaterName", "Die");
        // Its fall moves it by the animation.
        With(fsm.AddBehaviour<AgentRootMotion>(s["Die"]), "BeginActive", true, "EndActive", true);
        var damage = fsm.AddBehaviour<AgentGetDamage>(s["Attacked"]);
        Build.Set(damage, "enemyController", enemy);
        Build.Set(damage, "attackedMoveCount", attackedMoveCount);
        Build.Set(damage, "_AttackedState", link("Angry"));
        Build.Set(damage, "_NotAttackedState", link("AgentTransition"));
    }

    /// <summary>Sets serialised fields by name, in pairs, as the inspector does.</summary>
    static T With<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2) Build.Set(target, (string)pairs[i], pairs[i + 1]);
        return target;
    }

    static partial void EnemiesCity()
    {
        var canvas = CityCanvas.transform;
        // (The spawned enemies' and bodies' parents, SpawnParentManager, come with the ride part.)
        Build.Object("Exploder", null, typeof(Exploder.Utils.ExploderSingleton));

        // The enemy manager: spawn points round the city, and the extinction screens.
        var spawnPoints = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            spawnPoints.Add(Build.Object("EnemySpawn " + i).transform);
            spawnPoints[i].position = new Vector3(i * 40 - 40, 0, 80);
        }
        var extinction = Build.Object("Extinction", canvas, typeof(RectTransform), typeof(Animator));
        var manager = Build.Add<EnemyManager>(Build.Object("EnemyManager"), "EnemySpawnPositionList", spawnPoints,
            "ExtinctionAnimator", extinction.GetComponent<Animator>(),
            "ExtinctionAnimator_Dolphin", Build.Object("Extinction Dolphin", canvas, typeof(RectTransform), typeof(Animator)).GetComponent<Animator>(),
            "ExtinctionAnimator_Tornade", Build.Object("Extinction Tornade", canvas, typeof(RectTransform), typeof(Animator)).GetComponent<Animator>(),
            "ExtinctTime", Build.Object("ExtinctTime", extinction.transform, typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        // Each disaster level's timeline sends its police at its end.
        var timelines = Object.FindObjectOfType<CityTimelineManager>();
        if (timelines)
            foreach (var pair in Build.Get<Dictionary<DisasterLevel, PlayableDirector>>(timelines, "DisasterTimelines"))
            {
                var level = pair.Key;
                pair.Value.stopped += d => manager.EnemySpawn(level);
            }

        // The enemy editor: a menu (edit, reset, close) and, for each level, a count field for each
        // type it offers.
        var editor = Build.Object("EnemyEditorManager", canvas, typeof(RectTransform));
        var editorManager = editor.AddComponent<EnemyEditorManager>();
        var panel = Build.Object("EnemyEditor", editor.transform, typeof(RectTransform), typeof(CanvasGroup));
        var menu = Build.Object("Menu", panel.transform, typeof(RectTransform), typeof(SelectableButtonGroup));
        Choice(menu.transform, "Edit", () => editorManager.ChangeSettings(true));
        Choice(menu.transform, "Reset", editorManager.Reset);
        Choice(menu.transform, "Close", editorManager.PanelClose);
        var contents = Build.Object("Contents", panel.transform, typeof(RectTransform), typeof(SelectableButtonGroup));
        foreach (DisasterLevel level in Enum.GetValues(typeof(DisasterLevel)))
            foreach (var type in new[] { EnemyType.Sheep, EnemyType.Rabbit, EnemyType.Car_Panda, EnemyType.Cow_Big })
            {
                var field = Build.Object(level + " " + type, contents.transform, typeof(RectTransform));
                var changer = Build.Add<EnemyCountChanger>(field, "disasterLevel", level, "enemyType", type);
                field.GetComponent<TMP_InputField>().onEndEdit.AddPersistentListener(changer.ValueChanged);
                var button = Build.Add<SelectableButton>(field, "selectedMark", Build.Object("Selected", field.transform));
                Build.Get<UnityEngine.Events.UnityEvent>(button, "ChoosedEvent").AddPersistentListener(changer.SelectInputField);
            }
        Build.Add<EnemyEditorManager>(editor, "CanvasGroup", panel.GetComponent<CanvasGroup>(),
            "EnemyEditorMenuGroup", menu.GetComponent<SelectableButtonGroup>(), "EnemyEditorContentsGroup", contents.GetComponent<SelectableButtonGroup>(),
            "editorCover", Build.Object("Cover", panel.transform, typeof(RectTransform)), "editorButtonCover", Build.Object("ButtonCover", panel.transform, typeof(RectTransform)));
        // In the future city the future's editor drives the same panel.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == SceneName.CityFuture)
            Build.Add<EnemyEditorManagerFuture>(editor, "CanvasGroup", panel.GetComponent<CanvasGroup>(),
                "EnemyEditorMenuGroup", menu.GetComponent<SelectableButtonGroup>(), "EnemyEditorContentsGroup", contents.GetComponent<SelectableButtonGroup>());
        panel.SetActive(false);

        // Health bars with their damage numbers, and the item drops.
        Build.Add<HealthBarManager>(Build.Object("HealthBarManager", canvas, typeof(RectTransform)), "healthBarPrefab",
            Engine.CreateAsset(() => Build.Object("HealthBar", null, typeof(RectTransform), typeof(EnergyBar), typeof(EnergyBarFollowObject))));
        Build.Object("UltimateTextDamage", canvas, typeof(RectTransform), typeof(Guirao.UltimateTextDamage.UltimateTextDamageManager));
        Build.Add<ItemDropManager>(Build.Object("ItemDropManager"), "DropEquipList", new List<DEquipType> { DEquipType.LA, DEquipType.DesertEagle },
            "prefab_katana", Engine.CreateAsset(() => KatanaItem(null, Vector3.zero)), "prefab_lightSaber", LightsaberPrefab());

        // A civilian walking its round of two waypoints: its agent plans, its animator walks.
        var walker = MakeEnemy(EnemyType.CivilMale);
        walker.name = "Walker";
        walker.transform.position = new Vector3(-20, 0, 20);
        Build.Add<AgentDesCheck>(Build.Object("DesCheck", walker.transform), "agent", walker.GetComponent<NavMeshAgent>());
        var ways = new[] { Build.Object("Waypoint A", null, typeof(MWayPoint)), Build.Object("Waypoint B", null, typeof(MWayPoint)) };
        for (int i = 0; i < 2; i++)
        {
            ways[i].transform.position = new Vector3(-20, 0, 40 - i * 40);
            Build.Set(ways[i].GetComponent<MWayPoint>(), "StoppingDistance", 1f);
            Build.Set(ways[i].GetComponent<MWayPoint>(), "NextTarget", ways[1 - i].transform);
        }
        Build.Add<AgentAIController>(walker, "target", ways[0].transform);
        // Its ragdoll: the puppet and its pelvis, which a blow pushes.
        var puppet = Build.Object("Puppet", walker.transform, typeof(RootMotion.Dynamics.PuppetMaster));
        Build.Object("Pelvis", puppet.transform, typeof(Rigidbody));
        Build.Set(walker.GetComponent<EnemyController>(), "puppetMaster", puppet.GetComponent<RootMotion.Dynamics.PuppetMaster>());

        // Civilians whose clothes change with each hit; the second also swaps between two faces.
        foreach (var changer in new[] { typeof(HitMaterialChanger), typeof(HitMaterialChangerWithFace) })
        {
            var civil = MakeEnemy(EnemyType.CivilFemale, changer);
            civil.name = changer.Name;
            civil.transform.position = new Vector3(changer == typeof(HitMaterialChanger) ? 30 : -30, 0, -30);
            var hitBox = (HitMaterialChanger)civil.transform.Find("HitBox").GetComponent(changer);
            Build.Set(hitBox, "skinnedMeshRenderer", Build.Object("Clothes", civil.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>());
            Build.Set(hitBox, "materials", new List<Material> { Build.Blank<Material>("Clothes 0"), Build.Blank<Material>("Clothes 1"), Build.Blank<Material>("Clothes 2") });
            if (hitBox is HitMaterialChangerWithFace)
            {
                var faces = new[] { Build.Object("Face 0", civil.transform), Build.Object("Face 1", civil.transform) };
                faces[1].SetActive(false);
                Build.Set(hitBox, "Faces", faces);
            }
        }

        // Destructibles.
        Destructible<ObjectHasHealthBar>("Vending Machine", new Vector3(10, 0, 10), 1f);
        var busStop = Destructible<ObejctHasHealthBarDestroyer>("Bus Stop", new Vector3(-10, 0, 10), 2f);
        Build.Set(busStop, "ExplodeObjects", new List<GameObject> { Build.Object("Sign", busStop.transform) });
        Destructible<HealthDunkleosteus>("Dunkleosteus", new Vector3(0, -5, -60), 5f);

        // The power plant: dark once its two hamster wheels and its mill have stopped.
        var plant = Build.Object("PowerPlant");
        plant.transform.position = new Vector3(100, 0, 0);
        var saru = MakeEnemy(EnemyType.BigSaru);
        saru.transform.SetParent(plant.transform, false);
        saru.SetActive(false);
        Build.Add<PowerPlant>(plant, "CableOFF", Build.Blank<Material>("Cable OFF"), "Building", Build.Blank<Material>("Power Plant"), "Saru", saru);
        for (int i = 0; i < 2; i++)
        {
            var wheel = Build.Object("Hamster Wheel " + i, plant.transform, typeof(AutoRotate));
            var hamster = Build.Object("Hamster", wheel.transform, typeof(Animator), typeof(BoxCollider));
            Build.Add<HamsterHasHealthBar>(hamster, "autoRotate", wheel.GetComponent<AutoRotate>(), "Cables", Cables(plant.transform, "Cable " + i));
        }
        var mill = Build.Object("Mill", plant.transform);
        var slaves = Build.Object("Slaves", mill.transform);
        foreach (var type in new[] { EnemyType.CivilMale, EnemyType.CivilFemale }) MakeEnemy(type).transform.SetParent(slaves.transform, false);
        Build.Add<SlaveRotator>(mill, "RotationSpeed", new Vector3(0, 10, 0), "SlaveParent", slaves.transform, "Cables", Cables(plant.transform, "Cable Mill"));

        Object.Instantiate(Resources.Load<GameObject>(RhinoPath)).transform.position = new Vector3(-100, 0, 0);

        // Arbor's parameters and graphs as objects carry them: the global and local containers, a
        // calculator and an action on them, a behaviour tree, and an FSM whose state sets one.
        var arbor = Build.Object("Arbor Parameters", null, typeof(GlobalParameterContainer), typeof(ParameterContainer), typeof(Arbor.ParameterBehaviours.GetParameterCalculator),
            typeof(Arbor.ParameterBehaviours.SetParameterAction), typeof(Arbor.BehaviourTree.BehaviourTree), typeof(ArborFSM));
        arbor.GetComponent<Arbor.BehaviourTree.BehaviourTree>().graphName = "Parameters";
        var parameters = arbor.GetComponent<ArborFSM>();
        parameters.graphName = "Parameters";
        parameters.AddBehaviour<Arbor.ParameterBehaviours.SetParameterBehaviour>(parameters.CreateState("Set"));
    }

    static T Destructible<T>(string name, Vector3 position, float durability) where T : ObjectHasHealthBar
    {
        var go = Build.Object(name, null, typeof(BoxCollider));
        go.transform.position = position;
        return Build.Add<T>(go, "Durability", durability);
    }

    static List<MeshRenderer> Cables(Transform parent, string name)
    {
        var cable = Build.Object(name, parent, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        cable.material = Build.Blank<Material>("Cable ON");
        return new List<MeshRenderer> { cable };
    }

    static GameObject LightsaberPrefab()
    {
        return Engine.CreateAsset(() => LightsaberItem(null, Vector3.zero));
    }

    static partial void EnemiesRegister()
    {
        // The rhino: broken open, it holds the next generation, and the sixth holds a lightsaber.
        Resources.Register(RhinoPath, () =>
        {
            var total = Build.Object("Rhino Total");
            var rhino = Build.Object("Rhino", total.transform, typeof(Animator), typeof(BoxCollider), typeof(CinemachineImpulseSource));
            var skin = Build.Object("Skin", rhino.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
            skin.material = Build.Blank<Material>("Rhino");
            var horn = Build.Object("Horn", rhino.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            horn.material = Build.Blank<Material>("Rhino Horn");
            var inside = Build.Object("Inside", rhino.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
            inside.enabled = false;
            var heart = Build.Object("Heart", rhino.transform);
            heart.SetActive(false);
            Build.Add<RhinoHasHealthBar>(rhino, "animator", rhino.GetComponent<Animator>(), "spawnParent", Build.Object("Belly", rhino.transform).transform,
                "hitBoxCollider", rhino.GetComponent<BoxCollider>(), "colliders", new List<Collider> { inside }, "lightsaber", LightsaberPrefab(),
                "Colors", new List<Color> { Color.black, Color.blue, Color.green, Color.yellow, Color.red, Color.white }, "skin", skin,
                "Skins", new List<MeshRenderer> { horn }, "impulseSource_Big", rhino.GetComponent<CinemachineImpulseSource>(), "heart", heart);
            return total;
        });
    }
}
