using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// DLC and effects: a blank particle prefab for each entry of the effect list; in the city the DLC
/// parent (the induction board, the sushi ship with its secret boxes holding the DLC's pickups and
/// skin zones, the dolphins and the tornado)
/// and the DLC canvas with its equipment and skin texts.
/// </summary>
public static partial class SceneTable
{
    /// <summary>The effect list's entry that FlyEffect plays: the flying feet's trail.</summary>
    public const int FlyFootEffect = 14;

    /// <summary>The DLC's equipment: each is found in its secret box on the ship, not in the open.</summary>
    static readonly DEquipType[] DlcEquipTypes = { DEquipType.DLC_KoalaBeam, DEquipType.DLC_KoalaBeam_Holo, DEquipType.DLC_GatlingGun, DEquipType.DLC_Chainsaw, DEquipType.DLC_Sushi };

    static partial void DlcContainer(GameObject container)
    {
        // The list holds more effects than EffectType names; entry 0 (None) stays empty.
        var effects = Build.Get<EffectDataScriptable>(container.GetComponentInChildren<ScriptableObjectManager>(true), "effectData");
        while (effects.EffectList.Count <= FlyFootEffect) effects.EffectList.Add(new Effect { Name = "Effect " + effects.EffectList.Count });
        for (int i = 1; i < effects.EffectList.Count; i++)
        {
            var effect = effects.EffectList[i];
            var name = effect.Name;
            if (!effect.ParticleObject) effect.ParticleObject = Engine.CreateAsset(() => Build.Object(name, null, typeof(ParticleSystem)));
            if (!effect.SoundEffect && i < FlyFootEffect) effect.SoundEffect = Build.Blank<AudioClip>(name);
        }
    }

    static partial void DlcCity()
    {
        var dlc = Build.Object("DLC");
        dlc.transform.position = new Vector3(60, 0, -60);

        // The sushi ship: its conveyor and robot run faster while its switch is down; it slides in
        // from 20 behind its place in 5 s.
        var ship = Build.Object("DLCShip", dlc.transform, typeof(BoxCollider), typeof(NavMeshObstacle), typeof(DLCShipPosition));
        ship.transform.localPosition = new Vector3(0, 0, 10);
        var changer = ShipChanger(ship.transform);
        Build.Add<DLCShip>(ship, "sushiRail", Build.Object("SushiRail", ship.transform, typeof(Animator)).GetComponent<Animator>(),
            "sushi", Build.Object("SushiRobo", ship.transform, typeof(Animator)).GetComponent<Animator>(),
            "shipSwitch", WorldSwitch("Ship Switch", ship.transform, new Vector3(0, 0.5f, 3)), "move", 20f, "duration", 5f,
            "colliders", new List<Collider> { ship.GetComponent<BoxCollider>() }, "vehicleChangerTransform", changer.transform,
            "navMeshObstacle", ship.GetComponent<NavMeshObstacle>());

        // On board, a sealed box for each DLC item and skin: the box hides its item (the item's
        // pickup, or the skin's zone; the koala beams have no equipment to pick up) until unlocked.
        var equipments = Deer.GetComponent<DeeeerManager>().DEquipCheckerScript.DEquipments;
        var boxes = new List<DLCSecretBox>();
        DLCSecretBox Box(string name, DEquipType equip, ZoneType zone)
        {
            var go = Build.Object("SecretBox " + name, ship.transform);
            go.transform.localPosition = new Vector3(2 * boxes.Count - 8, 1, 0);
            var item = zone != ZoneType.None ? ZoneTrigger(zone, go.transform)
                : equipments.ContainsKey(equip) ? Pickup(equip, go.transform) : Build.Object("Item " + name, go.transform);
            item.SetActive(false);
            return Build.Add<DLCSecretBox>(go, "box", Build.Object("Box", go.transform), "item", item, "equipType", equip, "zoneType", zone);
        }
        foreach (var equip in DlcEquipTypes)
            boxes.Add(Box(equip.ToString(), equip, ZoneType.None));
        for (var zone = ZoneType.DLC_Skin_Tiger; zone <= ZoneType.DLC_Skin_Giraffe; zone++)
            boxes.Add(Box(zone.ToString(), DEquipType.None, zone));

        // The DLC bosses: three dolphins that keep to the deer's height, and the tornado.
        var dolphins = Build.Object("Dolphins", dlc.transform);
        for (int i = 0; i < 3; i++)
        {
            var dolphin = MakeEnemy(EnemyType.DLC_Dolphin);
            dolphin.name = "Dolphin " + i;
            dolphin.transform.SetParent(dolphins.transform, false);
            dolphin.transform.localPosition = new Vector3(10 * i - 10, 5, 30);
            dolphin.AddComponent<DolphinPosition>();
        }
        var tornado = Build.Object("Tornado", dlc.transform);
        dolphins.SetActive(false);
        tornado.SetActive(false);
        Build.Add<DLCParent>(dlc, "induction", Build.Object("Induction Board", dlc.transform), "Ship", ship.GetComponent<DLCShip>(),
            "SecretBoxes", boxes, "dolphinParent", dolphins, "tornadeParent", tornado);

        // The canvas: the store's invitation in its zone, and a text for each DLC item and skin.
        var canvas = Build.Object("DLCCanvas", CityCanvas.transform, typeof(RectTransform));
        var induction = Build.Object("Induction", canvas.transform, typeof(RectTransform), typeof(UIAnimation));
        induction.SetActive(false);
        DLCTextObjects Text(string name)
        {
            var go = Build.Object("Text " + name, canvas.transform, typeof(RectTransform));
            go.SetActive(false);
            return Build.Add<DLCTextObjects>(go, "Title", Build.Object("Title", go.transform), "Description", Build.Object("Description", go.transform),
                "Description_Locked", Build.Object("Description_Locked", go.transform));
        }
        var equipTexts = new Dictionary<DEquipType, DLCTextObjects>();
        foreach (var equip in DlcEquipTypes)
            equipTexts[equip] = Text(equip.ToString());
        var skinTexts = new Dictionary<ZoneType, DLCTextObjects>();
        for (var zone = ZoneType.DLC_Skin_Tiger; zone <= ZoneType.DLC_Skin_Giraffe; zone++) skinTexts[zone] = Text(zone.ToString());
        Build.Add<DLCCanvas>(canvas, "induction", induction.GetComponent<UIAnimation>(),
            "StoreTexts", new[] { Build.Object("Store Text", induction.transform) }, "InductionTexts", new[] { Build.Object("Induction Text", induction.transform) },
            "EquipTexts", equipTexts, "SkinTexts", skinTexts);

        DlcHelpers();
    }
}
