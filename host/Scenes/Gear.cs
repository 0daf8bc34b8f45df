using System.Collections.Generic;
using ThirdPersonEngineController;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Equipment, guns and projectiles: the deer's equipment on its head and spine anchors, a pickup
/// (tagged EquipTrigger) of each in the city, the gun table and the projectile prefabs that the
/// pools load.
/// </summary>
public static partial class SceneTable
{
    /// <summary>Prefabs at "Projectiles/name" that ProjectileManager.Initialize makes pools of.</summary>
    static readonly string[] ProjectilePrefabs =
        { "DefaultBullet", "Grenade", "RabbitGun", "GLA01", "Revolver", "P01", "SMG02", "DMR01", "GAT01", "EG01", "Shot1", "Shot2" };

    static partial void GearContainer(GameObject container)
    {
        // The gun table, one entry a GunType in its order: shot interval, sound, muzzle and shell effects.
        var effects = Build.Get<EffectDataScriptable>(container.GetComponentInChildren<ScriptableObjectManager>(true), "effectData");
        while (effects.EffectGunList.Count < 17) effects.EffectGunList.Add(new Effect_Gun());
        var fire = Engine.CreateAsset(() => Build.Object("FireFX", null, typeof(ParticleSystem)));
        var shell = Engine.CreateAsset(() => Build.Object("ShellFX", null, typeof(ParticleSystem)));
        for (var type = GunType.Revolver; type <= GunType.DLC_Sushi; type++)
        {
            var gun = effects.EffectGunList[(int)type];
            gun.GunType = type;
            gun.FireSFX = Build.Blank<AudioClip>("Fire " + type);
            gun.FireFXPrefab = fire;
            gun.ShellFXPrefab = shell;
            gun.FireInterval = type == GunType.SMG02 || type == GunType.GAT01 || type == GunType.LMG01 ? 0.05f
                : type == GunType.Grenade || type == GunType.GLA01 || type == GunType.DMR01 ? 0.75f
                : type == GunType.Revolver || type == GunType.DLC_GoldenGun || type == GunType.DLC_Sushi ? 0.25f : 0.15f;
        }
        for (int i = 0; i < 3; i++) effects.SushiMeshes.Add(Build.Blank<Mesh>("Sushi " + i));
    }

    static partial void GearCity()
    {
        var manager = Deer.GetComponent<DeeeerManager>();
        var checker = manager.DEquipCheckerScript;
        var head = Build.Get<Transform>(checker, "EquipParent");
        var spine = Build.Get<Transform>(checker, "EquipParent_Spine");

        // What the booster sets on the deer: the animal's jump and the human's jump ability.
        manager.HeadControllerScript.animal.JumpHeightMultiplier = 7;
        var human = manager.DHumanScript.gameObject;
        (human.GetComponent<JumpAbility>() ?? human.AddComponent<JumpAbility>()).jumpPower = 20;

        // Guns on the head (the rocket pods and launcher on the spine), each with its muzzle.
        Gun<DEquip_DesertEagle>(checker, DEquipType.DesertEagle, head, GunType.Revolver);
        Gun<DEquip_SG01>(checker, DEquipType.SG01, head, GunType.DMR01);
        Gun<DEquip_Rpg>(checker, DEquipType.Rpg, spine, GunType.Grenade);
        var pods = Gun<DEquip_RocketPods>(checker, DEquipType.RocketPods, spine, GunType.Rocketpods, DAttackType.Shot2);
        var missiles = new List<HomingMissile>();
        for (int i = 0; i < 4; i++)
            missiles.Add(Build.Add<HomingMissile>(Build.Object("Missile " + i, pods.transform), "dAttackType", DAttackType.Shot2));
        Build.Set(pods, "Missiles", missiles);
        var ft = Gun<DEquip_FT01>(checker, DEquipType.FT01, head, GunType.FT01);
        Build.Add<DEquip_FT01>(ft.gameObject, "lightningEnd", Build.Object("LightningEnd", ft.transform).transform,
            "EndOriginalPosition", Build.Object("EndOriginalPosition", ft.transform).transform, "lightning", Build.Object("Lightning", ft.transform));
        var minigun = Gun<DEquip_MiniGun>(checker, DEquipType.DLC_GatlingGun, head, GunType.LMG01);
        Build.Add<DEquip_MiniGun>(minigun.gameObject, "gunSound", minigun.gameObject.AddComponent<AudioSource>(), "volume", 1f);
        var sushi = Gun<DEquip_Sushi>(checker, DEquipType.DLC_Sushi, head, GunType.DLC_Sushi, DAttackType.DLC_Sushi);
        Build.Set(sushi, "sushiBody", Build.Object("SushiBody", sushi.transform));

        // The chainsaw: its controller finds its parts by name.
        var saw = Gun<DEquip_ChainSaw>(checker, DEquipType.DLC_Chainsaw, head, GunType.Revolver, DAttackType.PunchRuch);
        var controller = Build.Object("ChainSaw", saw.transform);
        Build.Object("chain", Build.Object("Mesh", controller.transform).transform, typeof(MeshRenderer));
        var fx = Build.Object("FX", controller.transform).transform;
        Build.Object("Spark_Particle", fx, typeof(ParticleSystem));
        Build.Object("Smoke_Particle", fx, typeof(ParticleSystem));
        Build.Object("Audio", fx, typeof(AudioSource));
        var blade = Build.Add<DHitColliderSpecial>(Build.Object("Blade", controller.transform, typeof(BoxCollider)), "dAttackType", DAttackType.PunchRuch);
        blade.IsActive = false;
        var sawController = Build.Add<ChainSaw_Controller>(controller, "dHitColliderSpecial", blade,
            "clip_start", Build.Blank<AudioClip>("Saw Start"), "clip_cut", Build.Blank<AudioClip>("Saw Cut"),
            "clip_idle", Build.Blank<AudioClip>("Saw Idle"), "clip_end", Build.Blank<AudioClip>("Saw End"));
        Build.Set(saw, "chainSaw_Controller", sawController);
        // The blade's first hit starts the cut.
        Build.Get<UnityEngine.Events.UnityEvent>(blade, "OnHit").AddPersistentListener(sawController.Start_Cutting);

        var eg = Gun<DEquip_EG01>(checker, DEquipType.EG01, head, GunType.EG01);
        Build.Set(eg, "spineEG", Hidden("SpineEG", spine));
        var gat = Gun<DEquip_GAT01>(checker, DEquipType.GAT01, head, GunType.GAT01);
        Build.Add<DEquip_GAT01>(gat.gameObject, "Barrel_R", Build.Object("Barrel_R", gat.transform).transform,
            "Barrel_L", Build.Object("Barrel_L", gat.transform).transform, "rotate", new Vector3(0f, 0f, 30f));
        Gun<DEquip_GLA01>(checker, DEquipType.GLA01, head, GunType.GLA01);
        Gun<DEquip_GoldenGun>(checker, DEquipType.GoldenGun, head, GunType.DLC_GoldenGun, DAttackType.DLC_GoldenGun);
        Gun<DEquip_Remington>(checker, DEquipType.Remington, head, GunType.DMR01);

        // Other gear: booster, jetpack, max power, no damage, jukebox, and the deer's own boots.
        var la = Gear<DEquip_LA>(checker, DEquipType.LA, spine);
        Build.Add<DEquip_LA>(la.gameObject, "Jet_R", Build.Object("Jet_R", la.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            "Jet_L", Build.Object("Jet_L", la.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            "sfx_exp_boost", la.gameObject.AddComponent<AudioSource>());
        var jetpack = Gear<DEquip_FlightUnit>(checker, DEquipType.FlightUnit, spine);
        Build.Add<DEquip_FlightUnit>(jetpack.gameObject, "jet", Build.Object("Jet", jetpack.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            "sfx_in_boost", jetpack.gameObject.AddComponent<AudioSource>(), "sfx_exp_boost", jetpack.gameObject.AddComponent<AudioSource>(),
            "sfx_end_boost", jetpack.gameObject.AddComponent<AudioSource>());
        Gear<DEquip_MaxPower>(checker, DEquipType.MaxPower, head);
        Gear<DEquip_NoDamage>(checker, DEquipType.NoDamage, head);
        var juke = Gear<DEquip_Juke>(checker, DEquipType.Juke, spine);
        Build.Add<DEquip_Juke>(juke.gameObject, "juke", Build.Object("Jukebox", juke.transform).transform,
            "jPosi_Normal", Build.Object("JPosi_Normal", juke.transform).transform, "jPosi_Human", Build.Object("JPosi_Human", human.transform).transform);
        var boots = Build.Get<DEquip_Boots>(checker, "boots");
        checker.DEquipments[DEquipType.Boots] = new DEquipChecker.DEquipInfo { Equipment = boots, Prefab = PickupPrefab(DEquipType.Boots) };
        boots.Boots[DSTATE.Normal] = new List<GameObject> { Hidden("Boots_Legs", manager.HeadControllerScript.transform) };
        boots.Boots[DSTATE.Human] = new List<GameObject> { Hidden("Boots_Feet", human.transform) };

        // The first gun's cut scene (other parts add theirs to the same manager).
        var timelines = CityTimelines();
        Build.Get<Dictionary<PlayableType, PlayableDirector>>(timelines, "Timelines")[PlayableType.Gun] = Timeline("Timeline Gun", 8, timelines.transform);

        // A pickup of each item but the DLC's, in a row in front of the start.
        var pickups = Build.Object("Equipment Pickups").transform;
        int n = 0;
        foreach (var type in checker.DEquipments.Keys)
            if (System.Array.IndexOf(DlcEquipTypes, type) < 0) Pickup(type, pickups).transform.localPosition = new Vector3(3f * n++, 0f, 5f);
    }

    static partial void GearRegister()
    {
        foreach (var name in ProjectilePrefabs)
        {
            var prefab = name;
            Resources.Register("Projectiles/" + prefab, () => Build.Object(prefab, null, typeof(MeshRenderer)));
        }
        // The sushi bomb falls and sticks: a body, a collider and a mesh that it picks at random.
        Resources.Register("Projectiles/SushiBomb", () =>
        {
            var bomb = Build.Object("SushiBomb", null, typeof(Rigidbody), typeof(SphereCollider));
            Build.Object("Mesh", bomb.transform, typeof(MeshFilter), typeof(MeshRenderer));
            return bomb;
        });
    }

    /// <summary>An item of equipment under the anchor, off until equipped, with its pickup prefab.</summary>
    static T Gear<T>(DEquipChecker checker, DEquipType type, Transform anchor) where T : DEquipment
    {
        var item = Build.Object(type.ToString(), anchor).AddComponent<T>();
        checker.DEquipments[type] = new DEquipChecker.DEquipInfo { Equipment = item, Prefab = PickupPrefab(type) };
        return item;
    }

    /// <summary>A gun: its type, attack and one muzzle for the fire and shell effects.</summary>
    static T Gun<T>(DEquipChecker checker, DEquipType type, Transform anchor, GunType gunType, DAttackType attack = DAttackType.Shot1) where T : DEquip_Gun
    {
        var gun = Gear<T>(checker, type, anchor);
        var muzzle = Build.Object("Muzzle", gun.transform).transform;
        muzzle.localPosition = new Vector3(0f, 0f, 0.5f);
        return Build.Add<T>(gun.gameObject, "gunType", gunType, "DAttackType", attack,
            "FireFXParent", new List<Transform> { muzzle }, "ShellFXParent", new List<Transform> { muzzle }, "ShakeGun", new List<Transform>());
    }

    /// <summary>A pickup: the changer sits on a trigger tagged EquipTrigger under the object that is removed.</summary>
    static GameObject Pickup(DEquipType type, Transform parent = null)
    {
        var pickup = Build.Object("Pickup " + type, parent);
        var trigger = Build.Object("Trigger", pickup.transform, typeof(SphereCollider));
        trigger.GetComponent<SphereCollider>().isTrigger = true;
        trigger.tag = ConstantScriptable.Tag_Equip;
        Build.Add<DEquipChanger>(trigger, "EquipType", type);
        return pickup;
    }

    static GameObject PickupPrefab(DEquipType type)
    {
        return Engine.CreateAsset(() => Pickup(type));
    }

    static GameObject Hidden(string name, Transform parent)
    {
        var go = Build.Object(name, parent);
        go.SetActive(false);
        return go;
    }
}
