using System.Collections.Generic;
using AdvancedCustomizableSystem;
using MalbersAnimations;
using MalbersAnimations.HAP;
using MalbersAnimations.Utilities;
using MoreMountains.HighroadEngine;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

/// <summary>
/// Grab, ride, skins, civilians and the custom character: the deer's grab, mount, civilian and
/// skin parts; in the city the katana and lightsaber, the parked vehicles with their drivable
/// prefabs, the mounts and the civilians; the skin zones (in the DLC's boxes); the character
/// editor; YouManager.
/// </summary>
public static partial class SceneTable
{
    static partial void RideContainer(GameObject container)
    {
        // The custom character lasts the whole run: the editor saves it, the city and space read it.
        Build.Add<YouManager>(Build.Object("YouManager", container.transform));
    }

    static partial void RideCharacterEdit()
    {
        var edit = Build.Object("CharacterCustom");
        var ccc = Build.Add<CharacterCustomController>(edit, "male", Character("Male", edit.transform), "female", Character("Female", edit.transform));
        // The editor's buttons: the body, and OK to finish.
        var canvas = CharacterEditCanvas.transform;
        Click(canvas, "Gender", ccc.ChangeGender);
        Click(canvas, "OK", Build.Add<CharacterEditManager>(edit, "ccc", ccc).Finish);
    }

    static CharacterCustomization Character(string name, Transform parent)
    {
        return Build.Object(name, parent, typeof(CharacterCustomization)).GetComponent<CharacterCustomization>();
    }

    static partial void RideCity()
    {
        bool future = SceneManager.GetActiveScene().name == SceneName.CityFuture;
        var d = Deer.GetComponent<DeeeerManager>();
        var head = d.HeadControllerScript.gameObject;
        var human = d.DHumanScript.transform;
        var mesh = Deer.GetComponent<DMesh>();
        var city = Build.Object("Ride").transform;

        // The deer: the weapons shown in the hand while held, the mount and civilian watchers.
        var grab = d.DGrabCheckerScript;
        grab.GrabObjects[GrabType.Katana] = Build.Object("Held Katana", human);
        grab.GrabObjects[GrabType.Lightsaber] = Build.Object("Held Lightsaber", human);
        grab.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        var vehicles = d.DRiderScript.DVehicleCheckerScript;
        vehicles.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        Build.Add<DMountChecker>(head, "rider", d.DRiderScript.Rider3rdPersonScript);
        Build.Add<DCivilChecker>(Build.Object("DCivilChecker", head.transform), "distance", 10f);

        // Skins: each DLC skin's human body copies the deer's human animator; the You skin wears the
        // custom character; the bread follows the deer with its IK.
        var converters = new List<AnimationConverter>();
        var humanType = System.Enum.ToObject(typeof(AnimationConverter).GetNestedType("AnimType", System.Reflection.BindingFlags.NonPublic), 1);
        foreach (var skin in Build.Get<List<GameObject>>(mesh, "DLC_HumanSet"))
        {
            skin.AddComponent<Animator>();
            converters.Add(Build.Add<AnimationConverter>(skin, "from", d.Animator_Human, "animType", humanType));
        }
        Build.Add<SkinAnimationManager>(Deer, "deer_human", d.Animator_Human, "HumanAnims", converters);
        foreach (var set in new[] { "DLC_NormalSet", "DLC_HumanSet" })
        {
            var you = Build.Get<List<GameObject>>(mesh, set)[SkinType.You - SkinType.Tiger];
            Build.Add<CharacterCustomController>(you, "IsYou", true, "male", Character("Male", you.transform), "female", Character("Female", you.transform));
        }
        var bread = d.DBreadScript;
        var ik = Build.Object("Bread IK", bread.transform, typeof(CCDIK)).GetComponent<CCDIK>();
        bread.BreadInfos = new[]
        {
            new DBread.BreadInfo { CCDIK = ik, Target_Normal = head.transform, Target_Human = human, Target_Ride = d.DRiderScript.transform },
        };

        // Cut scenes: the AKIRA jet's take-off and the bread's change (other parts add theirs).
        var timelines = CityTimelines();
        var played = Build.Get<Dictionary<PlayableType, PlayableDirector>>(timelines, "Timelines");
        played[PlayableType.AKIRA] = Timeline("Timeline AKIRA", 5, timelines.transform);
        played[PlayableType.Bread] = Timeline("Timeline Bread", 5, timelines.transform);

        // Things to grab: a katana, a lightsaber, a crate, and the civilians.
        KatanaItem(city, new Vector3(3, 0, 3));
        LightsaberItem(city, new Vector3(-3, 0, 3));
        Grabbable("Crate", city, new Vector3(0, 0, -3));
        Civilian(EnemyType.CivilMale, city, new Vector3(0, 0, 6));
        Civilian(EnemyType.CivilFemale, city, new Vector3(6, 0, 6));

        // Vehicles: the parked ones are swapped for their drivable prefab, by type, while ridden.
        var parents = Build.Object("SpawnParentManager");
        Build.Add<SpawnParentManager>(parents, "Vehicles", Build.Object("Vehicles", parents.transform).transform,
            "Enemies", Build.Object("Enemies", parents.transform).transform, "DiedBodies", Build.Object("DiedBodies", parents.transform).transform);
        Build.Object("Highroad InputManager", city, typeof(InputManager));
        Build.Add<VehicleManager>(Build.Object("VehicleManager", city),
            "VehicleCamZs", new Dictionary<VehicleType, float> { { VehicleType.Other, 2f }, { VehicleType.Dragon, 4f }, { VehicleType.Cow, 3f }, { VehicleType.Robo, 5f } },
            "CityVehicleList", new List<GameObject> { Drivable("Car_CargoTruck Drive"), Drivable("AKIRA Drive", VehicleType.Other, true),
                Drivable("Ship Drive", VehicleType.Ship) });
        Build.Object("HumanPresetsManager", city, typeof(HumanPresetsManager));
        var truck = Parked("Car_CargoTruck", CityVehicleType.Car_CargoTruck, city, new Vector3(15, 0, 0));
        if (future)
        {
            // In the future the truck flies along its road, wheels folded.
            Build.Set(truck, "isFlyingCar", true);
            var tires = Build.Object("Tires", truck.transform, typeof(VehicleTire)).GetComponent<VehicleTire>();
            tires.Tires = new List<Transform> { Build.Object("Tire L", tires.transform).transform, Build.Object("Tire R", tires.transform).transform };
            var road = new List<Transform> { Build.Object("Road 0", city).transform, Build.Object("Road 1", city).transform };
            road[1].position = new Vector3(15, 10, 100);
            Build.Add<CarPath>(truck.gameObject, "points", road);
        }
        else Parked("AKIRA", CityVehicleType.AKIRA, city, new Vector3(-15, 0, 0));

        // Mounts: the rider gets on in their trigger; getting on and off calls their scripts.
        var dragon = Mount("Dragon", VehicleType.Dragon, city, new Vector3(0, 0, -20));
        dragon.AddComponent<LookAt>();
        // Its breath: a trigger that burns what it touches.
        var fire = Build.Object("DragonFire", dragon.transform, typeof(SphereCollider), typeof(DragonFire));
        fire.GetComponent<SphereCollider>().isTrigger = true;
        var cow = Mount("Cow", VehicleType.Cow, city, new Vector3(20, 0, -20));
        var cowBody = Build.Object("Cow Body", cow.transform, typeof(Animator));
        cow.AddComponent<VehicleChangerCow>();
        Build.Add<CowFly>(cow, "animator_cow", cowBody.GetComponent<Animator>(), "moo", cow.AddComponent<AudioSource>());
        var zebra = Mount("Zebra", VehicleType.Zebra, city, new Vector3(-20, 0, -20));
        Build.Object("Zebra Skin", zebra.transform, typeof(SkinnedMeshRenderer), typeof(ZebraSkin));
        var raccoon = Mount("Raccoon", VehicleType.Other, city, new Vector3(-40, 0, -20));
        var rider = Build.Object("Raccoon Rider", raccoon.transform, typeof(Animator));
        Build.Object("Human Body", rider.transform).SetActive(false);
        var roll = Build.Add<RaccoonRoll>(raccoon, "humanTransform", rider.transform, "humanAnimator", rider.GetComponent<Animator>());
        var mountable = raccoon.GetComponent<Mountable>();
        mountable.OnMounted.AddPersistentListener(roll.Mounted);
        mountable.OnDismounted.AddPersistentListener(roll.DisMounted);
        var segway = Mount("Segway", VehicleType.Other, city, new Vector3(40, 0, -20));
        Build.Add<SegwayRide>(segway, "tire_r", Build.Object("Tire R", segway.transform), "tire_l", Build.Object("Tire L", segway.transform),
            "segwayBody", Build.Object("Body", segway.transform));
        // The robot, hidden until the switches call it (the world part shows it).
        RoboMount = future ? null : Mount("Robo", VehicleType.Robo, city, new Vector3(60, 0, 20));
        if (RoboMount) RoboMount.SetActive(false);
    }

    /// <summary>The robot's mount in the present city, which the switches call.</summary>
    public static GameObject RoboMount;

    static GameObject Grabbable(string name, Transform parent, Vector3 position)
    {
        var go = Build.Object(name, parent, typeof(Rigidbody), typeof(BoxCollider));
        go.transform.position = position;
        go.tag = ConstantScriptable.Tag_Grabbable;
        return go;
    }

    /// <summary>A katana to grab: its blade and its effect.</summary>
    static GameObject KatanaItem(Transform parent, Vector3 position)
    {
        var katana = Grabbable("Katana", parent, position);
        Build.Add<Katana>(katana, "katana", Build.Object("Blade", katana.transform), "effect", Build.Object("Effect", katana.transform),
            "GrabTarget", katana.GetComponent<Rigidbody>());
        return katana;
    }

    /// <summary>A lightsaber to grab: its light and its body.</summary>
    static GameObject LightsaberItem(Transform parent, Vector3 position)
    {
        var saber = Grabbable("Lightsaber", parent, position);
        Build.Add<Lightsaber>(saber, "light", Build.Object("Light", saber.transform), "rigidbody", saber.GetComponent<Rigidbody>(),
            "GrabTarget", saber.GetComponent<Rigidbody>());
        return saber;
    }

    /// <summary>A civilian: the enemy with its face for the deer's look, a head that grows and a body to carry.</summary>
    static void Civilian(EnemyType type, Transform parent, Vector3 position)
    {
        var go = MakeEnemy(type);
        go.transform.SetParent(parent, false);
        go.transform.position = position;
        var enemy = go.GetComponent<EnemyController>();
        var face = Build.Object("Civil", go.transform, typeof(CapsuleCollider));
        face.tag = ConstantScriptable.Tag_Civil;
        Build.Add<EnemyCivil>(face, "_EnemyController", enemy);
        Build.Add<HeadScaleChanger>(go, "head", Build.Object("Head", go.transform).transform, "animator", go.GetComponent<Animator>());
        var body = Grabbable("Carry", go.transform, position);
        Build.Add<Grabbable>(body, "_enemyController", enemy, "GrabTarget", body.GetComponent<Rigidbody>());
    }

    /// <summary>A drivable vehicle prefab: the seat and the get-off point, its looks, its controls, its gun fired by Attack.</summary>
    static GameObject Drivable(string name, VehicleType type = VehicleType.Other, bool gun = false)
    {
        return Engine.CreateAsset(() =>
        {
            var go = Build.Object(name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(BaseController));
            var seat = Build.Object("RidePosition", go.transform);
            seat.transform.localPosition = Vector3.up;
            Build.Add<DVehicleController>(go, "ridePosition", seat.transform,
                "meshes", new List<GameObject> { Build.Object("Mesh 0", go.transform), Build.Object("Mesh 1", go.transform) });
            Build.Add<DVehicle>(go, "vehicleType", type);
            if (gun) Build.Add<VehicleItemController>(go, "dEquipment", Build.Add<DEquipment>(Build.Object("Gun", go.transform), "IsEquipped", true));
            return go;
        });
    }

    /// <summary>A parked vehicle: its body, its ride trigger, and the parts put back when it is left.</summary>
    static VehicleChanger Parked(string name, CityVehicleType type, Transform parent, Vector3 position)
    {
        var go = Build.Object(name, parent, typeof(BoxCollider), typeof(MeshFilter));
        go.transform.position = position;
        var trigger = Build.Object("RideTrigger", go.transform, typeof(BoxCollider));
        trigger.tag = "RideTrigger";
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        Build.Add<VehiclePostionSetter>(go, "Targets", new List<Transform> { Build.Object("Door", go.transform).transform });
        return Build.Add<VehicleChanger>(go, "cityVehicleType", type, "meshIndex", 1, "meshFilter", go.GetComponent<MeshFilter>());
    }

    /// <summary>
    /// The DLC ship's changer: boarding its trigger swaps it for the drivable ship, which carries
    /// the ship until the rider gets off.
    /// </summary>
    public static GameObject ShipChanger(Transform ship)
    {
        var go = Build.Object("VehicleChanger", ship);
        var trigger = Build.Object("RideTrigger", go.transform, typeof(BoxCollider));
        trigger.tag = "RideTrigger";
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        Build.Add<VehicleChanger>(go, "cityVehicleType", CityVehicleType.Ship);
        return go;
    }

    /// <summary>A mount: the animal, its mount trigger, and the vehicle script told of the rider.</summary>
    static GameObject Mount(string name, VehicleType type, Transform parent, Vector3 position)
    {
        var go = Build.Object(name, parent, typeof(Animator), typeof(Rigidbody), typeof(Animal), typeof(Mountable));
        go.transform.position = position;
        var trigger = Build.Object("MountTrigger", go.transform, typeof(BoxCollider), typeof(MountTriggers));
        trigger.tag = ConstantScriptable.Tag_MountTrigger;
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        var vehicle = Build.Add<DVehicle>(go, "vehicleType", type);
        var mountable = go.GetComponent<Mountable>();
        mountable.OnMounted.AddPersistentListener(vehicle.RideOn);
        mountable.OnDismounted.AddPersistentListener(vehicle.RideOff);
        return go;
    }
}
