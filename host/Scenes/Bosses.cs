using System.Collections.Generic;
using Arbor;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Bosses and set pieces in the City: the boss dog with its gate, arms, switches, the dog alone, the arena's punching dog and hologram;
/// the sheep summoner with its missiles, the shark's missile and the TV man; and the TV man's data.
/// </summary>
public static partial class SceneTable
{
    static partial void BossesContainer(GameObject container)
    {
        // Three channels, each with its own picture and voice, and the noise between them.
        var data = Build.Get<TVManData>(container.GetComponentInChildren<ScriptableObjectManager>(true), "tvManData");
        data.TVManAssets = new List<TVManAsset>();
        for (int i = 0; i < 3; i++)
        {
            var voice = Build.Blank<AudioClip>("TV Voice " + i);
            voice.length = 1f;
            data.TVManAssets.Add(new TVManAsset { TName = "Channel " + i, TMaterial = Build.Blank<Material>("Channel " + i), TVoice = voice });
        }
        data.TVNoiseMaterial = Build.Blank<Material>("Noise");
    }

    static partial void BossesCity()
    {
        // The gate to the boss dog's arena; the sitting dog shows once level A has been reached.
        var gate = Build.Object("BossDogGate", null, typeof(BoxCollider));
        gate.GetComponent<BoxCollider>().isTrigger = true;
        Build.Add<BossDogGate>(gate, "Dog_Sit", Build.Object("Dog_Sit", gate.transform));
        var bossDog = MakeBossDog();
        // The BossDog timeline shows the boss at its end (its activation track).
        bossDog.SetActive(false);
        var timelines = Object.FindObjectOfType<CityTimelineManager>();
        if (timelines)
        {
            var intro = Timeline("Timeline BossDog", 5, timelines.transform);
            intro.stopped += d => bossDog.SetActive(true);
            Build.Get<Dictionary<PlayableType, PlayableDirector>>(timelines, "Timelines")[PlayableType.BossDog] = intro;
        }

        // The sheep summoner: its animation events spawn sheep and missiles.
        var muscle = Build.Object("Sheep Muscle", null, typeof(Animator));
        muscle.transform.position = new Vector3(60, 0, 60);
        var voice = Build.Blank<AudioClip>("Sheep Voice");
        voice.length = 1f;
        var spawns = new Transform[3];
        for (int i = 0; i < spawns.Length; i++)
        {
            spawns[i] = Build.Object("Missile Spawn " + i, muscle.transform).transform;
            spawns[i].localPosition = new Vector3(i * 2 - 2, 6, 0);
        }
        Build.Add<SheepMuscle>(muscle, "sheepSpawnTransform", Build.Object("Sheep Spawn", muscle.transform).transform,
            "Voices", new List<AudioClip> { voice }, "sheepMissile", SheepMissilePrefab(), "SpawnPositions", spawns,
            "explosion", Build.Object("Explosion", muscle.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            "explosionAudio", Build.Object("Explosion Audio", muscle.transform, typeof(AudioSource), typeof(ETFXPitchRandomizer)).GetComponent<ETFXPitchRandomizer>(),
            "voice", muscle.AddComponent<AudioSource>());

        // The shark's missile waits on its back, aiming, until it is launched.
        var shark = Build.Object("Shark Missile");
        shark.transform.position = new Vector3(-60, 10, 60);
        Build.Add<SharkMissile>(shark, "noise", new Vector2(10, 10), "noiseSpeed", 1f);

        // The TV man: a civilian whose screen is material slot 1.
        var tv = Build.Object("TV Man", null, typeof(CapsuleCollider), typeof(MeshRenderer));
        tv.transform.position = new Vector3(20, 0, -20);
        var screen = tv.GetComponent<MeshRenderer>();
        screen.materials = new[] { Build.Blank<Material>("TV Body"), Build.Blank<Material>("TV Screen") };
        Build.Add<TVMan>(tv, "tvMeshRenderer", screen, "enemyType", EnemyType.CivilMale);
        Build.Object("HitBox", tv.transform, typeof(CapsuleCollider), typeof(EnemyHitBox));
    }

    /// <summary>
    /// The boss dog: two bear arms holding police cars, a sheep on its back, a switch under each
    /// arm, and the dog alone that is left when both arms are broken.
    /// </summary>
    static GameObject MakeBossDog()
    {
        var arena = Build.Object("BossDog Arena").transform;
        arena.position = new Vector3(0, 0, 120);
        var go = Build.Object("BossDog", arena);
        var dog = go.AddComponent<BossDog>();
        Build.Add<EnemyController>(go, "enemyType", EnemyType.CivilMale, "isBoss", true, "arborFSM", go.GetComponent<ArborFSM>(), "animator", go.GetComponent<Animator>());
        var fsm = go.GetComponent<ArborFSM>();
        fsm.graphName = "BossDog";
        foreach (var state in new[] { "Idle", "Idle Far", "Down", "Dead" }) fsm.CreateState(state);
        var voices = new List<AudioClip>();
        for (int i = 0; i < 6; i++) voices.Add(Build.Blank<AudioClip>("Dog Voice " + i));
        Build.Add<DogSounds>(go, "DogVoices", voices, "audioSource", go.AddComponent<AudioSource>());

        var sides = new Dictionary<string, object>();
        foreach (var side in new[] { "R", "L" })
        {
            float x = side == "R" ? 8 : -8;
            var shoulder = Build.Object("Shoulder_" + side, go.transform);
            shoulder.transform.localPosition = new Vector3(x, 10, 0);
            var origin = Build.Object("Origin_" + side, shoulder.transform);
            var spine = Build.Object("BearSpine_" + side, shoulder.transform);
            var car = Build.Object("PoliceCar_" + side, spine.transform);
            var carBox = Build.Object("HitBox", car.transform, typeof(BoxCollider));
            Build.Add<BossDogHitBox>(carBox, "bossDog", dog, "hitType", side == "R" ? BossDogHitType.PoliceCarR : BossDogHitType.PoliceCarL);
            var ragdoll = Build.Object("BearRagdoll_" + side, go.transform);
            ragdoll.SetActive(false);
            // The switch that the deer steps on once the car is broken: it breaks the arm.
            var sw = Build.Object("Switch_" + side, go.transform, typeof(BoxCollider));
            sw.transform.localPosition = new Vector3(x * 3, 0, -20);
            var s = Build.Add<Switch>(sw, "Z_Normal", 0f, "Z_Pressd", -0.5f, "IsOnceOK", true);
            bool isRight = side == "R";
            Build.Get<UnityEngine.Events.UnityEvent>(s, "unityEvent").AddPersistentListener(() => dog.OnSwitchPressed(isRight));
            sides["BearSpine_" + side] = spine.transform;
            sides["Origin_" + side] = origin.transform;
            sides["Shoulder_" + side] = shoulder.transform;
            sides["DogShoulder_" + side] = Build.Object("DogShoulder_" + side, go.transform);
            sides["BearRagdoll_" + side] = ragdoll;
            sides["switch_" + side] = s;
        }
        foreach (var kv in sides) Build.Set(dog, kv.Key, kv.Value);
        Build.Add<BossDogHitBox>(Build.Object("Sheep", go.transform, typeof(BoxCollider)), "bossDog", dog, "hitType", BossDogHitType.Sheep);

        // The dog alone: hidden until both arms are broken, then it spins until its hit box breaks.
        var only = Build.Object("DogOnly", go.transform, typeof(Animator), typeof(AutoRotate), typeof(ArborFSM));
        var onlyFsm = only.GetComponent<ArborFSM>();
        onlyFsm.CreateState("Rotate");
        onlyFsm.CreateState("Dead");
        var spin = Build.Object("Spin Attack", only.transform, typeof(SphereCollider));
        Build.Add<BossDogOnly>(only, "animator", only.GetComponent<Animator>(), "autoRotate", only.GetComponent<AutoRotate>(),
            "arborFSM", onlyFsm, "hitCollider", Build.Add<EnemyHitColliderSpecial>(spin, "enemyType", EnemyType.CivilMale, "IsActive", false),
            "rotateSound", Build.Object("Rotate Sound", only.transform, typeof(AudioSource)).GetComponent<AudioSource>(),
            "endBGM", Build.Object("End BGM", only.transform, typeof(AudioSource)).GetComponent<AudioSource>(),
            "ragdollPrefab", Engine.CreateAsset(() => Build.Object("DogOnly Ragdoll")));
        only.GetComponent<AutoRotate>().enabled = false;
        Build.Add<BossDogHitBox>(Build.Object("HitBox", only.transform, typeof(BoxCollider)), "bossDog", dog, "hitType", BossDogHitType.Dog);
        // Its model's animator plays the fall, whose event swaps in the ragdoll.
        var model = Build.Object("Model", only.transform, typeof(Animator));
        Build.Set(only.GetComponent<BossDogOnly>(), "animator", model.GetComponent<Animator>());
        Build.Add<BossDogOnlyChild>(model, "bossDogOnly", only.GetComponent<BossDogOnly>());
        only.SetActive(false);

        // In the arena: a dog punching with one or two of its arms at random, barking each time,
        // and the boss's hologram, which only spins faster when hit.
        var dogArm = Build.Object("DogArm", arena, typeof(AudioSource));
        dogArm.transform.localPosition = new Vector3(30, 0, 0);
        var arms = new List<GameObject>();
        for (int i = 0; i < 4; i++) arms.Add(Build.Object("Arm " + i, dogArm.transform));
        Build.Add<DogArm>(dogArm, "Arms", arms, "RightArm", arms[0], "Wan", dogArm.GetComponent<AudioSource>());
        var holo = Build.Object("BossDog Holo", arena, typeof(BoxCollider), typeof(AutoRotate));
        holo.transform.localPosition = new Vector3(-30, 0, 0);
        Build.Add<BossDogHolo>(holo, "autoRotate", holo.GetComponent<AutoRotate>(), "addRotateSpeed", new Vector3(0, 30, 0));

        var wayCube = Build.Object("WayCube", go.transform, typeof(BoxCollider));
        Build.Add<EnemyHitColliderSpecial>(wayCube, "enemyType", EnemyType.CivilMale);
        Build.Add<BossDog>(go, "DogHead", Build.Object("DogHead", go.transform), "wayCube", wayCube, "dogOnly", only,
            "distance_Far", 150f, "distance_Near", 100f, "backDuration", 0.5f, "RotateCarAngles", new Vector3(0, 0, 90),
            "RotatedDuration", 0.5f, "DestroyedEfectType", EffectType.Explosion_L);
        Build.Fill(dog);
        return go;
    }

    /// <summary>A sheep missile, as its prefab holds it: the body that flies and its hit collider.</summary>
    static SheepMissile SheepMissilePrefab()
    {
        return Engine.CreateAsset(() =>
        {
            var go = Build.Object("Sheep Missile", null, typeof(SphereCollider));
            var missile = Build.Add<SheepMissile>(go, "effect", EffectType.Explosion_M, "noise", new Vector2(10, 10), "noiseSpeed", 1f);
            var hit = Build.Object("Hit Collider", go.transform, typeof(SphereCollider));
            hit.GetComponent<SphereCollider>().isTrigger = true;
            Build.Add<SheepMissileHitCollider>(hit, "sheepMissile", missile, "enemyType", EnemyType.Sheep);
            return missile;
        });
    }

    /// <summary>A timeline of the given length in seconds.</summary>
    static PlayableDirector Timeline(string name, double duration, Transform parent = null)
    {
        var director = Build.Object(name, parent).AddComponent<PlayableDirector>();
        director.duration = duration;
        return director;
    }

    /// <summary>The city's cut-scene manager: the first part that needs it makes it, the others add to it.</summary>
    static CityTimelineManager CityTimelines()
    {
        return Object.FindObjectOfType<CityTimelineManager>() ?? Build.Add<CityTimelineManager>(Build.Object("CityTimelineManager"));
    }
}
