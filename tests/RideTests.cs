/*
 * Drives the deer in the city: grabbing in the Human form, riding vehicles and mounts, skin zones,
 * civilians and the custom character. It sends the trigger messages the physics engine would send,
 * holds and presses input buttons, and advances frames or seconds. Hold leaves a button down until
 * it is set up again, so a state such as Human lasts across several frames. Members are read and
 * written by name with Build.Get and Build.Set. Each test checks the DeeeerManager state, the UI
 * buttons shown, drivable copies spawned under SpawnParentManager.Vehicles, saved keys and
 * achievement flags, and ends with no logged exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Grab, ride, skins, civilians and the custom character (J26–J29, J31).</summary>
public class RideTests : GameTest
{
    /// <summary>
    /// Both are expression-bodied, so each use reads Instance again and follows whichever instance
    /// is current, including after a scene reload.
    /// </summary>
    static DeeeerManager D => DeeeerManager.Instance;
    static UIManager UI => UIManager.Instance;

    /// <summary>The player holds (or lets go of) a button for the next frame.</summary>
    static void Hold(string button, bool down)
    {
        // The button keeps the given state after this frame; a later Hold with false releases it.
        Input.SetButton(button, down);
        Engine.Frame();
    }

    /// <summary>
    /// Looks under the scene's "Ride" object by a path such as "CivilMale/Carry". Transform.Find
    /// also finds inactive children, which is how the inactive Dragon and Robo are reached, while
    /// GameObject.Find only finds active objects.
    /// </summary>
    static GameObject InCity(string path) => GameObject.Find("Ride").transform.Find(path).gameObject;

    static void City()
    {
        StartGame(SceneName.City);
        Engine.Frames(5);
    }

    /// <summary>The deer stands in a zone (as the physics engine reports) and presses Mount.</summary>
    static void MountInZone(GameObject zone)
    {
        // The head controller gets the zone's collider as a trigger stay, as if the deer stood in
        // it, before Mount is pressed.
        D.HeadControllerScript.SendMessage("OnTriggerStay", zone.GetComponent<Collider>());
        Press("Mount");
    }

    [Fact]
    public void J26_HumanGrabsTheKatanaAndSwingsIt()
    {
        City();
        Engine.Frames(40);
        var grab = D.DGrabCheckerScript;
        var katana = Object.FindObjectOfType<Katana>();
        // A trigger stay with the katana's collider makes it the grab target and shows the Have
        // button.
        grab.SendMessage("OnTriggerStay", katana.GetComponent<Collider>());
        Assert.True(UI.HaveButton.IsActive);

        // Holding Human switches the state and connects the katana's rigidbody to the grab hinge
        // joint. It also hides the world katana and shows the held copy.
        Hold("Human", true);
        Assert.Equal(DSTATE.Human, DeeeerManager.CurrentSTATEValue);
        Assert.Equal(GrabType.Katana, grab.CurrentGrabType);
        Assert.Same(katana.GetComponent<Rigidbody>(), Build.Get<HingeJoint>(grab, "joint").connectedBody);
        Assert.False(Build.Get<GameObject>(katana, "katana").activeSelf);
        Assert.True(grab.GrabObjects[GrabType.Katana].activeSelf);

        Hold("Attack", true);
        Assert.True(D.Animator_Human.GetBool("Sword"));

        // Letting go of Human turns back into the deer and drops the katana.
        Hold("Human", false);
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        Assert.Null(Build.Get<HingeJoint>(grab, "joint").connectedBody);
        Assert.True(Build.Get<GameObject>(katana, "katana").activeSelf);
        Assert.False(grab.GrabObjects[GrabType.Katana].activeSelf);
        Assert.Equal(GrabType.Other, grab.CurrentGrabType);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GrabRules_CanGrabEnemiesLightsaberAndSwingCooldown()
    {
        City();
        var grab = D.DGrabCheckerScript;
        var body = InCity("CivilMale/Carry");
        var grabbable = body.GetComponent<Grabbable>();
        var enemy = body.GetComponentInParent<EnemyController>();

        // CanGrab: an enemy already held elsewhere is refused unless it is dead; a plain one is free.
        Assert.True(Object.FindObjectOfType<Katana>().CanGrab());
        // An enemy marked grabbed is refused, and a trigger stay on it then leaves no target.
        enemy.Grabbed = true;
        Assert.False(grabbable.CanGrab());
        grab.SendMessage("OnTriggerStay", body.GetComponent<Collider>());
        Assert.Null(grab.CurrentTarget);
        // With HP 0 the enemy can be grabbed even while marked grabbed; HP and Grabbed are
        // restored for the grab below.
        enemy.HP = 0;
        Assert.True(grabbable.CanGrab());
        enemy.HP = 100;
        enemy.Grabbed = false;

        // An enemy is held while Human is held and let go after.
        grab.SendMessage("OnTriggerStay", body.GetComponent<Collider>());
        // While Human is held, the enemy is marked grabbed and full-body IK is on; releasing Human
        // clears the mark.
        Hold("Human", true);
        Assert.True(enemy.Grabbed);
        Assert.True(Build.Get<RootMotion.FinalIK.FullBodyBipedIK>(grab, "fullBody").enabled);
        Hold("Human", false);
        Assert.False(enemy.Grabbed);

        // The lightsaber is held without hand IK, and is kinematic again once dropped.
        var saber = Object.FindObjectOfType<Lightsaber>();
        var rigidbody = saber.GetComponent<Rigidbody>();
        Assert.True(rigidbody.isKinematic);
        // Holding the saber makes its rigidbody non-kinematic, hides its light and leaves
        // full-body IK off.
        grab.SendMessage("OnTriggerStay", saber.GetComponent<Collider>());
        Hold("Human", true);
        Assert.False(rigidbody.isKinematic);
        Assert.False(Build.Get<GameObject>(saber, "light").activeSelf);
        Assert.False(Build.Get<RootMotion.FinalIK.FullBodyBipedIK>(grab, "fullBody").enabled);

        // One swing each 0.8 s: the first only 0.8 s after the start, a second press too soon does nothing.
        var animator = D.Animator_Human;
        Hold("Attack", true);
        Assert.False(animator.GetBool("Lightsaber"));
        Hold("Attack", false);
        Engine.Seconds(0.8f);
        Hold("Attack", true);
        Assert.True(animator.GetBool("Lightsaber"));
        // ResetTrigger clears the trigger already read, so the next GetBool shows only a new
        // swing.
        animator.ResetTrigger("Lightsaber");
        Hold("Attack", false);
        // Released and pressed again within the same 0.8 s, so no swing starts.
        Hold("Attack", true);
        Assert.False(animator.GetBool("Lightsaber"));
        Hold("Attack", false);
        Engine.Seconds(0.8f);
        Hold("Attack", true);
        Assert.True(animator.GetBool("Lightsaber"));

        // Dropping the saber shows its light again and makes it kinematic again.
        Hold("Human", false);
        Assert.True(Build.Get<GameObject>(saber, "light").activeSelf);
        Assert.True(rigidbody.isKinematic);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J27_RidingSwapsTheParkedTruckForItsDrivablePrefabAndBack()
    {
        City();
        var truck = InCity("Car_CargoTruck");
        var checker = D.DRiderScript.DVehicleCheckerScript;
        // The truck's RideTrigger entering the vehicle checker, plus one frame, shows the Ride
        // button.
        checker.SendMessage("OnTriggerEnter", truck.transform.Find("RideTrigger").GetComponent<Collider>());
        Engine.Frame();
        Assert.True(UI.RideButton.IsActive);

        // Mount hides the parked truck and spawns its "Drive" clone as the first child of
        // Vehicles. The clone is ridden with Mesh 1 shown and Mesh 0 hidden, and the rider is
        // parented to its RidePosition.
        Press("Mount");
        Assert.Equal(DSTATE.Ride, DeeeerManager.CurrentSTATEValue);
        Assert.False(truck.activeSelf);
        var drive = SpawnParentManager.Instance.Vehicles.GetChild(0);
        Assert.Equal("Car_CargoTruck Drive(Clone)", drive.name);
        Assert.True(drive.GetComponent<DVehicle>().isRiding);
        Assert.True(drive.Find("Mesh 1").gameObject.activeSelf);
        Assert.False(drive.Find("Mesh 0").gameObject.activeSelf);
        Assert.Same(drive.Find("RidePosition"), D.DRiderScript.transform.parent);
        Assert.True(UI.GetOffButton.IsActive);

        // Driven elsewhere and left: the parked truck stands where the drivable one stopped.
        drive.position = new Vector3(50, 0, 50);
        Press("Mount");
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        Assert.True(truck.activeSelf);
        Assert.Equal(new Vector3(50, 0, 50), truck.transform.position);
        // The parked truck's rigidbody has a mass of 1000 after getting off.
        Assert.Equal(1000f, truck.GetComponent<Rigidbody>().mass);
        // Unity's == on a destroyed object compares equal to null, so this shows the drivable copy
        // was destroyed, leaving Vehicles empty.
        Assert.True(drive == null);
        Assert.Equal(0, SpawnParentManager.Instance.Vehicles.childCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RideRules_AkiraTimelinePlaysOnlyOnTheFirstRide()
    {
        City();
        var akira = InCity("AKIRA");
        var checker = D.DRiderScript.DVehicleCheckerScript;
        var trigger = akira.transform.Find("RideTrigger").GetComponent<Collider>();
        // The first AKIRA ride starts a timeline that stops time and hides the parked one, with no
        // drivable copy spawned yet and the Jump button shown.
        checker.SendMessage("OnTriggerEnter", trigger);
        Press("Mount");
        Assert.True(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Equal(0f, Time.timeScale);
        Assert.False(akira.activeSelf);
        Assert.Equal(0, SpawnParentManager.Instance.Vehicles.childCount);
        Assert.True(UI.JumpButton.IsActive);

        // At the timeline's end the jet is boarded (input comes back 0.1 s later).
        Engine.Seconds(5.3f);
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Equal(1f, Time.timeScale);
        var jet = SpawnParentManager.Instance.Vehicles.GetChild(0);
        Assert.Equal("AKIRA Drive(Clone)", jet.name);
        // The jet's gun fires while Attack is held.
        var gun = jet.GetComponentInChildren<DEquipment>();
        Hold("Attack", true);
        Assert.True(gun.IsUsing);
        Hold("Attack", false);
        Assert.False(gun.IsUsing);

        // Getting off shows the parked one again. Entering its trigger and mounting a second time
        // boards at once, with no timeline and a single drivable copy.
        Press("Mount");
        Assert.True(akira.activeSelf);
        checker.SendMessage("OnTriggerEnter", trigger);
        Press("Mount");
        Assert.False(CityTimelineManager.Instance.IsTimelinePlaying());
        Assert.Equal(DSTATE.Ride, DeeeerManager.CurrentSTATEValue);
        Assert.Equal(1, SpawnParentManager.Instance.Vehicles.childCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RideRules_DragonAfterSpaceAndTheCowAndRoboAchievements()
    {
        City();
        Assert.False(InCity("Dragon").activeSelf);
        Assert.False(InCity("Robo").activeSelf);
        // Both keys are saved and the city is reloaded, so the next start of the scene can read
        // them; three frames let it start.
        SaveDataManager.Instance.Save(SaveKeyUtility.ReachedSpace, true);
        SaveDataManager.Instance.Save(SaveKeyUtility.Robo, true);
        SceneManager.LoadScene(SceneName.City);
        Engine.Frames(3);
        Assert.True(InCity("Dragon").activeSelf);

        var flags = SteamAchievements.Instance.AchievementFlag;
        // The mount checker sits on the head controller. Entering the cow's MountTrigger and
        // pressing Mount rides it and unlocks the cow achievement.
        var mountChecker = D.HeadControllerScript.GetComponent<DMountChecker>();
        var cow = InCity("Cow").GetComponent<DVehicle>();
        mountChecker.SendMessage("OnTriggerEnter", cow.transform.Find("MountTrigger").GetComponent<Collider>());
        Press("Mount");
        Assert.True(cow.isRiding);
        Assert.True(flags[(int)ACHVType.God_Disguised_as_a_Cow]);
        // The cow walks while its flying animal moves, in any direction (as its animation sets it).
        var animal = cow.GetComponent<Animator>();
        // A forward value with a negative horizontal one still makes the cow body walk.
        animal.SetFloat("Vertical", 1f);
        animal.SetFloat("Horizontal", -1f);
        Engine.Frame();
        Assert.True(cow.transform.Find("Cow Body").GetComponent<Animator>().GetBool("isWalking"));
        // Mount again gets off, and the trigger exit is sent so the cow is no longer a mount
        // target when the robot is entered.
        Press("Mount");
        Assert.False(cow.isRiding);
        mountChecker.SendMessage("OnTriggerExit", cow.transform.Find("MountTrigger").GetComponent<Collider>());

        // The robot stands in the city once called.
        var robo = InCity("Robo");
        Assert.True(robo.activeSelf);
        mountChecker.SendMessage("OnTriggerEnter", robo.transform.Find("MountTrigger").GetComponent<Collider>());
        // Mounting the robot unlocks its achievement and shows the robot target and button. Mount
        // again, and 0.4 s later the button is hidden.
        Press("Mount");
        Assert.True(flags[(int)ACHVType.Kept_You_Waiting]);
        Assert.True(UI.TargetRobo.IsActive);
        Assert.True(UI.RoboButton.IsActive);
        Press("Mount");
        Engine.Seconds(0.4f);
        Assert.False(UI.RoboButton.IsActive);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RideRules_TheRaccoonsRiderWalksOnADiagonal()
    {
        City();
        var raccoon = InCity("Raccoon");
        var mountChecker = D.HeadControllerScript.GetComponent<DMountChecker>();
        mountChecker.SendMessage("OnTriggerEnter", raccoon.transform.Find("MountTrigger").GetComponent<Collider>());
        Press("Mount");
        Assert.True(raccoon.GetComponent<DVehicle>().isRiding);

        // Right and back at once: the axes have opposite signs, and the rider still walks.
        Input.SetAxis("Horizontal", 1f);
        Input.SetAxis("Vertical", -1f);
        Engine.Frame();
        // Both axes at full strength, with opposite signs, give a Walk value of 2.
        Assert.Equal(2f, raccoon.transform.Find("Raccoon Rider").GetComponent<Animator>().GetFloat("Walk"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RideRules_TheDlcShipIsCarriedByItsDrivableAndSetDownWhereLeft()
    {
        Own();
        City();
        var ship = DLCParent.Instance.Ship.transform;
        var changer = ship.Find("VehicleChanger");
        // The ship is reached through DLCParent, and its VehicleChanger child carries the
        // RideTrigger.
        D.DRiderScript.DVehicleCheckerScript.SendMessage("OnTriggerEnter", changer.Find("RideTrigger").GetComponent<Collider>());
        Press("Mount");
        var drive = SpawnParentManager.Instance.Vehicles.GetChild(0);
        Assert.Equal("Ship Drive(Clone)", drive.name);
        // Riding makes the ship a child of its drivable copy, turns its collider off and hides the
        // changer.
        Assert.Same(drive, ship.parent);
        Assert.False(ship.GetComponent<Collider>().enabled);
        Assert.False(changer.gameObject.activeSelf);

        // Leaving at (0, 0, 200) unparents the ship, places it there and turns its collider back
        // on. It also shows the changer again at local zero.
        drive.position = new Vector3(0, 0, 200);
        Press("Mount");
        Assert.Null(ship.parent);
        Assert.Equal(new Vector3(0, 0, 200), ship.position);
        Assert.True(ship.GetComponent<Collider>().enabled);
        Assert.True(changer.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, changer.localPosition);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J21_DragonFireBurnsWhatItTouchesAtMostEachTenthOfASecond()
    {
        City();
        // ReachedSpace is saved and the city is reloaded, so the dragon and its fire are active.
        SaveDataManager.Instance.Save(SaveKeyUtility.ReachedSpace, true);
        SceneManager.LoadScene(SceneName.City);
        Engine.Frames(3);
        var fire = InCity("Dragon/DragonFire");
        var male = InCity("CivilMale").GetComponent<EnemyController>();
        var female = InCity("CivilFemale").GetComponent<EnemyController>();
        float hp = male.HP;
        // Both hit boxes enter in the same instant: the male loses 2 HP and the female none. Once
        // 0.12 s have passed, the female's entry costs her 2.
        fire.SendMessage("OnTriggerEnter", male.transform.Find("HitBox").GetComponent<Collider>());
        fire.SendMessage("OnTriggerEnter", female.transform.Find("HitBox").GetComponent<Collider>());
        Assert.Equal(hp - 2, male.HP);
        Assert.Equal(hp, female.HP);
        Engine.Seconds(0.12f);
        fire.SendMessage("OnTriggerEnter", female.transform.Find("HitBox").GetComponent<Collider>());
        Assert.Equal(hp - 2, female.HP);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J28_SkinZonePutsOnItsSkinAndNeckTakesItOff()
    {
        Own();
        City();
        var changed = new List<SkinType>();
        // A listener on skinChanged records each skin it reports, in order.
        Build.Get<UnityEvent<SkinType>>(D.DMeshScript, "skinChanged").AddListener(changed.Add);
        // The tiger is the first entry of DLC_NormalSet.
        var tiger = Build.Get<List<GameObject>>(D.DMeshScript, "DLC_NormalSet")[0];

        // Mounting in the tiger zone puts the skin on, reported once. It shows the BeDeer button
        // and the tiger mesh and leaves the zone type as Other.
        MountInZone(GameObject.Find("Zone DLC_Skin_Tiger"));
        Assert.Equal(SkinType.Tiger, DeeeerManager.CurrentSkin);
        Assert.Equal(new[] { SkinType.Tiger }, changed);
        Assert.True(UI.BeDeerButton.IsActive);
        Assert.True(tiger.activeSelf);
        Assert.Equal(ZoneType.Other, ZoneManager.CurrentZoneType);

        // Neck returns to the Deer skin, reports it, and hides the tiger mesh.
        Press("Neck");
        Assert.Equal(SkinType.Deer, DeeeerManager.CurrentSkin);
        Assert.Equal(new[] { SkinType.Tiger, SkinType.Deer }, changed);
        Assert.False(tiger.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SkinRules_LockedZoneRefusedAndBreadOnce()
    {
        Own();
        City();
        // The bear's box opened, then its achievement lost: the skin waits for the achievement.
        SteamAchievements.Instance.AchievementFlag[7] = true;
        DLCParent.UnlockCheck();
        Engine.Frame();
        SteamAchievements.Instance.AchievementFlag[7] = false;
        var bear = GameObject.Find("Zone DLC_Skin_Bear");
        // The zone is refused while the flag is false. Once Rhinosaber is unlocked, a second Mount
        // press with no new trigger message puts on the bear.
        MountInZone(bear);
        Assert.Equal(SkinType.Deer, DeeeerManager.CurrentSkin);
        Assert.False(UI.BeDeerButton.IsActive);
        SteamAchievements.Unlock(ACHVType.Rhinosaber);
        Press("Mount");
        Assert.Equal(SkinType.Bear, DeeeerManager.CurrentSkin);
        Assert.True(UI.BeDeerButton.IsActive);

        // The bread's change plays its timeline once.
        var bread = Object.FindObjectsOfType<EventZone>().First(z => z.zoneType == ZoneType.Bread).gameObject;
        var timeline = Build.Get<Dictionary<PlayableType, PlayableDirector>>(CityTimelineManager.Instance, "Timelines")[PlayableType.Bread];
        MountInZone(bread);
        Assert.Equal(SkinType.Bread, DeeeerManager.CurrentSkin);
        Assert.Equal(PlayState.Playing, timeline.state);
        Assert.True(Build.Get<DBread.BreadInfo[]>(D.DBreadScript, "BreadInfos")[0].CCDIK.enabled);
        // After 5.1 s the timeline is paused, and mounting in the zone again leaves it paused
        // while the skin stays Bread.
        Engine.Seconds(5.1f);
        Assert.Equal(PlayState.Paused, timeline.state);
        MountInZone(bread);
        Assert.Equal(PlayState.Paused, timeline.state);
        Assert.Equal(SkinType.Bread, DeeeerManager.CurrentSkin);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J29_CivilianGreetedBefriendedAndDancing()
    {
        City();
        var civil = InCity("CivilMale");
        var enemy = civil.GetComponent<EnemyController>();
        var agent = enemy.EnemyAgentController;
        var face = civil.transform.Find("Civil").GetComponent<Collider>();
        var friends = Build.Get<List<EnemyController>>(Object.FindObjectOfType<DCivilChecker>(), "Friends");
        // The deer looks at the civilian.
        Physics.RayHit = ray => face;
        Engine.Frame();
        Assert.True(UI.CivilButtonsPanel.IsActive);
        Assert.True(UI.CivilDeerifyTexts[0].activeSelf);

        // Up befriends the civilian: it joins Friends, IsFriend is set, the second text shows and
        // the deerify count is 1.
        Press(KeyCode.UpArrow);
        Assert.Equal(new[] { enemy }, friends);
        Assert.True(agent.IsFriend);
        Assert.True(UI.CivilDeerifyTexts[1].activeSelf);
        Assert.Equal(1, Build.Get<int>(SteamAchievements.Instance, "countDeerfy"));

        // Left greets: the state becomes Human, Greet is set and the agent goes into Deefy mode.
        Press(KeyCode.LeftArrow);
        Assert.Equal(DSTATE.Human, DeeeerManager.CurrentSTATEValue);
        Assert.True(D.Animator_Human.GetBool("Greet"));
        Assert.Equal(AgentMode.Deefy, agent.AgentMode);

        // Friends dance with the deer even once it looks away.
        Physics.RayHit = null;
        Press(KeyCode.RightArrow);
        Assert.True(D.Animator_Human.GetBool("Dance"));
        Assert.Equal(AgentMode.Dance, agent.AgentMode);
        // With no ray hit, the civilian panel is hidden 0.4 s later.
        Engine.Seconds(0.4f);
        Assert.False(UI.CivilButtonsPanel.IsActive);

        Physics.RayHit = ray => face;
        // Looking again and pressing Up ends the friendship: Friends is empty and the agent
        // follows again.
        Press(KeyCode.UpArrow);
        Assert.Empty(friends);
        Assert.False(agent.IsFriend);
        Assert.Equal(AgentMode.Follow, agent.AgentMode);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J31_CustomCharacterSavedReadBackAndErased()
    {
        StartGame(SceneName.CharacterEdit);
        Engine.Frame();
        var edit = Object.FindObjectOfType<CharacterCustomController>();
        Assert.Null(YouManager.Instance.YouSetup);
        // ChangeGender then SaveYou stores the edited character, which reads back as female with
        // the same setup object.
        edit.ChangeGender();
        YouManager.SaveYou(edit);
        Assert.True(YouManager.Instance.IsFemale);
        Assert.Same(edit.CurrentCharacter.GetSetup(), YouManager.Instance.YouSetup);

        // The next start reads it back, and the You skin wears it.
        Engine.Reset();
        SpawnManagerContainer.s_created = false;
        Own();
        City();
        Assert.True(YouManager.Instance.IsFemale);
        Assert.NotNull(YouManager.Instance.YouSetup);
        // Setting flag 4 and running UnlockCheck opens the You zone, as flag 7 did for the bear.
        SteamAchievements.Instance.AchievementFlag[4] = true;
        DLCParent.UnlockCheck();
        Engine.Frame();
        MountInZone(GameObject.Find("Zone DLC_Skin_You"));
        // SkinType.You minus SkinType.Tiger indexes DLC_NormalSet, because the tiger is its first
        // entry.
        var you = Build.Get<List<GameObject>>(D.DMeshScript, "DLC_NormalSet")[SkinType.You - SkinType.Tiger].GetComponent<CharacterCustomController>();
        Assert.True(you.isActiveAndEnabled);
        Assert.True(you.IsFemale);
        Assert.Same(YouManager.Instance.YouSetup, you.CurrentCharacter.GetSetup());

        // The erase clears the gender, the setup and the saved CharacterCustom key.
        EraseData.StaticEraseDataAll();
        Assert.False(YouManager.Instance.IsFemale);
        Assert.Null(YouManager.Instance.YouSetup);
        Assert.False(SaveDataManager.Instance.KeyExists(SaveKeyUtility.CharacterCustom));
        Assert.Empty(Engine.Exceptions);
    }
}
