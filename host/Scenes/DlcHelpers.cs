using System.Collections.Generic;
using moveen.example;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// The small helpers that run in the city: platform gating, random dressing, followers, rigidbody
/// helpers, the step-up feelers, the bowls, the flying feet, effect leftovers and UI bits. The
/// debug tools and the asset samples stand under a root that is off as the game ships; a
/// developer (or a test) turns it on.
/// </summary>
public static partial class SceneTable
{
    /// <summary>The random dressing's prefab (a test places another copy).</summary>
    public static GameObject DressingPrefab;

    static void DlcHelpers()
    {
        var root = Build.Object("Helpers").transform;
        var canvas = CityCanvas.transform;
        var hitbox = Deer.GetComponentInChildren<DHitbox>(true).transform;
        Rigidbody Body(string name, Transform parent, params System.Type[] types)
        {
            var go = Build.Object(name, parent, types);
            return go.GetComponent<Rigidbody>() ?? go.AddComponent<Rigidbody>();
        }

        // Platform gating (this is the PC build): the key guide's text on, the pad guide's off; the
        // PC links stay, the console links and the PlayStation guide hide; the Xbox tag goes.
        var platform = Build.Object("Platform", canvas, typeof(RectTransform));
        var keyGuide = Build.Object("Key Guide", platform.transform, typeof(RectTransform), typeof(Text));
        Build.Add<ActiveBehaviour>(keyGuide, "behaviour", keyGuide.GetComponent<Text>());
        var padGuide = Build.Object("Pad Guide", platform.transform, typeof(RectTransform), typeof(Text));
        Build.Add<ActiveBehaviour>(padGuide, "behaviour", padGuide.GetComponent<Text>(), "PC", false);
        Build.Object("PC Links", platform.transform, typeof(RectTransform), typeof(ActivePlatform));
        Build.Add<ActivePlatform>(Build.Object("Console Links", platform.transform, typeof(RectTransform)), "PC", false);
        Build.Add<PlayStationSetActive>(Build.Object("PS Guide", platform.transform, typeof(RectTransform)), "activePS", true);
        var tag = Build.Object("Gamer Tag", platform.transform, typeof(RectTransform));
        Build.Add<XboxGamerTagDisplay>(tag, "_text", Build.Object("Name", tag.transform, typeof(Text)).GetComponent<Text>(),
            "_image", Build.Object("Picture", tag.transform, typeof(Image)).GetComponent<Image>());
        Build.Add<PSEnterButtonIconChanger>(platform, "circleSprite", Build.Blank<Sprite>("Circle"), "crossSprite", Build.Blank<Sprite>("Cross"));
        platform.AddComponent<XboxPluginInitializer>();
        Build.Object("NXPostProcess", root, typeof(NXPostProcessDisabler));

        // Random dressing, a prefab placed in the city: litter (each piece half the time), a
        // flower bed (half the time), one of three passers-by, a sushi plate.
        DressingPrefab = Engine.CreateAsset(() =>
        {
            var dressing = Build.Object("Random Dressing", null).transform;
            var litter = Build.Object("Litter", dressing, typeof(RandomActiveChildren));
            for (int i = 0; i < 6; i++) Build.Object("Can " + i, litter.transform);
            Build.Add<RandomAppearance>(Build.Object("Flower Bed", dressing), "percent", 50f);
            var crowd = Build.Object("Passer-by", dressing);
            var skins = new List<SkinnedMeshRenderer>();
            for (int i = 0; i < 3; i++) skins.Add(Build.Object("Look " + i, crowd.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>());
            Build.Add<RandomSkinnedMesh>(crowd, "Skins", skins);
            var plate = Build.Object("Sushi Plate", dressing, typeof(MeshFilter));
            Build.Add<SushiMeshRandomizer>(plate, "meshFilter", plate.GetComponent<MeshFilter>());
            return dressing.gameObject;
        });
        Object.Instantiate(DressingPrefab, root).name = "Random Dressing";

        // Followers: a shadow under the deer, a statue watching it, a drone and a marker on it,
        // the ground under it, a moveen walker kept 1 m beside its body, a rail locked on x = 0.
        var followers = Build.Object("Followers", root).transform;
        Build.Add<FollowX>(Build.Object("Shadow", followers), "t", Deer.transform);
        Build.Object("Statue Head", followers, typeof(LookAtDeer));
        var drone = Build.Object("Drone", followers, typeof(SmoothTracker)).GetComponent<SmoothTracker>();
        drone.m_target = hitbox;
        Build.Add<TransformUpdater>(Build.Object("Marker", followers), "target", hitbox);
        Build.Object("UnderGround", followers, typeof(UnderGround));
        var moveen = Build.Object("Moveen Body", followers);
        var walker = Build.Object("Moveen", moveen.transform);
        walker.transform.localPosition = new Vector3(1, 0, 0);
        Build.Add<MoveenWarp>(walker, "target", moveen.transform);
        Build.Object("Rail", followers, typeof(LockAxis), typeof(BodyFix), typeof(TransformLocker));
        var area = Build.Object("DevelopingArea", followers);
        area.transform.localScale = new Vector3(20, 1, 20);
        Build.Add<DevelopingArea>(area, "developper", Build.Object("Developper", followers).transform, "topArm", Build.Object("TopArm", area.transform).transform,
            "buttomArm", Build.Object("ButtomArm", area.transform).transform, "lookTarget", Build.Object("LookTarget", area.transform).transform);

        // The flying feet: the foot trails its effect point; the trail plays where it touches.
        var footPoint = Build.Object("Foot Point", followers);
        footPoint.transform.position = new Vector3(0, 0, 5);
        var foot = Build.Object("Fly Foot", followers, typeof(Animator), typeof(Rigidbody), typeof(Fly), typeof(FlyEffect));
        Build.Add<FlyFollower>(foot, "target", footPoint.transform);

        // Rigidbody helpers: debris kicked off (gone after 3 s), a spun can, a box that settles to
        // sleep, one asleep from the start, a roly-poly, a speed limit over them all, the deer's
        // ragdoll pusher, an old ragdoll removed after 5 s.
        var bodies = Build.Object("Bodies", root, typeof(RigidbodyManager), typeof(ShakeManager), typeof(PuppetPostionSetter));
        var limited = new List<Rigidbody>
        {
            Body("Debris", bodies.transform, typeof(RigidBodyAddForceCustom)),
            Body("Spun Can", bodies.transform, typeof(RigidbodyAddForce)),
            Body("Settling Box", bodies.transform, typeof(BoxCollider), typeof(RigidbodySleep)),
            Body("Sleeping Box", bodies.transform, typeof(RigidbodySleepStart)),
        };
        Build.Add<CenterOfMass>(Body("Roly-poly", bodies.transform).gameObject, "forceUp", 1f);
        Build.Add<SpeedLimitter>(bodies, "RigidbodyList", limited, "MaxMagnitude", 50f);
        Body("Ragdoll Pusher", bodies.transform, typeof(DAddForce));
        Build.Object("Old Ragdoll", bodies.transform, typeof(RagdollDestroyer));

        // The deer's human body feels for steps ahead of its feet.
        var human = Deer.GetComponentInChildren<DHuman>(true).transform;
        var stepChild = Build.Object("StepUpChild", human, typeof(BoxCollider), typeof(StepUpChild)).GetComponent<StepUpChild>();
        Build.Add<StepUp>(Build.Object("StepUp", human, typeof(BoxCollider)), "stepUpChild", stepChild, "layerMask", (LayerMask)1);
        stepChild.GetComponent<BoxCollider>().isTrigger = true;
        human.Find("StepUp").GetComponent<BoxCollider>().isTrigger = true;

        // The bowls: P puts them back where they stood.
        var bowls = new List<GameObject>();
        var bowlRoot = Build.Object("Bowls", root);
        for (int i = 0; i < 3; i++)
        {
            bowls.Add(Body("Bowl " + i, bowlRoot.transform).gameObject);
            bowls[i].transform.position = new Vector3(-10 + i, 0, -10);
        }
        Build.Add<BowlController>(bowlRoot, "BowlObjs", bowls);

        // Effect leftovers: a puff returned to its pool when done (with no pool it goes), a chunk
        // blown up at once, a puddle that splashes, a cow statue that turns to beef.
        var puff = Build.Object("Smoke Puff", root, typeof(ParticleSystem));
        var particles = puff.GetComponent<ParticleSystem>();
        particles.duration = 1f;
        var done = puff.AddComponent<DestroyOnParticlesDone>();
        Build.Get<UnityEvent>(Build.Add<EventScript>(puff), "event_Awake").AddPersistentListener(() => { done.Initialize("Smoke Puff"); particles.Play(); });
        Build.Object("Debris Chunk", root, typeof(DestroyOnStart));
        var puddle = Build.Object("Puddle", root, typeof(BoxCollider));
        puddle.GetComponent<BoxCollider>().isTrigger = true;
        Build.Add<TouchAndEffect>(puddle, "effectObj", Engine.CreateAsset(() => Build.Object("Splash", null, typeof(ParticleSystem))), "targetTag", "DHitBox");
        var statue = Build.Object("Cow Statue", root);
        var beef = Build.Object("Beef", statue.transform);
        beef.SetActive(false);
        Build.Add<BeBeef>(statue, "cow", Build.Object("Cow", statue.transform), "beef", beef);
        Build.Object("Switch Key", root, typeof(SwitchKey), typeof(DModeChange));
        Build.Add<PosToShader>(Build.Object("Grass", root, typeof(MeshRenderer)), "positionTargetTransform", hitbox, "positionTargetTransform_Damaged", hitbox,
            "RendererList", new List<Renderer> { root.Find("Grass").GetComponent<MeshRenderer>() });
        root.Find("Grass").GetComponent<MeshRenderer>().sharedMaterial = Build.Blank<Material>("Grass");
        var glass = Build.Object("Glass Deer", root, typeof(SkinnedMeshRenderer));
        glass.GetComponent<SkinnedMeshRenderer>().sharedMaterial = Build.Blank<Material>("Glass");
        Build.Add<TransparentShaderController>(glass, "smeshRenderer", glass.GetComponent<SkinnedMeshRenderer>());

        // UI bits: a colour button, a round button that ignores clicks on its clear corners, the
        // event system check, the zone banner and pointer animations, a settings row.
        var ui = Build.Object("UI Helpers", canvas, typeof(RectTransform), typeof(EventSystemChecker), typeof(ActionButtons), typeof(ZoneUIAnimation), typeof(UIPointerAnimation));
        Build.Object("Color Button", ui.transform, typeof(RectTransform), typeof(Image), typeof(ImageColorChanger));
        var round = Build.Object("Round Button", ui.transform, typeof(RectTransform), typeof(Image));
        round.GetComponent<Image>().sprite = new Sprite { name = "Round", texture = new Texture2D(4, 4), rect = new Rect(0, 0, 4, 4) };
        round.AddComponent<AlphaButtonClickMask>();
        // The language list of the settings, read from the settings' language source.
        Build.Add<I2.Loc.LanguagePopup>(Build.Object("Language Popup", ui.transform, typeof(RectTransform)), "Source", Object.FindObjectOfType<I2.Loc.LanguageSource>());
        var setting = Build.Object("Setting Row", ui.transform, typeof(RectTransform));
        Build.Add<SettingScript>(setting, "toggle", Build.Object("Toggle", setting.transform, typeof(Toggle)).GetComponent<Toggle>(),
            "slider", Build.Object("Slider", setting.transform, typeof(Slider)).GetComponent<Slider>());

        DlcDebugAndSamples();
    }

    /// <summary>Debug tools and asset samples: off in the scene as shipped.</summary>
    static void DlcDebugAndSamples()
    {
        var root = Build.Object("Debug & Samples");
        root.SetActive(false);
        var ui = Build.Object("Overlay", root.transform, typeof(RectTransform), typeof(Canvas));

        // Debug tools: the arrow command, the pad monitor, the timeline tester (T), the hitscan
        // gun, the screen size readout, notes, the booster test rig.
        Build.Add<DebugObject>(Build.Object("DebugObject", root.transform), "Weapons", Build.Object("Weapons", root.transform));
        Build.Object("InControlExample", root.transform, typeof(InControlExample));
        Build.Object("TimelineTester", root.transform, typeof(PlayableDirector), typeof(TimelineTester));
        Build.Object("FireTest", root.transform, typeof(Hitscanner), typeof(FireTest));
        Build.Object("ScreenSize", ui.transform, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(ScreenSizeUIText));
        Build.Add<Memo>(Build.Object("Memo", root.transform, typeof(GizmoVisualizer), typeof(PoolVisualizer), typeof(LockObjects)), "test", "note");
        // The booster test rig: Human boosts the body, A and D burst sideways; a view watches it.
        var rig = Build.Object("Booster Test", root.transform, typeof(Rigidbody), typeof(AudioSource));
        var booster = Build.Add<Test.Booster>(Build.Object("Booster", rig.transform), "particles",
            new[] { Build.Object("Jet", rig.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>() });
        var burst = Build.Object("Boost Burst", rig.transform);
        burst.SetActive(false);
        var sound = rig.GetComponent<AudioSource>();
        Build.Add<Test.BoosterController>(rig, "Boosters", new List<Test.Booster> { booster }, "rigidbody", rig.GetComponent<Rigidbody>(),
            "boosterForce", 10f, "boosterForce_front", 10f, "boosterForce_jump", 10f, "sfx_in_boost", sound, "sfx_exp_boost", sound,
            "sfx_end_boost", sound, "boostExpObj", burst);
        Build.Object("View", root.transform, typeof(Test.View)).GetComponent<Test.View>().Target = rig.transform;

        // Asset samples: reset on click, next scene on N, forced reset, a menu loader, mouse look,
        // a time-controlled move, a HUD with dials, a turret that fires at random, a turntable,
        // a follow camera, a look-at, a pointer on the mouse, the sea animals' demos.
        Build.Object("LevelReset", ui.transform, typeof(RectTransform), typeof(Image), typeof(LevelReset));
        Build.Object("NextScene", ui.transform, typeof(RectTransform), typeof(Button), typeof(NextScene));
        Build.Object("ForcedReset", root.transform, typeof(ForcedReset));
        Build.Add<MenuSceneLoader>(Build.Object("MenuSceneLoader", root.transform), "menuUI",
            Engine.CreateAsset(() => Build.Object("Sample Menu", null, typeof(RectTransform), typeof(Canvas))));
        Build.Object("MouseLook", root.transform, typeof(Rigidbody), typeof(MouseLook));
        var mover = Build.Object("TimeControl", root.transform, typeof(DoTweenTarget));
        mover.GetComponent<DoTweenTarget>().ToMovePosision = new Vector3(0, 2, 0);
        Build.Add<SampleTimeControl>(mover, "doTweenTarget", mover.GetComponent<DoTweenTarget>());
        var hud = Build.Object("HUD", ui.transform, typeof(RectTransform), typeof(Animator));
        Transform Dial(string name) => Build.Object("Text", Build.Object(name, hud.transform, typeof(RectTransform)).transform, typeof(RectTransform), typeof(Text)).transform.parent;
        Build.Add<HUDmanager>(hud, "mobilePartHUD_Yrotation", Dial("Dial Y"), "mobilePartHUD_Xrotation", Dial("Dial X"),
            "name_txt", Build.Object("Name", hud.transform, typeof(Text)).GetComponent<Text>());
        var turret = Build.Object("Turret", root.transform, typeof(Rigidbody), typeof(AudioSource), typeof(DG.Tweening.DOTweenAnimation));
        Build.Add<WeaponAttack>(turret, "fireParticle", Build.Object("Fire", turret.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            "fireSFX", turret.GetComponent<AudioSource>(), "bodyRig", turret.GetComponent<Rigidbody>(), "powerReat", 1f,
            "dOTweenAnimation", turret.GetComponent<DG.Tweening.DOTweenAnimation>());
        var table = Build.Object("Turntable", root.transform);
        Build.Add<GameObjectRotator>(table, "target", table, "rotationSpeed", new Vector2(0.1f, 0.1f));
        var follow = Build.Object("FollowCamera", root.transform, typeof(FollowTargetCamera)).GetComponent<FollowTargetCamera>();
        follow.Target = Deer.transform;
        follow.positionOffset = new Vector3(0, 3, -6);
        Build.Object("LookAtTarget", root.transform, typeof(LookAtTargetController)).GetComponent<LookAtTargetController>().Target = Deer.transform;
        Build.Object("Mouse Pointer", ui.transform, typeof(RectTransform), typeof(CenterOnMouse));
        // The sea animals' demo controllers (keys and axes drive each animal) and their camera.
        var fish = Build.Object("Dunkleosteus Demo", root.transform, typeof(DunkleosteusCharacter), typeof(DunkleosteusUserController));
        Build.Object("Ammonite Demo", root.transform, typeof(AmmoniteCharacter), typeof(AmmoniteUserController));
        Build.Object("Anomalocaris Demo", root.transform, typeof(AnomalocarisCharacterScript), typeof(AnomalocarisUserControllerScript));
        Build.Object("Demo Camera", root.transform, typeof(DunkleosteusCameraScript)).GetComponent<DunkleosteusCameraScript>().target = fish;
    }
}
