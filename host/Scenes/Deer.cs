/*
 * Builds the player deer and fills the data assets it reads. DeerContainer replaces the attack
 * table and grows the gun effect list. DeerCity makes the deer, keeps it in Deer and adds a
 * three-view camera switch. MakeDeer puts the deer together on a root that carries DeeeerManager:
 * the four-legged head controller and its puppet, the human form, the hit box, rider, equipment
 * and grab checkers, the melee colliders, speed effect, camera rig, meshes, skins and beam. Its
 * order matters: each field a part is given by Fill is read only after that Fill, and the manager
 * gets its references last, once every part exists.
 */
using System.Collections.Generic;
using Cinemachine;
using MalbersAnimations;
using MalbersAnimations.Utilities;
using RootMotion.Dynamics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// The deer: the player of the City scene (DeeeerManager and every part its fields name, the input
/// manager, the camera rig) and its data assets.
/// </summary>
public static partial class SceneTable
{
    static partial void DeerContainer(GameObject container)
    {
        var assets = container.GetComponentInChildren<ScriptableObjectManager>(true);
        // The attack list is replaced, not appended to, so any entries the asset held before are
        // dropped. Dragon deals 2 damage with a DamageInterval of 0.1 seconds; if it hits at each
        // interval, that is 20 damage per second.
        var data = Build.Get<DeerAttackDataScriptable>(assets, "deerAttackData");
        // One entry per DAttackType, in its order: damage, interval, ragdoll.
        data.AttackList = new List<DeerAttack>
        {
            new DeerAttack { dAttackType = DAttackType.PunchRuch, Damage = 10 },
            new DeerAttack { dAttackType = DAttackType.PunchFinish, Damage = 30, activateRagdoll = true },
            new DeerAttack { dAttackType = DAttackType.Foot, Damage = 20, activateRagdoll = true },
            new DeerAttack { dAttackType = DAttackType.Human_Tackle, Damage = 30, activateRagdoll = true },
            new DeerAttack { dAttackType = DAttackType.Shot1, Damage = 5 },
            new DeerAttack { dAttackType = DAttackType.Shot2, Damage = 50, activateRagdoll = true, effectType = EffectType.Explosion_M },
            new DeerAttack { dAttackType = DAttackType.Dragon, Damage = 2, DamageInterval = 0.1f },
            new DeerAttack { dAttackType = DAttackType.DLC_GoldenGun, Damage = 0 },
            new DeerAttack { dAttackType = DAttackType.DLC_Sushi, Damage = 50, activateRagdoll = true, effectType = EffectType.Explosion_M },
        };
        // The deer's beam reads entries 20 and 21 of the gun table (Shot1, Shot2 by order).
        var effects = Build.Get<EffectDataScriptable>(assets, "effectData");
        while (effects.EffectGunList.Count < 22) effects.EffectGunList.Add(new Effect_Gun());
        // The loop grows the list to 22 entries, indices 0 to 21, so entries 20 and 21 exist;
        // entries already there are kept, and a longer list is left as it is.
        effects.EffectGunList[20].FireSFX = Build.Blank<AudioClip>("Shot1");
        // Only Shot1 gets a fire interval, 0.2 seconds.
        effects.EffectGunList[20].FireInterval = 0.2f;
        effects.EffectGunList[21].FireSFX = Build.Blank<AudioClip>("Shot2");
    }

    static partial void DeerCity()
    {
        // This is the same shared Deer field that PlayScene sets.
        Deer = MakeDeer();

        // A camera cycle with its name shown on the canvas, switched by a button.
        var cameras = Build.Object("CameraSwitch");
        var views = new GameObject[3];
        // Index 0 is Back, 1 is Side and 2 is Top. Only index 0 is left active, so the cycle
        // starts on the back view.
        for (int i = 0; i < 3; i++) views[i] = Build.Object(new[] { "Camera Back", "Camera Side", "Camera Top" }[i], cameras.transform);
        views[1].SetActive(false);
        views[2].SetActive(false);
        var cameraSwitch = Build.Add<CameraSwitch>(cameras, "objects", views,
            "text", Build.Object("Camera Name", CityCanvas.transform, typeof(Text)).GetComponent<Text>());
        // NextCamera is bound to the button's click.
        Build.Object("Camera Button", CityCanvas.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(cameraSwitch.NextCamera);
    }

    /// <summary>The player deer, as the deer prefab holds it (for any scene that has the player).</summary>
    public static GameObject MakeDeer()
    {
        var deer = Build.Object("DEEEER");
        var root = deer.transform;
        // DeeeerManager goes on the root first, but its references are set only at the end, after
        // every part exists.
        var d = deer.AddComponent<DeeeerManager>();
        deer.AddComponent<DInputManager>();

        // Head and body: the four-legged form.
        var headGo = Build.Object("HeadController", root, typeof(CapsuleCollider), typeof(HeadController), typeof(GravityController),
            typeof(MalbersInput), typeof(StepsManager), typeof(DRespawn), typeof(SoundEvent));
        var head = headGo.GetComponent<HeadController>();
        // The pelvis and neck rigidbodies under the puppet are the ones later given to the manager
        // as its puppet pelvis and neck rigidbodies.
        var puppet = Build.Object("PuppetMaster", root, typeof(PuppetMaster), typeof(BehaviourPuppet));
        var pelvis = Build.Object("Pelvis", puppet.transform, typeof(Rigidbody));
        var neckRig = Build.Object("Neck", pelvis.transform, typeof(Rigidbody));
        var neck = Build.Object("neckTransform", headGo.transform);
        var headBone = Build.Object("headTransform", neck.transform);
        // The head bone sits 0.5 up and 0.5 forward of the neck, inside the head controller.
        headBone.transform.localPosition = new Vector3(0f, 0.5f, 0.5f);
        // The head sets the shared puppet kinematic when the deer starts.
        headBone.AddComponent<DHead>();
        // The stuck marker is a separate asset with a hidden Mark child. The head controller gets
        // it as stuckPosiObj_original.
        var stuck = Engine.CreateAsset(() =>
        {
            var marker = Build.Object("StuckPosi");
            Build.Object("Mark", marker.transform).SetActive(false);
            return marker;
        });
        var human = Build.Object("Human", root, typeof(DHuman), typeof(Rigidbody), typeof(ThirdPersonEngineController.ThirdPersonEngine),
            typeof(ThirdPersonEngineController.tpPlayerInput), typeof(Fighter));
        Build.Add<HeadController>(headGo, "headTransform", headBone.transform, "neckTransform", neck.transform, "animal", headGo.GetComponent<Animal>(),
            "bPuppet", puppet.GetComponent<BehaviourPuppet>(), "stuckPosiObj_original", stuck,
            "humanHeadTransform", Build.Object("humanHead", human.transform).transform);
        // rig and RayCTRL are named in this Fill call and are then assigned directly a few lines
        // below.
        Build.Fill(head, "rig", "RayCTRL");
        var ray = headGo.GetComponent<RayController>();
        // The ray controller is filled before toTra, toTra_min and raycastDrawsParent are read
        // from it.
        Build.Fill(ray);
        // Public fields, so the prefab holds them before any Start.
        head.RayCTRL = ray;
        head.rig = headGo.GetComponent<Rigidbody>();
        // toTra sits 10 units ahead along z, and toTra_min sits 2 units ahead. The 10 matches the
        // RaycastDraw distance below.
        Build.Get<Transform>(ray, "toTra").localPosition = new Vector3(0f, 0f, 10f);
        Build.Get<Transform>(ray, "toTra_min").localPosition = new Vector3(0f, 0f, 2f);
        // The neck's ray reaches as far as the antlers' target.
        Build.Add<RaycastDraw>(Build.Object("RaycastDraw", Build.Get<Transform>(ray, "raycastDrawsParent")), "distance", 10f);

        // Hit box, with the blow-off and the police watcher.
        var hitbox = Build.Object("DHitbox", root, typeof(CapsuleCollider), typeof(DHitbox), typeof(DBlowOff), typeof(DEnemyChecker));
        hitbox.tag = "DHitBox";
        hitbox.layer = LayerMask.NameToLayer("DeerHitCollider");
        Build.Add<DHitbox>(hitbox, "HitboxPoint_Normal", Build.Object("HitboxPoint_Normal", headGo.transform).transform,
            "HitboxPoint_Human", Build.Object("HitboxPoint_Human", human.transform).transform, "blowOff", hitbox.GetComponent<DBlowOff>());
        // The enemy checker on the hit box gets a waitTime of 30.
        Build.Add<DEnemyChecker>(hitbox, "waitTime", 30f);

        // Rider, equipment, grab.
        var rider = Build.Fill(Build.Add<DRider>(Build.Object("Rider", root), "deerCollisionBox", headGo.GetComponent<CapsuleCollider>()));
        var equip = Build.Object("DEquipChecker", root, typeof(DEquipChecker));
        // boots is named in Fill and then set by hand, because the boots object is made under
        // EquipParent, which is read only after this Fill.
        var checker = Build.Fill(equip.GetComponent<DEquipChecker>(), "boots");
        var boots = Build.Object("boots", Build.Get<Transform>(checker, "EquipParent"), typeof(DEquip_Boots));
        Build.Set(checker, "boots", boots.GetComponent<DEquip_Boots>());
        // Every SkinType maps to the same transforms, so the skin doesn't change where equipment
        // or the grab attaches. The right-hand grab point is the human root.
        foreach (SkinType skin in System.Enum.GetValues(typeof(SkinType)))
        {
            checker.EquipTransform_Head_Normal[skin] = headBone.transform;
            checker.EquipTransform_Spine_Normal[skin] = pelvis.transform;
            checker.EquipTransform_Head_Human[skin] = Build.Get<Transform>(head, "humanHeadTransform");
            checker.EquipTransform_Spine_Human[skin] = human.transform;
            checker.GrabTransform_RightHand[skin] = human.transform;
        }
        var grab = Build.Fill(Build.Add<DGrabChecker>(Build.Object("DGrabChecker", human.transform), "humanFighter", human.GetComponent<Fighter>()), "CurrentTarget");

        // Attack parts: the melee colliders that animation events switch on.
        var antlersHit = Build.Add<DHitCollider>(Build.Object("Attack_Antlers", headBone.transform), "dAttackType", DAttackType.PunchRuch);
        var footHit = Build.Add<DHitCollider>(Build.Object("Attack_Foot", headGo.transform), "dAttackType", DAttackType.Foot);
        Build.Add<DHitCollider>(Build.Object("Attack_Human", human.transform), "dAttackType", DAttackType.Human_Tackle);

        // Speed effects; their attack box pushes and hits what it passes.
        var speed = Build.Fill(Build.Add<SpeedEffect>(Build.Object("SpeedEffect", root), "humanTPE", human.GetComponent<ThirdPersonEngineController.ThirdPersonEngine>()));
        // attackBox is read from the SpeedEffect after its Fill. It then gets the push force, a
        // Human_Tackle hit and a trigger capsule.
        var attackBox = Build.Get<GameObject>(speed, "attackBox");
        Build.Add<AttackForce>(attackBox, "_forceHeight", 0.5f, "_forcePower", 10f, "_torquePower", 5f);
        Build.Add<DHitColliderSpecial>(attackBox, "dAttackType", DAttackType.Human_Tackle);
        attackBox.AddComponent<CapsuleCollider>().isTrigger = true;

        var bread = Build.Object("DBread", root, typeof(DBread)).GetComponent<DBread>();
        // The bread position depends on the state: the head controller in Normal, the human in
        // Human and the rider in Ride.
        Build.Set(bread, "BreadPositions", new Dictionary<DSTATE, Transform>
        {
            { DSTATE.Normal, headGo.transform }, { DSTATE.Human, human.transform }, { DSTATE.Ride, rider.transform },
        });

        // Camera rig: the target follows a per-state parent; the pivot sets the distance; the
        // virtual camera shakes.
        var camTarget = Build.Object("CamTarget", root);
        var camPivot = Build.Object("CamPivot", camTarget.transform);
        var vcam = Build.Object("VCam", camPivot.transform, typeof(CinemachineVirtualCamera), typeof(CameraShake), typeof(CamQ));
        Build.Add<CameraShake>(vcam, "returnSpeed", 5f);
        // The camera's effect list holds the shake and the speed effect.
        Build.Add<CamQ>(vcam, "CamEffectList", new List<UpdateFromEx> { vcam.GetComponent<CameraShake>(), speed });
        // The field of view depends on the state: 60 normal, 70 ragdoll, 65 ride and 50 human,
        // changing at a speed of 0.5. Each state's target parent is an empty object under the part
        // that form moves with.
        Build.Add<CamTargetController>(deer, "camTarget", camTarget.transform, "camPivot", camPivot.transform,
            "VCam", vcam.GetComponent<CinemachineVirtualCamera>(),
            "inNormalCamTargetParent", Build.Object("CamParent_Normal", headGo.transform).transform,
            "inPuppetCamTargetParent", Build.Object("CamParent_Puppet", pelvis.transform).transform,
            "inRideCamTargetParent", Build.Object("CamParent_Ride", rider.transform).transform,
            "inHumanCamTargetParent", Build.Object("CamParent_Human", human.transform).transform,
            "FOVChangeSpeed", 0.5f, "FOV_Normal", 60f, "FOV_Ragdoll", 70f, "FOV_Ride", 65f, "FOV_Human", 50f);

        // Meshes and skins.
        var mesh = Build.Fill(deer.GetComponent<DMesh>());
        // Index 0 is the normal antler material and index 1 is the flash material, in the same
        // order as the renderers below.
        Build.Set(mesh, "AntlersMaterialSet", new List<Material> { Build.Blank<Material>("Antlers"), Build.Blank<Material>("Antlers_Flash") });
        // The antler renderers go under the equipment checker's AntlersParent.
        var antlers = Build.Get<Transform>(checker, "AntlersParent");
        Build.Set(mesh, "Antlers", new List<MeshRenderer>
        {
            Build.Object("Antlers_Normal", antlers, typeof(MeshRenderer)).GetComponent<MeshRenderer>(),
            Build.Object("Antlers_Flash", antlers, typeof(MeshRenderer)).GetComponent<MeshRenderer>(),
        });
        var normalSet = new List<GameObject>();
        var humanSet = new List<GameObject>();
        // Skins from Tiger to Giraffe are looped over by enum value. Each gets a hidden normal
        // object and a hidden human object, so the two lists stay index-aligned.
        for (var skin = SkinType.Tiger; skin <= SkinType.Giraffe; skin++)
        {
            normalSet.Add(Build.Object("Skin_" + skin, headGo.transform));
            humanSet.Add(Build.Object("Skin_" + skin + "_Human", human.transform));
            normalSet[normalSet.Count - 1].SetActive(false);
            humanSet[humanSet.Count - 1].SetActive(false);
        }
        Build.Set(mesh, "DLC_NormalSet", normalSet);
        Build.Set(mesh, "DLC_HumanSet", humanSet);
        Build.Fill(deer.GetComponent<DPhoto>());
        // The selfie object is read after the DPhoto's Fill and starts hidden.
        deer.GetComponent<DPhoto>().SelfieObj.SetActive(false);

        // The beam of the Space era: lightning 0 while charging, 1 when the charged shot is ready.
        var attack = Build.Add<DAttack>(deer, "neck", neck.transform);
        // Fill comes before the beam list is set.
        Build.Fill(attack);
        var beams = new List<DAttack.Beam>();
        for (int i = 0; i < 2; i++)
        {
            var lightning = Build.Object("Lightning" + i, headBone.transform);
            lightning.SetActive(false);
            // Beam 0 has a power of 1 and beam 1 a power of 2. Both lightnings start hidden.
            beams.Add(new DAttack.Beam { attackSphere = Build.Object("AttackSphere" + i, headBone.transform), lightning = lightning, power = i + 1 });
        }
        Build.Set(attack, "BeamList", beams);
        // The attack states' events (FootAttackState): 0 the antlers, 1 and 2 the feet.
        attack.EffectEventList = new List<UnityEvent> { new UnityEvent(), new UnityEvent(), new UnityEvent() };
        attack.EffectEventList[0].AddListener(antlersHit.Enable);
        // Events 1 and 2 both switch on the same foot collider.
        attack.EffectEventList[1].AddListener(footHit.Enable);
        attack.EffectEventList[2].AddListener(footHit.Enable);
        // InAttackCollider is read from the filled DAttack and starts switched off.
        Build.Get<Collider>(attack, "InAttackCollider").enabled = false;

        // The manager's own references.
        var main = GameObject.FindWithTag("MainCamera");
        Build.Add<DeeeerManager>(deer, "HeadControllerScript", head, "DRiderScript", rider, "DHumanScript", human.GetComponent<DHuman>(),
            "DHitboxScript", hitbox.GetComponent<DHitbox>(), "SpeedEffectScript", speed, "DEquipCheckerScript", checker,
            "DGrabCheckerScript", grab, "CameraShakeScript", vcam.GetComponent<CameraShake>(), "DBreadScript", bread,
            "DEnemyChecker", hitbox.GetComponent<DEnemyChecker>(), "Animator_Normal", headGo.GetComponent<Animator>(),
            "Animator_Human", human.GetComponent<Animator>(), "DeeeerCamera", main ? main.GetComponent<Camera>() : null,
            "DeeeerPuppet", puppet.GetComponent<PuppetMaster>(), "DeeeerPuppetPelvisRigidbody", pelvis.GetComponent<Rigidbody>(),
            "DeeeerPuppetNeckRigidbody", neckRig.GetComponent<Rigidbody>());
        // None of the five names passed to Fill here is set in the Add above.
        Build.Fill(d, "CamTargetCTRL", "DMeshScript", "DPhotoScript", "DAttackScript", "DStatusScript");
        // The dead post-process volume starts switched off.
        d.PostProcessVolume_Dead.enabled = false;
        return deer;
    }
}
