/*
 * Tests for the deer's equipment in the city scene, driven through the GameTest harness's
 * simulated engine: `Engine` advances frames or seconds, `Press`/`Hold`/`Input` fake the player,
 * and `Build.Get`/`Build.Set` read and write members named by string. Equipping always takes the
 * same route: `Touch` sends the checker the trigger message the physics engine would, then a Mount
 * press takes the touched pickup. Firing is checked through the projectile pools: `Flying` lists a
 * pool's active copies, and `Data` reads the projectile data of one copy. Every test ends by
 * asserting that the engine logged no exception.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Equipment, guns and projectiles, and grabbing, in the city (J23–J26).</summary>
public class GearTests : GameTest
{
    /// <summary>
    /// The one equipment checker of the running scene; every helper below goes through it, so each
    /// is valid only after the city has started.
    /// </summary>
    static DEquipChecker Checker => DeeeerManager.Instance.DEquipCheckerScript;
    /// <summary>
    /// Looks up the equipment object for a type in the checker's `DEquipments` table; the item
    /// exists, hidden, before anything is equipped.
    /// </summary>
    static DEquipment Item(DEquipType type) => Checker.DEquipments[type].Equipment;

    /// <summary>Two seconds in: past the first shot's and the missiles' waits, and the booster's cooldown.</summary>
    static void StartCityLater()
    {
        // The extra second is added on top of whatever time StartCity already advances; the waits
        // named in the summary rely on it, and tests that fire or jump early would see them still
        // running.
        StartCity();
        Engine.Seconds(1f);
    }

    /// <summary>The deer's foot trigger touches the pickup, as the physics engine reports it.</summary>
    static GameObject Touch(DEquipType type, string name = null)
    {
        // Pickups in the scene are named "Pickup " plus the enum name; a dropped pickup is a clone
        // with another name, so callers pass that name instead.
        var pickup = GameObject.Find(name ?? "Pickup " + type);
        // GetComponentInChildren also searches the pickup itself, so a collider on the root is
        // found too. If no object has the name, Find returns null and this line throws.
        Checker.gameObject.SendMessage("OnTriggerStay", pickup.GetComponentInChildren<Collider>());
        // The pickup is returned so callers can check it afterwards: Unity's == reports a
        // destroyed object as null, so a taken pickup compares equal to null.
        return pickup;
    }

    static GameObject Equip(DEquipType type)
    {
        // Touch must come first: the Mount press only takes the pickup that the checker was last
        // told it touches.
        var pickup = Touch(type);
        Press("Mount");
        return pickup;
    }

    /// <summary>The pool's copies that are out (active) and not yet returned.</summary>
    static List<GameObject> Flying(string pool) =>
        GameObject.Find("Pool " + pool).transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToList();

    /// <summary>
    /// Reads the component's "projectileData" field, which holds its start, end, speed, attack type
    /// and owner.
    /// </summary>
    static ProjectileData Data(Component projectile) => Build.Get<ProjectileData>(projectile, "projectileData");

    [Fact]
    public void J23_MountEquipsPickupAndHoldingItDropsItAgain()
    {
        StartCityLater();
        var eagle = Item(DEquipType.DesertEagle);
        // The antlers hang under this transform; they hide while anything is equipped and show
        // again once nothing is.
        var antlers = Build.Get<Transform>(Checker, "AntlersParent").gameObject;
        Assert.False(eagle.gameObject.activeSelf);

        var pickup = Equip(DEquipType.DesertEagle);

        Assert.True(eagle.IsEquipped && eagle.gameObject.activeInHierarchy);
        Assert.True(Checker.IsEquiped);
        // Assert.Null would fail here, because the C# reference is not null; only Unity's
        // overloaded == sees that the pickup was destroyed.
        Assert.True(pickup == null);
        Assert.False(antlers.activeSelf);
        // The "countGun" counter rises on each equip; it reaches 30 in the counter test of
        // HudTests.
        Assert.Equal(1, Build.Get<int>(SteamAchievements.Instance, "countGun"));
        // The first gun plays its cut scene, with the game paused, and remembers it.
        Assert.True(SaveDataManager.Instance.Load(SaveKeyUtility.GunTimelinePlayed, false));
        Assert.True(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Equal(0f, Time.timeScale);
        // The cut scene ends within 8.1 s of harness time although Time.timeScale is 0, and ending
        // it sets the time scale back to 1.
        Engine.Seconds(8.1f);
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Equal(1f, Time.timeScale);

        // Holding Mount past one second takes off the last item and drops a pickup for it.
        Hold("Mount", 1.1f);

        Assert.False(eagle.IsEquipped || eagle.gameObject.activeSelf || Checker.IsEquiped);
        Assert.True(antlers.activeSelf);
        // Instantiate appends "(Clone)" to the prefab's name, which is how the dropped pickup is
        // found.
        var dropped = GameObject.Find("Pickup DesertEagle(Clone)");
        Assert.Equal(eagle.transform.position, dropped.transform.position);

        // The dropped pickup equips again; the cut scene does not play twice.
        Touch(DEquipType.DesertEagle, dropped.name);
        // The cut-scene flag saved on the first equip is what keeps the timeline from playing
        // again here.
        Press("Mount");
        Assert.True(eagle.IsEquipped);
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Equip_LockedPickupsStay_ItemsStack_AndHoldRemovesTheTopOne()
    {
        Own();
        StartCityLater();
        var gatling = Item(DEquipType.DLC_GatlingGun);
        var boots = Item(DEquipType.Boots);

        // The gatling gun's box opened, then its achievement lost: it waits for the achievement.
        SteamAchievements.Instance.AchievementFlag[3] = true;
        // UnlockCheck runs while the flag is set, so the box opens; clearing the flag afterwards
        // leaves an open box whose equip check sees the flag false.
        DLCParent.UnlockCheck();
        SteamAchievements.Instance.AchievementFlag[3] = false;
        var pickup = Equip(DEquipType.DLC_GatlingGun);
        Assert.False(gatling.IsEquipped);
        Assert.True(pickup != null);
        // A refused equip leaves the pickup in place and does not raise the counter.
        Assert.Equal(0, Build.Get<int>(SteamAchievements.Instance, "countGun"));
        SteamAchievements.Instance.AchievementFlag[3] = true;
        // No new Touch is sent: the checker still holds the pickup from the refused attempt, so a
        // second press takes it once the flag is set again.
        Press("Mount");
        Assert.True(gatling.IsEquipped);

        Equip(DEquipType.Boots);
        Assert.True(boots.IsEquipped && gatling.IsEquipped);
        // Both equips count, boots included, so the counter stands at 2.
        Assert.Equal(2, Build.Get<int>(SteamAchievements.Instance, "countGun"));
        Assert.False(Build.Get<Transform>(Checker, "AntlersParent").gameObject.activeSelf);

        // Each second of holding removes the last item taken, and drops its pickup.
        Hold("Mount", 1.05f);
        // Items come off last in, first out: the boots, taken last, go first, and the gatling gun
        // stays on.
        Assert.False(boots.IsEquipped);
        Assert.True(gatling.IsEquipped);
        Assert.NotNull(GameObject.Find("Pickup Boots(Clone)"));
        Hold("Mount", 1.05f);
        // The second second of holding empties the stack, so the checker reports nothing equipped.
        Assert.False(gatling.IsEquipped || Checker.IsEquiped);
        Assert.NotNull(GameObject.Find("Pickup DLC_GatlingGun(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J24_HeldGunFiresEveryFireIntervalThroughThePool()
    {
        StartCityLater();
        // Saving the flag before equipping skips the gun cut scene, so Time.timeScale stays 1 and
        // the shots below are not paused.
        SaveDataManager.Instance.Save(SaveKeyUtility.GunTimelinePlayed, true);
        Equip(DEquipType.DesertEagle);
        // Resets the shot counter, so only shots fired from here on are counted.
        ProjectileManager.Reset();

        // The revolver's interval is 0.25 s: a shot on the first step and every 13th after.
        Input.SetButton("Attack", true);
        // With 50 steps a second, a step is 0.02 s; 12 steps (0.24 s) fall short of the 0.25 s
        // interval and 13 (0.26 s) do not, so shots fall on steps 1, 14 and 27, and the next would
        // be 40.
        Engine.Frames(31);
        Assert.Equal(3, ProjectileManager.projectileCounter);
        Input.SetButton("Attack", false);
        // With the button released no shot follows, and the counter stays at 3.
        Engine.Frames(20);
        Assert.Equal(3, ProjectileManager.projectileCounter);

        var shots = Flying("Revolver");
        Assert.Equal(3, shots.Count);
        var bullet = shots[0].GetComponent<DefaultBullet>();
        var data = Data(bullet);
        // Each shot starts at the gun's first muzzle transform.
        Assert.Equal(Build.Get<List<Transform>>(Item(DEquipType.DesertEagle), "FireFXParent")[0].position, data.startPosition);
        // Each shot flies to the point the head's ray aims at, which is also the aim point used in
        // the shotgun test.
        Assert.Equal(DeeeerManager.Instance.HeadControllerScript.RayCTRL.toTra.position, data.endPosition);
        Assert.Equal(DAttackType.Shot1, data.DAttackType);
        Assert.True(data.IsDeersAttack);

        // Out of time, the bullets go back to their pool.
        Engine.Seconds(3f);
        Assert.Empty(Flying("Revolver"));
        // FindObjectsOfType skips inactive objects by default, so this shows that no bullet
        // outside the pool is left active either.
        Assert.Empty(Object.FindObjectsOfType<DefaultBullet>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Projectiles_TakeTheClassPrefabAndSpeedOfTheirGunType()
    {
        StartCityLater();
        // Gun types may share a pool and class: LMG01 draws from the SMG02 pool, the golden gun
        // from the DefaultBullet pool, and P01 alone flies at 10 instead of 100.
        var cases = new (GunType gun, string pool, System.Type type, float speed)[]
        {
            (GunType.Revolver, "Revolver", typeof(DefaultBullet), 100), (GunType.SMG02, "SMG02", typeof(DefaultBullet), 100),
            (GunType.LMG01, "SMG02", typeof(DefaultBullet), 100), (GunType.P01, "P01", typeof(P01), 10),
            (GunType.Grenade, "Grenade", typeof(Grenade), 100), (GunType.GLA01, "GLA01", typeof(GLA01), 100),
            (GunType.RabbitGun, "RabbitGun", typeof(RabbitGun), 100), (GunType.DLC_GoldenGun, "DefaultBullet", typeof(GoldenGun), 100),
        };
        foreach (var c in cases)
        {
            // A snapshot taken before firing lets Except find the one copy this call activated;
            // Single fails if none or more than one became active.
            var before = Flying(c.pool);
            ProjectileManager.AddProjectile(DAttackType.Shot1, c.gun, Vector3.zero, Vector3.forward);
            var shot = Flying(c.pool).Except(before).Single().GetComponent(c.type);
            Assert.Equal(c.speed, Data(shot).speed);
            Engine.Frames(1);
            // Fired from the origin along +z, one step must move each shot to a positive z,
            // whatever its speed.
            Assert.True(shot.transform.position.z > 0, c.gun.ToString());
        }
        // Every AddProjectile call counts once, giving eight for the eight cases.
        Assert.Equal(cases.Length, ProjectileManager.projectileCounter);

        // P01 stops between 0.1 s and 1 s after it is fired.
        var p01 = Object.FindObjectOfType<P01>();
        // P01 is the only P01 fired, so FindObjectOfType returns it. After 0.2 s more it has
        // stopped, and it stays at the same z for the next 0.5 s.
        Engine.Seconds(0.2f);
        var z = p01.transform.position.z;
        Engine.Seconds(0.5f);
        Assert.Equal(z, p01.transform.position.z);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GunsPastTheNamedTypes_EquipAndFireTheProjectileOfTheirGunType()
    {
        StartCityLater();
        // EG01, GAT01, GLA01, GoldenGun and Remington: each in its own pool, one shot each.
        var types = new List<DEquipType> { DEquipType.EG01, DEquipType.GAT01, DEquipType.GLA01, DEquipType.GoldenGun, DEquipType.Remington };
        // "spineEG" is a part on the first item's object; it shows only while that item is
        // equipped.
        var spineEG = Build.Get<GameObject>(Item(types[0]), "spineEG");
        Assert.False(spineEG.activeSelf);
        foreach (var type in types) Equip(type);
        Assert.All(types, t => Assert.True(Item(t).IsEquipped));
        Assert.True(spineEG.activeSelf);
        Assert.Equal(5, Build.Get<int>(SteamAchievements.Instance, "countGun"));
        ProjectileManager.Reset();

        Input.SetButton("Attack", true);
        // Two steps of Attack are enough for each of the five guns to fire once, since each fires
        // on the first step it is held.
        Engine.Frames(2);
        Input.SetButton("Attack", false);
        Engine.Frame();

        Assert.Equal(5, ProjectileManager.projectileCounter);
        // Remington draws from the DMR01 pool, and the GoldenGun item fires the DLC golden-gun
        // attack type from the DefaultBullet pool.
        var cases = new (string pool, System.Type type, DAttackType attack)[]
        {
            ("EG01", typeof(DefaultBullet), DAttackType.Shot1), ("GAT01", typeof(DefaultBullet), DAttackType.Shot1),
            ("GLA01", typeof(GLA01), DAttackType.Shot1), ("DefaultBullet", typeof(GoldenGun), DAttackType.DLC_GoldenGun),
            ("DMR01", typeof(DefaultBullet), DAttackType.Shot1),
        };
        foreach (var c in cases)
            Assert.Equal(c.attack, Data(Flying(c.pool).Single().GetComponent(c.type)).DAttackType);
        // The gatling gun turns its barrels by its angle a shot.
        Assert.Equal(30f, Build.Get<Transform>(Item(types[1]), "Barrel_L").localEulerAngles.z, 3);

        // With one item removed per second of holding, 5.1 s takes off all five.
        Hold("Mount", 5.1f);
        Assert.False(Checker.IsEquiped || spineEG.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Shotgun_FiresPelletsAroundTheAimPoint()
    {
        StartCityLater();
        SaveDataManager.Instance.Save(SaveKeyUtility.GunTimelinePlayed, true);
        Equip(DEquipType.SG01);
        ProjectileManager.Reset();
        // Seeding Unity's random generator makes the pellets' spread the same on every run.
        Random.InitState(8);

        Input.SetButton("Attack", true);
        Engine.Frames(2);
        Input.SetButton("Attack", false);
        Engine.Frame();

        // One shot at the aim point and five pellets, each within 5 of it on every axis.
        Assert.Equal(6, ProjectileManager.projectileCounter);
        var aim = DeeeerManager.Instance.HeadControllerScript.RayCTRL.toTra.position;
        // The shotgun's projectiles come from the DMR01 pool, the same pool Remington uses.
        var ends = Flying("DMR01").Select(g => Data(g.GetComponent<DefaultBullet>()).endPosition).ToList();
        Assert.Equal(6, ends.Count);
        // Exactly one end point is the aim point itself; the pellets' end points all differ from
        // it.
        Assert.Equal(1, ends.Count(e => e == aim));
        // The bound is inclusive: an offset of exactly 5 on an axis still passes.
        Assert.All(ends, e => Assert.True(Mathf.Abs(e.x - aim.x) <= 5 && Mathf.Abs(e.y - aim.y) <= 5 && Mathf.Abs(e.z - aim.z) <= 5, e.ToString()));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RocketPods_LockOnFillsFreeSlotsAndFireOneMissileEach()
    {
        StartCityLater();
        Equip(DEquipType.RocketPods);
        var pods = (DEquip_RocketPods)Item(DEquipType.RocketPods);
        var missiles = Build.Get<List<HomingMissile>>(pods, "Missiles");
        var slots = Build.Get<Dictionary<RectTransform, Collider>>(pods, "TargetDictionary");
        // Four screen marks, each paired with the collider it locks onto; a free slot holds null.
        Assert.Equal(4, slots.Count);

        // The neck's ray meets the target the deer turns to (the meeting is the physics engine's).
        var ray = DeeeerManager.Instance.HeadControllerScript.RayCTRL.transform;
        var targets = new List<Collider>();
        for (int i = 0; i < 5; i++)
        {
            // Each target carries an EnemyHitBox so it counts as an enemy; they stand 8 ahead of
            // the ray at x offsets -4, -2, 0, 2 and 4.
            var target = new GameObject("Target " + i, typeof(BoxCollider), typeof(EnemyHitBox));
            target.transform.position = ray.position + new Vector3(i * 2 - 4, 0, 8);
            targets.Add(target.GetComponent<BoxCollider>());
        }
        void Aim(int i)
        {
            // The harness's Physics.RayHit is replaced so that every raycast during the next step
            // returns target i.
            Physics.RayHit = r => targets[i];
            Engine.Frame();
        }

        Input.SetButton("Attack", true);
        // Attack is held for a step before any aiming, so lock-on is active when the targets come.
        Engine.Frame();
        // Target 0 comes twice but takes only one slot; targets 0 to 3 fill the four slots in
        // order, and target 4 finds none free.
        Aim(0); Aim(1); Aim(0); Aim(2); Aim(3); Aim(4);
        // Four slots in order, one target each; the fifth finds none free.
        Assert.Equal(targets.Take(4), slots.Values);
        Assert.All(slots.Keys, mark => Assert.True(mark.gameObject.activeSelf));

        Input.SetButton("Attack", false);
        // Releasing Attack fires the missiles: each one leaves its pod and is unparented.
        Engine.Frames(2);
        Assert.All(missiles, m => Assert.Null(m.transform.parent));
        // The field is read again so the check sees whatever the field holds now; after firing,
        // every slot is free.
        slots = Build.Get<Dictionary<RectTransform, Collider>>(pods, "TargetDictionary");
        Assert.All(slots.Values, v => Assert.Null(v));

        // Each missile flies to its target, hits it and goes back to its pod.
        Engine.Seconds(1f);
        // Once every missile has hit, it is parented back under the pods.
        Assert.All(missiles, m => Assert.Equal(pods.transform, m.transform.parent));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChainSaw_TheBladesFirstHitCutsUntilItLeaves()
    {
        Own();
        StartCityLater();
        // This achievement opens the chainsaw's box, without which the item could not be taken.
        SteamAchievements.Unlock(ACHVType.Big_Time_Monkey);
        Equip(DEquipType.DLC_Chainsaw);
        var saw = Item(DEquipType.DLC_Chainsaw).transform.Find("ChainSaw");
        var blade = saw.Find("Blade").gameObject;
        var sparks = saw.Find("FX/Spark_Particle").GetComponent<ParticleSystem>();
        var sound = saw.Find("FX/Audio").GetComponent<AudioSource>();
        Input.SetButton("Attack", true);
        Engine.Frame();
        // Holding Attack with nothing under the blade plays the idle clip.
        Assert.Equal("Saw Idle", sound.clip.name);

        EnemyManager.Instance.EnemySpawn(DisasterLevel.E);
        Engine.Frame();
        // A Unity component converts to true when it exists, so this takes the first hit box that
        // has an enemy controller.
        var target = Object.FindObjectsOfType<EnemyHitBox>().First(h => h.EnemyControllerScript).GetComponent<Collider>();
        // The blade's trigger is sent the enter message directly: sparks start and the clip
        // switches to cutting.
        blade.SendMessage("OnTriggerEnter", target);
        Assert.True(sparks.isPlaying);
        Assert.Equal("Saw Cut", sound.clip.name);
        // 0.4 s after the blade leaves, the cut ends.
        blade.SendMessage("OnTriggerExit", target);
        // 0.5 s is past the 0.4 s delay, so the cut has ended and the idle clip is back.
        Engine.Seconds(0.5f);
        Assert.False(sparks.isPlaying);
        Assert.Equal("Saw Idle", sound.clip.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SushiBombs_ExplodeOldestFirstAndGoBackToThePool()
    {
        Own();
        StartCityLater();
        var sushi = (DEquip_Sushi)Item(DEquipType.DLC_Sushi);
        Equip(DEquipType.DLC_Sushi);

        // Three bombs, 0.25 s apart.
        Input.SetButton("Attack", true);
        // At the same 0.25 s interval as the revolver, 30 steps throw bombs on steps 1, 14 and 27:
        // three bombs.
        Engine.Frames(30);
        Input.SetButton("Attack", false);
        Engine.Frame();
        // ToList copies the list, so the later checks compare against this moment's order.
        var bombs = Build.Get<List<SushiBomb>>(sushi, "SushiBombsList").ToList();
        Assert.Equal(3, bombs.Count);
        // Each bomb is active and moving upward, as it would be when thrown.
        Assert.All(bombs, b => Assert.True(b.gameObject.activeSelf && b.GetComponent<Rigidbody>().velocity.y > 0));

        // One Down press explodes only the oldest bomb, which also leaves the list.
        Press(KeyCode.DownArrow);
        Assert.False(bombs[0].gameObject.activeSelf);
        Assert.Equal(bombs.Skip(1), Build.Get<List<SushiBomb>>(sushi, "SushiBombsList"));

        Input.SetKey(KeyCode.DownArrow, true);
        // A single step with the key down explodes only the next oldest bomb; the third stays.
        Engine.Frame();
        Assert.False(bombs[1].gameObject.activeSelf);
        Assert.True(bombs[2].gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J25_BootsAndBoosterSpeedUpTheDeer()
    {
        StartCityLater();
        var animal = DeeeerManager.Instance.HeadControllerScript.animal;
        var jump = DeeeerManager.Instance.DHumanScript.GetComponent<ThirdPersonEngineController.JumpAbility>();
        var la = (DEquip_LA)Item(DEquipType.LA);

        Equip(DEquipType.Boots);
        Equip(DEquipType.LA);
        // With both items on, the run animation speed and the human animator both go from 1 to 2.
        Assert.Equal(2f, animal.runSpeed.animator);
        Assert.Equal(2f, DeeeerManager.Instance.Animator_Human.speed);
        Assert.True(GameObject.Find("Boots_Legs") != null);
        // With both items on, the jump multiplier is 21 and jump power 40; with both off they go
        // back to 7 and 20.
        Assert.Equal(21f, animal.JumpHeightMultiplier);
        Assert.Equal(40f, jump.jumpPower);

        // The jump state starts: the booster's jets fire 0.2 s later.
        var state = ScriptableObject.CreateInstance<DeerJumpBehaviour>();
        // The jump state's enter callback is called directly, with a default state info, instead
        // of through the animator.
        state.OnStateEnter(DeeeerManager.Instance.Animator_Normal, default, 0);
        Assert.False(Build.Get<ParticleSystem>(la, "Jet_R").isPlaying);
        // 0.25 s is past the 0.2 s delay, so the jets are running.
        Engine.Seconds(0.25f);
        Assert.True(Build.Get<ParticleSystem>(la, "Jet_R").isPlaying);

        // Two holds of just over a second take off the booster first, then the boots.
        Hold("Mount", 1.05f);
        Hold("Mount", 1.05f);
        Assert.Equal(1f, animal.runSpeed.animator);
        Assert.Equal(7f, animal.JumpHeightMultiplier);
        Assert.Equal(20f, jump.jumpPower);
        Assert.Null(GameObject.Find("Boots_Legs"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Jetpack_PlaysItsEndSoundOnlyWhenARunningJetStops()
    {
        StartCityLater();
        var jetpack = Item(DEquipType.FlightUnit);
        var jet = Build.Get<ParticleSystem>(jetpack, "jet");
        var end = Build.Get<AudioSource>(jetpack, "sfx_end_boost");
        var animal = DeeeerManager.Instance.HeadControllerScript.animal;

        // Standing on the ground with no jet: silence.
        Equip(DEquipType.FlightUnit);
        // Five steps on the ground with no Jump pressed start neither the jet nor the end sound.
        Engine.Frames(5);
        Assert.False(jet.isPlaying || end.isPlaying);

        // Jump held in the air runs the jet; landing stops it with the end sound.
        animal.IsInAir = true;
        // IsInAir is set directly, so no real jump is needed for the jet to run.
        Input.SetButton("Jump", true);
        Engine.Frame();
        Assert.True(jet.isPlaying);
        Assert.False(end.isPlaying);
        animal.IsInAir = false;
        Engine.Frame();
        Assert.False(jet.isPlaying);
        // The end sound plays only because a jet that was running stopped; with no jet running,
        // landing plays nothing.
        Assert.True(end.isPlaying);
        Input.SetButton("Jump", false);
        Engine.Frame();
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Grab_LettingGoOfTheKatanaOrLightsaberFinishesTheGrab()
    {
        StartCityLater();
        var grab = DeeeerManager.Instance.DGrabCheckerScript;
        // The full-body IK that moves the hand to a grabbed object; it must stay off when nothing
        // is taken.
        var fullBody = Build.Get<RootMotion.FinalIK.FullBodyBipedIK>(grab, "fullBody");
        var enemy = GameObject.Find("Ride").transform.Find("CivilMale").GetComponent<EnemyController>();
        // Each weapon is paired with the name of its field that holds the part shown while it is
        // not in hand.
        var weapons = new (Grabbable weapon, string shown)[] { (Object.FindObjectOfType<Katana>(), "katana"), (Object.FindObjectOfType<Lightsaber>(), "light") };
        foreach (var (weapon, shown) in weapons)
        {
            // The civilian holds it: taking it grabs him, letting go of it lets him go.
            Build.Set(weapon, "_enemyController", enemy);
            // The weapon's own collider is reported to the grab trigger, and Human is pressed in
            // the next step.
            grab.SendMessage("OnTriggerStay", weapon.GetComponent<Collider>());
            Input.SetButton("Human", true);
            Engine.Frame();
            Assert.True(enemy.Grabbed);
            // While in hand, the weapon's shown part hides.
            Assert.False(Build.Get<GameObject>(weapon, shown).activeSelf);
            Input.SetButton("Human", false);
            Engine.Frame();
            Assert.True(Build.Get<GameObject>(weapon, shown).activeSelf);
            Assert.False(enemy.Grabbed, weapon.name);
            // After release the weapon can be grabbed again, so the loop's second weapon starts
            // clean.
            Assert.True(weapon.CanGrab());
        }

        // A grabbable with no body for the hand's joint is not taken.
        var sign = new GameObject("Sign", typeof(BoxCollider), typeof(Grabbable));
        // The grabbable tag is required; without it the trigger would ignore the sign.
        sign.tag = ConstantScriptable.Tag_Grabbable;
        grab.SendMessage("OnTriggerStay", sign.GetComponent<Collider>());
        Input.SetButton("Human", true);
        Engine.Frame();
        Assert.Empty(Engine.Exceptions);
        // The deer still enters the Human state even though nothing is taken, and the IK stays
        // off.
        Assert.Equal(DSTATE.Human, DeeeerManager.CurrentSTATEValue);
        Assert.False(fullBody.enabled);
        Engine.Frame();
        Input.SetButton("Human", false);
        Engine.Frame();
        // Releasing Human returns the deer to the Normal state.
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MaxPowerAndNoDamage_SetTheFlagsThatDamageReads()
    {
        StartCityLater();
        var hitbox = DeerHitbox;
        // Any damage above zero would hurt; 10 is arbitrary.
        var attack = new EnemyAttack { Damage = 10 };
        var target = Object.FindObjectsOfType<ObjectHasHealthBar>().First();
        var hp = target.HP;

        Equip(DEquipType.NoDamage);
        Assert.True(DeeeerManager.Instance.IsNoDamage);
        // DamageFromEnemy returns false while NoDamage is set: the hit does nothing.
        Assert.False(DamageManager.DamageFromEnemy(hitbox, attack, Vector3.zero));

        Equip(DEquipType.MaxPower);
        Assert.True(DeeeerManager.Instance.IsMaxPower);
        // With MaxPower set, even a damage value of 1 takes the target from positive HP to zero or
        // below.
        DamageManager.DamageFromDeer(target.transform, 1f, 0f, false);
        Assert.True(target.HP <= 0 && hp > 0);

        // 2.1 s of holding takes off both items, so both flags are cleared.
        Hold("Mount", 2.1f);
        Assert.False(DeeeerManager.Instance.IsMaxPower || DeeeerManager.Instance.IsNoDamage);
        // With NoDamage off, the same enemy attack hurts again.
        Assert.True(DamageManager.DamageFromEnemy(hitbox, attack, Vector3.zero));
        Assert.Empty(Engine.Exceptions);
    }
}
