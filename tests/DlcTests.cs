using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>DLC, effects and the small helpers of the city (J50, J51, J53).</summary>
public class DlcTests : GameTest
{
    static DEquipChecker Checker => DeeeerManager.Instance.DEquipCheckerScript;

    static GameObject Find(string name) => Object.FindObjectsOfType<GameObject>(true).First(g => g.name == name);

    static bool Open(string box)
    {
        var secret = Find("SecretBox " + box).GetComponent<DLCSecretBox>();
        return Build.Get<GameObject>(secret, "item").activeSelf && !secret.transform.Find("Box").gameObject.activeSelf;
    }

    static bool[] Boxes(params object[] names) => names.Select(n => Open(n.ToString())).ToArray();

    /// <summary>The deer's equipment trigger touches or leaves the item's pickup, as the physics engine reports it.</summary>
    static void Touch(DEquipType type, string message = "OnTriggerStay")
    {
        Checker.gameObject.SendMessage(message, GameObject.Find("Pickup " + type).GetComponentInChildren<Collider>());
        Engine.Frame();
    }

    [Fact]
    public void J50_DlcParentShowsTheInductionUntilBoughtThenBringsTheShip()
    {
        StartCity();
        var parent = DLCParent.Instance;
        Assert.False(DLCManager.Instance.IsDLCUnlocked(1));
        Assert.True(Find("Induction Board").activeSelf);
        Assert.False(parent.Ship.gameObject.activeSelf);
        // Not bought: none of the DLC's pickups or skin zones is within reach.
        Assert.DoesNotContain(Object.FindObjectsOfType<DEquipChanger>(), c => c.EquipType.ToString().StartsWith("DLC_"));
        Assert.DoesNotContain(Object.FindObjectsOfType<EventZone>(), z => z.zoneType.ToString().StartsWith("DLC_Skin"));

        // The store's zone shows the invitation; Mount opens the DLC's store page, to the cart.
        Zone(ZoneType.DLC_Induction);
        var induction = Object.FindObjectOfType<DLCCanvas>().transform.Find("Induction").gameObject;
        Assert.True(induction.activeSelf);
        Press("Mount");
        Assert.Equal(1, SteamFriends.StoreOpenCount);
        Assert.Equal(new AppId_t(0), SteamFriends.LastStoreAppId);
        Assert.Equal(EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow, SteamFriends.LastStoreFlag);
        Assert.False(DLCManager.Instance.IsDLCUnlocked(1));
        Zone(ZoneType.DLC_Induction, "OnTriggerExit");
        Engine.Seconds(0.5f);
        Assert.False(induction.activeSelf);

        // Bought: the city shows the ship sliding in from 20 behind its place, the board gone,
        // and the boxes of what is already open opened.
        Own();
        SceneManager.LoadScene(SceneName.City);
        Engine.Frames(2);
        parent = DLCParent.Instance;
        var ship = parent.Ship.transform;
        Assert.True(ship.gameObject.activeInHierarchy);
        Assert.False(Find("Induction Board").activeSelf);
        Assert.True(ship.localPosition.z < -9f);
        Engine.Seconds(5);
        Assert.Equal(new Vector3(0, 0, 10), ship.localPosition);
        Assert.Equal(new[] { true, true }, Boxes(DEquipType.DLC_Sushi, ZoneType.DLC_Skin_Tiger));
        Assert.DoesNotContain(true, Boxes(DEquipType.DLC_KoalaBeam, DEquipType.DLC_KoalaBeam_Holo, DEquipType.DLC_GatlingGun,
            DEquipType.DLC_Chainsaw, ZoneType.DLC_Skin_Bear, ZoneType.DLC_Skin_You, ZoneType.DLC_Skin_Giraffe));
        // The sushi's open box holds its pickup: Mount there equips it.
        Touch(DEquipType.DLC_Sushi);
        Press("Mount");
        Assert.True(Checker.DEquipments[DEquipType.DLC_Sushi].Equipment.IsEquipped);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SecretBoxesOpenByTheKoalaKeysAndTheAchievements()
    {
        Own();
        StartCity();
        // The big koala's death saves its key and opens its beam's box (the holo one waits).
        var spot = new GameObject("Spot").transform;
        spot.position = DeeeerManager.DPosition + new Vector3(0, 0, 30);
        EnemyManager.Instance.EnemySpawn(spot, EnemyType.Koala_Big, 1);
        Engine.Frame();
        SpawnParentManager.Instance.Enemies.GetComponentsInChildren<EnemyController>().Last(e => e.enemyType == EnemyType.Koala_Big).GetDamage(2000);
        Assert.Equal(new[] { true, false }, Boxes(DEquipType.DLC_KoalaBeam, DEquipType.DLC_KoalaBeam_Holo));

        // An achievement opens its box as it is won: the monkey the chainsaw, the rhino the bear.
        SteamAchievements.Unlock(ACHVType.Big_Time_Monkey);
        Assert.True(Open(DEquipType.DLC_Chainsaw.ToString()));
        SteamAchievements.Unlock(ACHVType.Rhinosaber);
        Assert.True(Open(ZoneType.DLC_Skin_Bear.ToString()));
        Assert.Equal(new[] { false, false, false }, Boxes(DEquipType.DLC_GatlingGun, ZoneType.DLC_Skin_You, ZoneType.DLC_Skin_Giraffe));

        // The gatling gun follows achievement 3, the You and giraffe skins achievement 4, the
        // holo beam its own key; everything else is always open.
        SteamAchievements.Instance.AchievementFlag[3] = true;
        SteamAchievements.Instance.AchievementFlag[4] = true;
        SaveDataManager.Instance.Save(SaveKeyUtility.DLCUnlock_Koala_Holo, true);
        DLCParent.UnlockCheck();
        Assert.DoesNotContain(false, Boxes(DEquipType.DLC_GatlingGun, ZoneType.DLC_Skin_You, ZoneType.DLC_Skin_Giraffe, DEquipType.DLC_KoalaBeam_Holo));
        SteamAchievements.Instance.AchievementFlag[3] = false;
        Assert.False(DLCUnlockChecker.IsUnlocked(DEquipType.DLC_GatlingGun));
        Assert.True(DLCUnlockChecker.IsUnlocked(DEquipType.DLC_Sushi) && DLCUnlockChecker.IsUnlocked(DEquipType.Boots)
            && DLCUnlockChecker.IsUnlocked(ZoneType.DLC_Skin_Tiger) && DLCUnlockChecker.IsUnlocked(ZoneType.Othello));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DlcCanvasShowsTheSealedOrOpenTextAsThePickupOrZoneChanges()
    {
        Own();
        StartCity();
        GameObject Text(object type, string part) => Find("Text " + type).transform.Find(part).gameObject;
        bool Shown(object type) => Find("Text " + type).activeSelf;
        // The gatling gun's and the bear's boxes opened; then their achievements are lost again.
        SteamAchievements.Instance.AchievementFlag[3] = true;
        SteamAchievements.Instance.AchievementFlag[7] = true;
        DLCParent.UnlockCheck();

        // The gatling gun in reach, open: its text says so; away from it, the text goes.
        Touch(DEquipType.DLC_GatlingGun);
        Assert.True(Shown(DEquipType.DLC_GatlingGun));
        Assert.True(Text(DEquipType.DLC_GatlingGun, "Title").activeSelf && Text(DEquipType.DLC_GatlingGun, "Description").activeSelf);
        Assert.False(Text(DEquipType.DLC_GatlingGun, "Description_Locked").activeSelf);
        Touch(DEquipType.DLC_GatlingGun, "OnTriggerExit");
        Engine.Seconds(0.5f);
        Assert.False(Shown(DEquipType.DLC_GatlingGun));
        // Sealed again, the same pickup shows the sealed text.
        SteamAchievements.Instance.AchievementFlag[3] = false;
        SteamAchievements.Instance.AchievementFlag[7] = false;
        Touch(DEquipType.DLC_GatlingGun);
        Assert.True(Text(DEquipType.DLC_GatlingGun, "Description_Locked").activeSelf);
        Assert.False(Text(DEquipType.DLC_GatlingGun, "Title").activeSelf);
        Touch(DEquipType.DLC_GatlingGun, "OnTriggerExit");

        // Skin zones: the bear's is sealed, the tiger's open.
        Zone(ZoneType.DLC_Skin_Bear);
        Assert.True(Shown(ZoneType.DLC_Skin_Bear) && Text(ZoneType.DLC_Skin_Bear, "Description_Locked").activeSelf);
        Zone(ZoneType.DLC_Skin_Bear, "OnTriggerExit");
        Zone(ZoneType.DLC_Skin_Tiger);
        Assert.True(Text(ZoneType.DLC_Skin_Tiger, "Title").activeSelf);
        Assert.False(Text(ZoneType.DLC_Skin_Tiger, "Description_Locked").activeSelf);
        Zone(ZoneType.DLC_Skin_Tiger, "OnTriggerExit");
        Engine.Seconds(0.5f);
        Assert.False(Shown(ZoneType.DLC_Skin_Bear) || Shown(ZoneType.DLC_Skin_Tiger));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DlcMusicFollowsWhichDlcBossesAreOut()
    {
        Own();
        StartCity();
        SaveDataManager.Instance.Save(SaveKeyUtility.GunTimelinePlayed, true);
        SteamAchievements.Instance.AchievementFlag[3] = true;
        SteamAchievements.Instance.AchievementFlag[6] = true;
        DLCParent.UnlockCheck();
        var music = BGMManager.Instance.GetComponent<AudioSource>();
        var normal = music.clip;
        var data = ScriptableObjectManager.EffectData.BGM;
        var dolphins = Find("Dolphins");

        // The gatling gun brings the dolphins and their song; the chainsaw the tornado, and the
        // song for both.
        Touch(DEquipType.DLC_GatlingGun);
        Press("Mount");
        Assert.True(dolphins.activeSelf);
        Assert.Same(data.BGM_DLC, music.clip);
        Touch(DEquipType.DLC_Chainsaw);
        Press("Mount");
        Assert.True(Find("Tornado").activeSelf);
        Assert.Same(data.BGM_DLC_2, music.clip);

        // The third dolphin's death ends them: the tornado's song goes on alone.
        var pod = dolphins.GetComponentsInChildren<EnemyController>();
        Assert.Equal(3, pod.Length);
        foreach (var dolphin in pod) dolphin.GetDamage(1000);
        Assert.False(dolphins.activeSelf);
        Assert.Same(data.BGM_DLC, music.clip);

        // Putting the chainsaw away ends the DLC battle: back to the city's music.
        Hold("Mount", 1.05f);
        Assert.False(Checker.DEquipments[DEquipType.DLC_Chainsaw].Equipment.IsEquipped);
        Assert.Same(normal, music.clip);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J51_EffectPlayLeavesACopyOfItsEffectAtThePointForTenSeconds()
    {
        StartCity();
        var manager = EffectManager.Instance.transform;
        var prefab = ScriptableObjectManager.EffectData.EffectList[(int)EffectType.Explosion_M].ParticleObject;
        EffectManager.EffectPlay(EffectType.Explosion_M, new Vector3(1, 2, 3));
        var copy = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "Explosion_M(Clone)");
        Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
        Assert.Equal(1, copy.particleCount);
        Assert.Equal(0, prefab.GetComponent<ParticleSystem>().particleCount);
        Engine.Seconds(9.9f);
        Assert.True(copy);
        Engine.Seconds(0.2f);
        Assert.False(copy);

        // At most twenty: past that, each new one takes the oldest away.
        for (int i = 0; i < 21; i++) EffectManager.EffectPlay(EffectType.Explosion_L, Vector3.zero);
        Engine.Frame();
        var oldest = manager.GetChild(0).gameObject;
        EffectManager.EffectPlay(EffectType.BlowOff_Car, Vector3.zero);
        Engine.Frame();
        Assert.False(oldest);
        Assert.Equal(21, manager.childCount);

        // The scene's leftovers: the puff goes when its second of smoke is over, the chunk was
        // blown up at its start.
        Assert.False(GameObject.Find("Smoke Puff"));
        Assert.False(GameObject.Find("Debris Chunk"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J53_HelpersRunTheirFramesInTheCity()
    {
        StartCity();
        Find("Debug & Samples").SetActive(true);
        var bowls = Enumerable.Range(0, 3).Select(i => GameObject.Find("Bowl " + i).transform).ToArray();
        var start = bowls.Select(b => b.position).ToArray();
        foreach (var bowl in bowls) bowl.position += new Vector3(0, 0, 3);

        // A player pokes about: mouse moves and drags, P puts the bowls back, N the next-scene
        // button, T the timeline tester, H, K and R the demo animals, Human and D the booster.
        Input.SetAxis("Mouse X", 0.5f);
        Input.SetAxis("Horizontal", 1f);
        Input.SetMouseButton(0, true);
        Input.SetMousePosition(new Vector3(300, 200, 0));
        Input.SetButton("Human", true);
        foreach (var key in new[] { KeyCode.P, KeyCode.N, KeyCode.T, KeyCode.H, KeyCode.K, KeyCode.R, KeyCode.D }) Press(key);
        Input.SetButton("Human", false);
        Engine.Seconds(6);
        Assert.Equal(start, bowls.Select(b => b.position).ToArray());
        Assert.False(bowls[0].GetComponent<Rigidbody>().isKinematic);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlatformGatingAndRandomDressingFollowThePCBuildAndTheSeed()
    {
        StartCity();
        // This is the PC build.
        Assert.True(Find("Key Guide").GetComponent<Text>().enabled);
        Assert.False(Find("Pad Guide").GetComponent<Text>().enabled);
        Assert.True(Find("PC Links").activeSelf);
        Assert.False(Find("Console Links").activeSelf || Find("PS Guide").activeSelf);
        Assert.Null(GameObject.Find("Gamer Tag"));

        // A dressing placed with a seeded Random: each can stays when its draw is 50 or more, the
        // flower bed when its draw is 50 or less, the passer-by wears the drawn look.
        Random.InitState(42);
        var dressing = Object.Instantiate(SceneTable.DressingPrefab).transform;
        Engine.Frame();
        Random.InitState(42);
        var cans = Enumerable.Range(0, 6).Select(i => Random.Range(0, 100) >= 50).ToArray();
        bool flowers = 50 >= Random.Range(0, 100);
        int look = Random.Range(0, 3);
        Assert.Equal(cans, dressing.Find("Litter").Cast<Transform>().Select(t => t.gameObject.activeSelf).ToArray());
        Assert.Equal(flowers, dressing.Find("Flower Bed").gameObject.activeSelf);
        Assert.Equal(Enumerable.Range(0, 3).Select(i => i == look).ToArray(),
            dressing.Find("Passer-by").Cast<Transform>().Select(t => t.gameObject.activeSelf).ToArray());
        Assert.Empty(Engine.Exceptions);
    }
}
