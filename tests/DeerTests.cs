/*
 * Drives the City scene through the test harness to check the player deer end to end: how input is
 * routed, the switches between deer, human, photo and ragdoll, damage and death, attacks, the
 * stuck neck and the camera. Each test starts the scene, feeds buttons and axes through Input and
 * Press, moves time on with Engine.Frames and Engine.Seconds, then reads the live singletons and
 * private fields fetched with Build.Get. The two static shortcuts read Instance again on every
 * use, so after a restart they reach the new deer. Every test ends by asserting that
 * Engine.Exceptions is empty.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The player deer of the City: input, states, damage, attacks, neck and camera (J18–J22, J30).</summary>
public class DeerTests : GameTest
{
    /// <summary>
    /// Reads DeeeerManager.Instance on every access, so after a restart this names the new deer,
    /// while a local copy taken earlier still points at the destroyed one.
    /// </summary>
    static DeeeerManager D => DeeeerManager.Instance;
    static UIManager UI => UIManager.Instance;

    /// <summary>Starts the City, runs its first frames and then the given seconds.</summary>
    static void Play(float seconds = 0f)
    {
        StartGame(SceneName.City);
        // Three frames let the scene's objects finish starting up before any test reads state; the
        // requested seconds then run on top of them.
        Engine.Frames(3);
        Engine.Seconds(seconds);
    }

    /// <summary>
    /// Sends one enemy attack at the deer's hit box, from a point one metre ahead of the deer, and
    /// returns whether DamageManager applied it; refusals (invincibility, interval, immunity) come
    /// back as false.
    /// </summary>
    static bool Hit(float damage, float interval = 0f)
    {
        var attack = new EnemyAttack { Damage = damage, DamageInterval = interval };
        return DamageManager.DamageFromEnemy(D.DHitboxScript.GetComponent<Collider>(), attack, D.transform.position + Vector3.forward);
    }

    [Fact]
    public void J18_InputDispatch_MenuOpensAfterTwoSecondsHidesTheGuideAndIsRemembered()
    {
        Play();
        // The first press comes before two seconds have passed, so it is ignored and the menu
        // guide stays on screen.
        Press("Menu");
        Assert.False(MenuManager.IsOpen);
        Assert.True(UI.MenuGuid.IsActive);

        Engine.Seconds(2f);
        Press("Menu");
        Assert.True(MenuManager.IsOpen);
        // Half a second after the menu opens, the guide is gone and the MenuOpened save key holds
        // true.
        Engine.Seconds(0.5f);
        Assert.False(UI.MenuGuid.IsActive);
        Assert.True(SaveDataManager.Instance.Load(SaveKeyUtility.MenuOpened, false));

        Press("Menu");
        Assert.False(MenuManager.IsOpen);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DInputManager_CutsceneOverlayAndDeathShadowTheDeersControls()
    {
        Play(2f);
        var animal = D.HeadControllerScript.animal;
        // One jump sets the baseline; every blocked Jump press below must leave the count at 1.
        Press("Jump");
        Assert.Equal(1, animal.JumpCount);

        // A cut scene: only its skip.
        var timelines = CityTimelineManager.Instance;
        timelines.PlayTimeline(DisasterLevel.D);
        Engine.Seconds(0.2f);
        Assert.True(timelines.IsTimelinePlaying());
        Press("Jump");
        Assert.Equal(1, animal.JumpCount);
        Press("Menu");
        // Menu during the timeline skips it; ten frames give the skip time to finish, and no menu
        // opens.
        Engine.Frames(10);
        Assert.False(timelines.IsTimelinePlaying());
        Assert.False(MenuManager.IsOpen);

        // An open overlay: the Menu button closes it and opens nothing.
        SteamAchievements.Instance.DoAchievements(true);
        Engine.Seconds(0.2f);
        // While the achievements overlay is open, Jump is swallowed as well.
        Press("Jump");
        Assert.Equal(1, animal.JumpCount);
        Press("Menu");
        Assert.False(SteamAchievements.IsOpen);
        Assert.False(MenuManager.IsOpen);

        // Dead: only the restart.
        D.DStatusScript.KillDeer();
        Engine.Seconds(0.2f);
        var jumps = animal.JumpCount;
        Press("Jump");
        Assert.Equal(jumps, animal.JumpCount);
        // Keeps the dying deer; after the restart, Unity's overloaded == makes the destroyed
        // object compare equal to null.
        var dead = D;
        Press("Menu");
        Assert.False(MenuManager.IsOpen);
        Engine.Seconds(1f);
        Assert.True(dead == null);
        // The replacement deer starts at full HP, 100, in the Normal state.
        Assert.Equal(100f, D.DStatusScript.DeerHP);
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);

        // The game has finished (its flag set, as the finish sets it): again only the restart.
        Engine.Seconds(2f);
        // The restarted deer brings a new animal, so its jump count starts again at 0 and must
        // stay there.
        animal = D.HeadControllerScript.animal;
        DInputManager.Instance.IsGameFinished = true;
        Press("Jump");
        Assert.Equal(0, animal.JumpCount);
        var finished = D;
        Press("Menu");
        Assert.False(MenuManager.IsOpen);
        Engine.Seconds(1f);
        Assert.True(finished == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J19_DeerStates_HumanWhileHeldWithItsSetupThenBackToDeer()
    {
        Play();
        var hitbox = D.DHitboxScript.transform;
        var camTarget = Build.Get<Transform>(D.CamTargetCTRL, "camTarget");
        // Holding Human for five frames switches the form and moves the hit box and the camera
        // target under their human points.
        Input.SetButton("Human", true);
        Engine.Frames(5);
        Assert.Equal(DSTATE.Human, DeeeerManager.CurrentSTATEValue);
        Assert.Equal("HitboxPoint_Human", hitbox.parent.name);
        Assert.Equal("CamParent_Human", camTarget.parent.name);
        // In human form, the human rigidbody runs under physics while the animal controller is
        // off; the human mesh replaces the normal one.
        Assert.False(D.DHumanScript.Rigidbody.isKinematic);
        Assert.False(D.HeadControllerScript.animal.enabled);
        Assert.True(Build.Get<SkinnedMeshRenderer>(D.DMeshScript, "HumanSMR").gameObject.activeSelf);
        Assert.False(Build.Get<SkinnedMeshRenderer>(D.DMeshScript, "NormalSMR").gameObject.activeSelf);

        // Releasing the button takes a single frame to restore the deer setup, including the
        // kinematic human rigidbody.
        Input.SetButton("Human", false);
        Engine.Frame();
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        Assert.Equal("HitboxPoint_Normal", hitbox.parent.name);
        Assert.Equal("CamParent_Normal", camTarget.parent.name);
        Assert.True(D.DHumanScript.Rigidbody.isKinematic);
        Assert.True(D.HeadControllerScript.animal.enabled);

        // Respawn from the pause menu (its second choice): out of the ragdoll, at the start point.
        D.HeadControllerScript.ActivateRagDoll();
        // Moved 100 m off, so the respawn below has to reposition the deer.
        D.transform.position = new Vector3(100f, 0f, 0f);
        // Waits two seconds because, as in J18, a Menu press any earlier does not open the menu.
        Engine.Seconds(2f);
        Press("Menu");
        // Down arrow selects the second choice and Jump confirms it.
        Press(KeyCode.DownArrow);
        Press("Jump");
        Assert.False(MenuManager.IsOpen);
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        // The deer lands exactly on the spawn transform of the Other zone.
        Assert.Equal(Object.FindObjectOfType<Zones>().ZoneInfos[ZoneType.Other].SpawnTransform.position, D.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DeeeerManager_StateGuardsAndStaticFallbacks()
    {
        // No manager yet: the static answers stand in.
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        Assert.Equal(SkinType.Deer, DeeeerManager.CurrentSkin);
        Assert.Equal(Vector3.zero, DeeeerManager.DPosition);
        // With no manager present, the setter and InPauseCollider still run without raising an
        // exception.
        DeeeerManager.CurrentSkin = SkinType.Bear;
        DeeeerManager.InPauseCollider(true);

        Play();
        // Human only from Normal.
        D.HeadControllerScript.ActivateRagDoll();
        // BecomeHuman is refused while the deer is in ragdoll, so the state stays Ragdoll.
        D.BecomeHuman();
        Assert.Equal(DSTATE.Ragdoll, DeeeerManager.CurrentSTATEValue);
        D.HeadControllerScript.DisactivateRagDoll();
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);

        // A gesture turns human; back to deer waits for its animation, though Human is not held.
        D.DHumanScript.Greet();
        Engine.Frames(3);
        Assert.Equal(DSTATE.Human, DeeeerManager.CurrentSTATEValue);

        // Photo toggles, also blocked while the animation plays; a return names its state.
        D.BecomePhoto();
        Assert.Equal(DSTATE.Photo, DeeeerManager.CurrentSTATEValue);
        // The second BecomePhoto would toggle back, but the gesture's animation is still flagged,
        // so Photo stays.
        D.BecomePhoto();
        Assert.Equal(DSTATE.Photo, DeeeerManager.CurrentSTATEValue);
        // The gesture's animation ends: the next state's behaviour clears the flag.
        ScriptableObject.CreateInstance<DHumanBehaviour>().OnStateEnter(D.Animator_Human, default, 0);
        // BecomeDeerFrom does nothing here: it returns only from the state it names, and the
        // current state is Photo, not Human.
        D.BecomeDeerFrom(DSTATE.Human);
        Assert.Equal(DSTATE.Photo, DeeeerManager.CurrentSTATEValue);
        // With the flag cleared and Photo current, the toggle now goes back to Normal.
        D.BecomePhoto();
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J20_Damage_EnemyHitsTakeHPUntilDeathShowsTheDiedPanel()
    {
        Play();
        Assert.Equal(100, UI.HPBar.valueCurrent);
        // One 30-point hit takes HP from 100 to 70, and both the HP bar and the animator's Damaged
        // flag follow.
        Assert.True(Hit(30f));
        Assert.Equal(70f, D.DStatusScript.DeerHP);
        Assert.Equal(70, UI.HPBar.valueCurrent);
        Assert.True(D.Animator_Normal.GetBool("Damaged"));

        // Hits spaced 0.6 s apart clear the 0.5 s invincibility; 70 drops to 40, then 10, then
        // stops at 0 instead of -20.
        for (int i = 0; i < 3; i++)
        {
            Engine.Seconds(0.6f);
            Assert.True(Hit(30f));
        }
        Assert.Equal(0f, D.DStatusScript.DeerHP);
        Assert.Equal(DSTATE.Dead, DeeeerManager.CurrentSTATEValue);
        Assert.True(UI.DiedPanel.gameObject.activeSelf);
        Assert.True(D.PostProcessVolume_Dead.enabled);
        // The body is blown off upwards.
        Engine.Frame();
        // One frame after death, the puppet pelvis carries upward velocity.
        Assert.True(D.DeeeerPuppetPelvisRigidbody.velocity.y > 0);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DHitbox_DurabilityIntervalInvincibilityAndSkinRules()
    {
        Play();
        var status = D.DStatusScript;
        // Durability 2 halves damage: 30 / 2 = 15, so HP drops from 100 to 85.
        status.Durability = 2f;
        Assert.True(Hit(30f));
        Assert.Equal(85f, status.DeerHP);
        // Invincible for 0.5 s of real time.
        Assert.False(Hit(30f));
        Engine.Seconds(0.55f);
        // Past the invincibility window, a second hit takes another 15, leaving 70.
        Assert.True(Hit(30f));
        Assert.Equal(70f, status.DeerHP);

        // A damage interval of 1 s.
        status.Durability = 1f;
        Engine.Seconds(0.6f);
        // With durability 1, this 10-point hit drops HP to 60 and starts the 1 s interval for this
        // attack.
        Assert.True(Hit(10f, 1f));
        Engine.Seconds(0.6f);
        // 0.6 s later the invincibility has ended but the 1 s interval has not, so the hit is
        // refused.
        Assert.False(Hit(10f, 1f));
        Engine.Seconds(0.5f);
        // 1.1 s after the first hit the interval has run out: 60 - 10 = 50.
        Assert.True(Hit(10f, 1f));
        Assert.Equal(50f, status.DeerHP);

        // The roll animation makes it invincible for 0.5 s too.
        Engine.Seconds(0.55f);
        // Entering the roll state directly starts its invincibility; the wait afterwards lets it
        // run out before the next check.
        ScriptableObject.CreateInstance<DRollingStateBehavior>().OnStateEnter(D.Animator_Human, default, 0);
        Assert.False(Hit(10f));
        Engine.Seconds(0.55f);

        // The Bear is immune in human form.
        DeeeerManager.CurrentSkin = SkinType.Bear;
        // Holds Human for 0.6 s so the Bear is in human form before it is hit.
        Input.SetButton("Human", true);
        Engine.Seconds(0.6f);
        Assert.Equal(DSTATE.Human, DeeeerManager.CurrentSTATEValue);
        Assert.False(Hit(30f));
        Assert.Equal(50f, status.DeerHP);
        Input.SetButton("Human", false);
        Engine.Frame();

        // The You skin dies of one hit, even with Space's 25 hearts.
        status.ChangeHeartSize(25);
        DeeeerManager.CurrentSkin = SkinType.You;
        Assert.True(Hit(1f));
        Assert.Equal(0f, status.DeerHP);
        Assert.Equal(DSTATE.Dead, DeeeerManager.CurrentSTATEValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J21_Attack_PressSwingsAndTheAntlersHitOnceASwing()
    {
        Play();
        var target = GameObject.Find("Vending Machine");
        var bar = target.GetComponent<ObjectHasHealthBar>();
        var hp = bar.HP;
        // InAttackCollider is private, so it is read with Build.Get.
        var inAttack = Build.Get<Collider>(D.DAttackScript, "InAttackCollider");

        // One frame with Attack held sets IsAttacking and enables the in-attack collider.
        Input.SetButton("Attack", true);
        Engine.Frame();
        Assert.True(D.Animator_Normal.GetBool("IsAttacking"));
        Assert.True(inAttack.enabled);

        // The animator enters the attack state, whose behaviour switches the antlers on; they touch
        // the target twice in this swing.
        ScriptableObject.CreateInstance<FootAttackState>().OnStateEnter(D.Animator_Normal, default, 0);
        var antlers = D.GetComponentsInChildren<DHitCollider>().First(h => h.name == "Attack_Antlers");
        Assert.True(antlers.GetComponent<Collider>().enabled);
        // Two contacts in one swing count only once: HP falls by 10 divided by the target's
        // Durability.
        antlers.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        antlers.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        Assert.Equal(hp - 10f / bar.Durability, bar.HP);

        // Releasing Attack clears IsAttacking and disables the collider in the next frame.
        Input.SetButton("Attack", false);
        Engine.Frame();
        Assert.False(D.Animator_Normal.GetBool("IsAttacking"));
        Assert.False(inAttack.enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DAttack_MaxPowerAndTheSpaceChargeShot()
    {
        Play();
        // As the max power gear sets it when worn.
        D.IsMaxPower = true;
        var target = GameObject.Find("Vending Machine").GetComponent<ObjectHasHealthBar>();
        // With IsMaxPower set, one PunchRuch hit from the deer empties the target's HP.
        Assert.True(DamageManager.DamageFromDeer(target.GetComponent<Collider>(), DAttackType.PunchRuch));
        Assert.True(target.HP <= 0f);

        // Space: holding charges (shot 1 on its interval), past 1 s the charged shot 2 is ready and
        // fires on release; an early release fires none.
        EraManager.CurrentEra = EraType.Space;
        var beams = Build.Get<System.Collections.Generic.List<DAttack.Beam>>(D.DAttackScript, "BeamList");
        var antler = Build.Get<System.Collections.Generic.List<MeshRenderer>>(D.DMeshScript, "Antlers")[1];
        int shots = ProjectileManager.projectileCounter;
        // After 0.5 s of holding in the Space era, beam 0 is lit, the antlers use their flash
        // material, and interval shots have been fired.
        Input.SetButton("Attack", true);
        Engine.Seconds(0.5f);
        Assert.True(beams[0].lightning.activeSelf);
        Assert.False(beams[1].lightning.activeSelf);
        Assert.Equal("Antlers_Flash", antler.material.name);
        Assert.True(ProjectileManager.projectileCounter > shots);
        // Released before one second: beam 0 goes out and the charged shot is not fired.
        Input.SetButton("Attack", false);
        Engine.Frame();
        shots = ProjectileManager.projectileCounter;
        Assert.False(beams[0].lightning.activeSelf);

        Input.SetButton("Attack", true);
        // After 1.2 s of holding, beam 1 is lit; the counter is captured to count only what the
        // release fires.
        Engine.Seconds(1.2f);
        Assert.True(beams[1].lightning.activeSelf);
        int held = ProjectileManager.projectileCounter;
        Input.SetButton("Attack", false);
        Engine.Frame();
        // Release fires exactly one projectile, puts beam 1 out and restores the plain antler
        // material.
        Assert.Equal(held + 1, ProjectileManager.projectileCounter);
        Assert.False(beams[1].lightning.activeSelf);
        Assert.Equal("Antlers", antler.material.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J22_Neck_StuckAntlersPullHarderWithTimeUntilReleased()
    {
        Play();
        var head = D.HeadControllerScript;
        var gravity = head.GetComponent<GravityController>();
        // The head set the puppet kinematic at the start.
        Assert.Equal(RootMotion.Dynamics.PuppetMaster.Mode.Kinematic, D.DeeeerPuppet.mode);
        var spring = Build.Get<SpringJoint>(head, "spring");
        // Neck held with a branch 6 m ahead, where the neck's ray meets it.
        var branch = new GameObject("Branch", typeof(BoxCollider));
        branch.transform.position = head.RayCTRL.transform.position + head.RayCTRL.transform.forward * 6f;
        // The stub answers every ray with the branch's collider, so the neck's ray always meets
        // it.
        Physics.RayHit = ray => branch.GetComponent<BoxCollider>();
        Input.SetButton("Neck", true);
        // Allows up to 50 frames for the neck to reach the branch; stuckAt marks when the pull
        // begins.
        for (int i = 0; i < 50 && !head.IsStuck; i++) Engine.Frame();
        var stuckAt = Time.time;
        Assert.True(head.IsStuck);
        // Getting stuck throws the deer into ragdoll, kills the puppet, shows the get-up button
        // and disables the custom gravity.
        Assert.Equal(DSTATE.Ragdoll, DeeeerManager.CurrentSTATEValue);
        Assert.Equal(RootMotion.Dynamics.PuppetMaster.State.Dead, D.DeeeerPuppet.state);
        Assert.True(UI.GetUpButton.IsActive);
        Assert.False(gravity.enabled);

        Engine.Seconds(2f);
        // The spring strengthens linearly at 600 plus 800 per second stuck; after 2 s that is 600
        // + 1600 = 2200, compared to zero decimals.
        Assert.Equal(600f + 800f * (Time.time - stuckAt), spring.spring, 0);
        Engine.Seconds(18f);
        // 600 + 800 t reaches 15000 at t = 18 s; after 20 s the uncapped value would be 16600, so
        // the spring is capped at 15000.
        Assert.Equal(15000f, spring.spring);

        // Two frames after the neck is released, the deer is no longer stuck and the spring is at
        // 0.
        Input.SetButton("Neck", false);
        Engine.Frames(2);
        Assert.False(head.IsStuck);
        Assert.Equal(0f, spring.spring);
        // Jump gets the deer up: Normal state again, with the puppet alive.
        Press("Jump");
        Assert.Equal(DSTATE.Normal, DeeeerManager.CurrentSTATEValue);
        Assert.Equal(RootMotion.Dynamics.PuppetMaster.State.Alive, D.DeeeerPuppet.state);
        // The get-up animation's state runs its events; leaving it hands the body back.
        var getUp = ScriptableObject.CreateInstance<AnimStateBehavior>();
        var calls = "";
        getUp.EnterEvents.AddListener(() => calls += "E");
        getUp.UpdateEvents.AddListener(() => calls += "U");
        getUp.ExitEvents.AddListener(() => calls += "X");
        // Enter, update and exit called in that order must fire their events in that order, giving
        // "EUX".
        getUp.OnStateEnter(D.Animator_Normal, default, 0);
        getUp.OnStateUpdate(D.Animator_Normal, default, 0);
        getUp.OnStateExit(D.Animator_Normal, default, 0);
        Assert.Equal("EUX", calls);
        Assert.True(gravity.enabled);
        Assert.True(head.GetComponent<MalbersAnimations.Utilities.LookAt>().Active);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SpeedEffect_ASteadyWalkIsNoDash()
    {
        Play(1f);
        var speed = D.SpeedEffectScript;
        var camEffect = Build.Get<GameObject>(speed, "camEffect");
        // The hit box moves on at a steady 1 m/s, below the dash speed of 1.5 m/s.
        for (int i = 0; i < 30; i++)
        {
            // Moving by unscaledDeltaTime every frame gives exactly 1 m/s, below the 1.5 m/s at
            // which the dash effect starts.
            D.transform.position += Vector3.forward * Time.unscaledDeltaTime;
            Engine.Frame();
            Assert.False(camEffect.activeSelf);
        }
        // The measured speed must equal 1 to two decimals, so the steady walk is read correctly as
        // well as staying below the dash.
        Assert.Equal(1f, speed.DeerSpeed().magnitude, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MoveenWarp_ADriftingWalkerGoesBackBesideItsBody()
    {
        Play();
        var walker = GameObject.Find("Moveen").transform;
        var body = walker.parent;
        // The walker starts one metre along x from its parent body.
        Assert.Equal(body.position + new Vector3(1, 0, 0), walker.position);
        // Its legs carry it 5 m off: it is put back at its place beside the body, and stays there.
        walker.position += new Vector3(0, 0, 5);
        // After 1.5 s, the walker is back at the (1, 0, 0) offset despite the 5 m drift.
        Engine.Seconds(1.5f);
        Assert.Equal(body.position + new Vector3(1, 0, 0), walker.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LaserSight_ARabbitStopsShootingWhenItsLaserLeavesTheDeer()
    {
        // Starts with StartCity rather than Play; the rabbit spawns 10 m along z from the deer's
        // hit box.
        StartCity();
        var spot = new GameObject("Spot").transform;
        spot.position = D.DHitboxScript.transform.position + new Vector3(0, 0, 10);
        EnemyManager.Instance.EnemySpawn(spot, EnemyType.Rabbit, 1);
        Engine.Frame();
        var sight = Object.FindObjectsOfType<LaserSight>().Last();
        // The laser meets the deer's hit box: the rabbit fires.
        int shots = ProjectileManager.projectileCounter;
        // Every ray now reports the deer's hit box, so the laser counts as on the deer.
        Physics.RayHit = ray => DeerHitbox;
        Engine.Seconds(1f);
        Assert.True(sight.IsHit);
        Assert.True(ProjectileManager.projectileCounter > shots);
        // The deer steps behind a wall: the laser meets the wall, and no more shots come.
        var wall = new GameObject("Wall", typeof(BoxCollider));
        wall.transform.position = spot.position + new Vector3(0, 0, -2);
        // Every ray now meets the wall, so after one frame the sight reports no hit.
        Physics.RayHit = ray => wall.GetComponent<BoxCollider>();
        Engine.Frame();
        Assert.False(sight.IsHit);
        // Counts again after that frame; two more seconds must add no shots.
        shots = ProjectileManager.projectileCounter;
        Engine.Seconds(2f);
        Assert.Equal(shots, ProjectileManager.projectileCounter);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J30_Camera_ScrollSetsTheDistanceWithAHintAndStatesMoveTheTarget()
    {
        Play();
        var shake = D.CameraShakeScript;
        // Scroll input is applied for one frame and then zeroed, so only that frame's input sets
        // the distance, here to 5.
        Input.SetAxis("Mouse ScrollWheel", 10f);
        Engine.Frame();
        Input.SetAxis("Mouse ScrollWheel", 0f);
        Assert.Equal(5f, shake.cameraDistance);
        // The distance hint appears and hides again within two seconds; by then the camera sits
        // about 5 m back along local z.
        Assert.True(UI.CamDistanceButton.IsActive);
        Engine.Seconds(2f);
        Assert.False(UI.CamDistanceButton.IsActive);
        Assert.InRange(shake.transform.localPosition.z, -5.1f, -4.9f);

        Input.SetAxis("Mouse ScrollWheel", -20f);
        Engine.Frame();
        Input.SetAxis("Mouse ScrollWheel", 0f);
        // A single frame of -20 scroll leaves the distance at -2.5.
        Assert.Equal(-2.5f, shake.cameraDistance);

        // The ragdoll's preset: the target goes to the puppet and the lens widens.
        D.HeadControllerScript.ActivateRagDoll();
        Engine.Seconds(1f);
        Assert.Equal("CamParent_Puppet", Build.Get<Transform>(D.CamTargetCTRL, "camTarget").parent.name);
        Assert.Equal(70f, D.CamTargetCTRL.VCam.m_Lens.FieldOfView, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CameraSwitch_CyclesTheCamerasWithTheirName()
    {
        Play();
        var label = GameObject.Find("Camera Name").GetComponent<Text>();
        var button = GameObject.Find("Camera Button").GetComponent<Button>();
        var views = GameObject.Find("CameraSwitch").GetComponent<CameraSwitch>().objects;
        // Starts on Camera Back; each click moves on through Side and Top, then wraps back to
        // Back.
        Assert.Equal("Camera Back", label.text);
        foreach (var name in new[] { "Camera Side", "Camera Top", "Camera Back" })
        {
            button.OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.Equal(name, label.text);
            // Exactly one view is active after each click, and it is the one the label names.
            Assert.Equal(new[] { name }, views.Where(v => v.activeSelf).Select(v => v.name));
        }
        Assert.Empty(Engine.Exceptions);
    }
}
