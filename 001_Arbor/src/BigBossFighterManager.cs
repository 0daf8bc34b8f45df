/*
 * Runs a two-fighter duel scene, with Bosses[0] as the player and Bosses[1] as the enemy, and
 * plays the timelines around it. Update passes each frame through a chain of checks (a finished
 * timeline, the choice panel, a loss, a playing timeline, achievements, settings, menu), and any
 * check that claims the frame stops fight input. An accepted player command makes the enemy reply
 * after a delay, with the matching counter at a chance that grows as its HP falls. Once the player
 * has attacked, and that fact is saved, the enemy also acts on its own timer. PlayTimeline freezes
 * time, and the stopped callback hands the director to the next Update, which chains intro1,
 * intro2, gameplay, or a scene load.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.Playables;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Duel commands. The values are the command button indices and the random picks: the boss
/// picks from 0..2, or 0..1 (no Defend) once its HP is 50 or less.
/// </summary>
public enum BossCommandType
{
    AttackWeek = 0,
    AttackStrong = 1,
    Defend = 2,
}

public class BigBossFighterManager : SingletonMonoBehaviour<BigBossFighterManager>
{


    /// <summary>
    /// Order matters: index 0 is the player's fighter and index 1 the enemy, as CommandInput,
    /// EnemyPower and AttackCheck index them.
    /// </summary>
    [SerializeField] BigBossFighter[] Bosses;
    /// <summary>
    /// Seconds of scaled time between the enemy's own attacks; remainTime counts down from it.
    /// </summary>
    [SerializeField] float AttackInterval;
    public float remainTime;
    /// <summary>
    /// Stays false until the player's first accepted command, and only then do timed enemy attacks
    /// run; Start loads it from save data, so a reload keeps the fight going.
    /// </summary>
    bool isPlayerAttacked = false;

    [SerializeField] CinemachineImpulseSource impulseSource_Big;
    [SerializeField] CinemachineImpulseSource impulseSource_Small;
    [SerializeField] UIAnimation buttonsDescription;
    [SerializeField] UIAnimation buttonsDescriptionOpener;
    [SerializeField] UIAnimation HowToPlay;


    [SerializeField] PlayableDirector intro1;
    [SerializeField] PlayableDirector intro2;
    [SerializeField] PlayableDirector end;
    [SerializeField] PlayableDirector shot;
    [SerializeField] PlayableDirector dontShot;
    /// <summary>
    /// Set while a director plays and cleared only after intro2; IsTimelinePlaying and
    /// Check_Timeline block fight input while it is set.
    /// </summary>
    PlayableDirector currentTimeline;
    /// <summary>
    /// Written by the stopped callback and consumed by the next Update, so the follow-up work runs
    /// in the normal frame loop.
    /// </summary>
    PlayableDirector playedTimeline;
    [SerializeField] GameObject UI;
    [SerializeField] GameObject LoadBlack;
    [SerializeField] GameObject DiedPanel;
    [SerializeField] GameObject toTitleText;
    bool isPlayerLost = false;
    [SerializeField] public PostProcessVolume PostProcessVolume_Dead;
    [SerializeField] ETFXPitchRandomizer dogVoice;
    [SerializeField] SelectableButtonParent choiceButton;
    [SerializeField] private float reactionSpeed = 0.5f;

    /// <summary>
    /// Percent chance that the enemy's reply is the counter, rising as the enemy's HP drops. HP 100
    /// gives 20, HP 40 gives 80, and at HP 20 or less it reaches 100 or more, so the 0..99 roll in
    /// _EnemyReaction always passes.
    /// </summary>
    private int EnemyPower { get { return 120 - Bosses[1].HP; } }

    /// <summary>
    /// The enemy's last two timed commands, newest first. They start at 0 and 1, so the first pick
    /// is unrestricted.
    /// </summary>
    int lastEnemyCommand1;
    int lastEnemyCommand2=1;
    [SerializeField] AudioClip[] DogVoices;




    /// <summary>
    /// Unhooks the stopped handler so a director that stops later does not call into this disabled
    /// manager.
    /// </summary>
    private void OnDisable()
    {
        print("BigBossFighterManager OnDisable");
        if (currentTimeline)
        {
            currentTimeline.stopped -= TimelinePlayed;
        }
    }

    public void Choice_Open()
    {
        choiceButton.SetActive(true);
    }
    /// <summary>
    /// Relocks and hides the cursor that Check_Choice freed while the panel was open.
    /// </summary>
    void Choice_Close()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        choiceButton.SetActive(false);
    }

    public void Choice_Shot()
    {
        Choice_Close();
        PlayTimeline(shot);
    }
    public void Choice_DontShot()
    {
        Choice_Close();
        PlayTimeline(dontShot);
    }
    private void Start()
    {
        // Impulses run on unscaled time, so shakes still play while TimeScaleManager has time at
        // zero during timelines.
        CinemachineImpulseManager.Instance.IgnoreTimeScale = true;
        remainTime = AttackInterval;
        buttonsDescriptionOpener.SetActive(false);
        PlayTimeline(intro1);
        choiceButton.SetActive(false);
        isPlayerAttacked = SaveDataManager.Instance.Load<bool>(SaveKeyUtility.BigBoss_IsPlayerAttacked, false); ;
    }



    /// <summary>
    /// Order matters. A finished timeline is handled first. Each Check_ that returns true ends the
    /// frame, so no command keys or enemy timer run while the choice panel, the loss screen, a
    /// timeline, achievements, settings or the menu hold the frame. Check_Cursor runs on every
    /// frame that gets past the timeline check.
    /// </summary>
    private void Update()
    {
        if (playedTimeline)
        {
            TimelinePlayed_2(playedTimeline);
        }

        if (Check_Choice()) return;
        if (Check_Lost()) return;
        if (Check_Timeline()) return;

        Check_Cursor();
        if (Check_Achievements()) return;
        if (Check_Settings()) return;
        if (Check_Menu()) return;

        EnemyAttackCheck();

        if (InputUtility.GetButtonDown("Mount"))
        {
            ButtonDiscriptionChange();
        }

        // Left/A sends 0 (weak attack), Right/D sends 1 (strong) and Up/W sends 2 (defend). The
        // else-if chain takes at most one command per frame.
        if (InputUtility.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
        {
            CommandInput(0);
        }
        else if (InputUtility.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
        {
            CommandInput(1);
        }
        else if (InputUtility.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
            CommandInput(2);
        }
    }




    public void ButtonDiscriptionChange()
    {
        buttonsDescriptionOpener.Change(); buttonsDescription.Change();
    }

    /// <summary>
    /// Hands the player's command to Bosses[0]. Only when that returns true does the enemy react,
    /// and the value passed is its correct reply: weak is answered by Defend, strong by AttackWeek,
    /// and defend by AttackStrong.
    /// </summary>
    public void CommandInput(int index)
    {
        if ((index == 0) && (Bosses[0].CommandInput(BossCommandType.AttackWeek)))
        {
            EnemyReaction(BossCommandType.Defend);
        }
        if ((index == 1) && (Bosses[0].CommandInput(BossCommandType.AttackStrong)))
        {
            EnemyReaction(BossCommandType.AttackWeek);
        }
        if ((index == 2) && (Bosses[0].CommandInput(BossCommandType.Defend)))
        {
            EnemyReaction(BossCommandType.AttackStrong);
        }
    }


    /// <summary>
    /// While the choice panel is open, the cursor is freed for clicking and the rest of Update is
    /// skipped.
    /// </summary>
    bool Check_Choice()
    {
        if (choiceButton.IsOpen)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            return true;
        }
        return false;
    }




    /// <summary>
    /// After the player loses, only Menu still works, and it reloads the scene.
    /// </summary>
    bool Check_Lost()
    {
        if (isPlayerLost)
        {
            if (InputUtility.GetButtonDown("Menu"))
            {
                SceneChanger.Reload();
            }
            return true;
        }
        return false;

    }

    /// <summary>
    /// Menu toggles the menu; opening it also hides the HowToPlay panel.
    /// </summary>
    bool Check_Menu()
    {
        if (InputUtility.GetButtonDown("Menu"))
        {
            if (MenuManagerWithoutUIManager.IsOpen)
            {
                MenuManagerWithoutUIManager.Instance.DoMenu(false);
            }
            else
            {
                HowToPlay.SetActive(false);
                MenuManagerWithoutUIManager.Instance.DoMenu(true);
            }
            return true;
        }
        return false;
    }


    /// <summary>
    /// Menu closes the achievements panel. The return value is IsOpen, so the frame stays claimed
    /// for as long as the panel is open.
    /// </summary>
    bool Check_Achievements()
    {
        if (SteamAchievements.Instance && SteamAchievements.IsOpen)
        {
            if (InputUtility.GetButtonDown("Menu"))
            {
                SteamAchievements.Instance.DoAchievements(false);
                return true;
            }
        }

        return SteamAchievements.IsOpen;
    }
    /// <summary>
    /// Menu closes settings and Cancel calls ChangeSettings(false). Like Check_Achievements, it
    /// claims the frame while settings are open.
    /// </summary>
    bool Check_Settings()
    {
        if (SettingsGUIManager.Instance && SettingsGUIManager.IsOpen)
        {
            if (InputUtility.GetButtonDown("Menu"))
            {
                SettingsGUIManager.Instance.DoSettings(false);
                return true;
            }
            if (InputUtility.GetButtonDown_Cancel())
            {
                SettingsGUIManager.Instance.ChangeSettings(false);
                return true;
            }
        }

        return SettingsGUIManager.IsOpen;
    }

    /// <summary>
    /// When time scale is 0 the cursor is shown and unlocked and master volume is halved; otherwise
    /// the cursor is locked and volume is restored to 1.
    /// </summary>
    void Check_Cursor()
    {
        Cursor.visible = TimeScaleManager.TimeScale == 0;
        if (Cursor.visible)
        {
            SoundManager.VolumeChange(ConstantScriptable.Sound_Master, 0.5f);
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            SoundManager.VolumeChange(ConstantScriptable.Sound_Master, 1f);
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    /// <summary>
    /// Counts down in scaled time, so pausing stops it. The timer is reset to the full interval
    /// before acting, and any overshoot from the frame is dropped; with an interval of 3, the enemy
    /// acts after about 3 s of play.
    /// </summary>
    void EnemyAttackCheck()
    {
        if (!isPlayerAttacked) return;
        remainTime -= Time.deltaTime;
        if (remainTime <= 0)
        {
            remainTime = AttackInterval;
            EnemyActionRandom();
        }
    }


    void EnemyActionRandom()
    {
        Bosses[1].CommandInput(EnemyActionRandomCommand());
    }

    /// <summary>
    /// Draws from 0..2 while the enemy's HP is above 50, otherwise from 0..1. It redraws only when
    /// the draw equals both previous commands, so no command comes three times in a row. Example:
    /// history 1,1 and a draw of 1 means a redraw; a draw of 0 is accepted, and the history becomes
    /// 0 then 1.
    /// </summary>
    BossCommandType EnemyActionRandomCommand()
    {
        int random;


        while(true)
        {

            if (Bosses[1].HP > 50)
            {
                random = Random.Range(0, 3);
            }
            else
            {
                random = Random.Range(0, 2);
            }

            if (lastEnemyCommand1 == lastEnemyCommand2 && lastEnemyCommand1 == random)
            {
                print("もう１ッ回");
            }
            else
            {
                print("3つ同じじゃない");
                break; ;
            }
        }
        lastEnemyCommand2 = lastEnemyCommand1;
        lastEnemyCommand1 = random;

        return (BossCommandType)random;
    }

    /// <summary>
    /// Waits reactionSpeed in scaled time, then rolls 0..99 against EnemyPower to choose the
    /// counter or a wrong reply.
    /// </summary>
    System.Collections.IEnumerator _EnemyReaction(BossCommandType correct)
    {
        yield return new WaitForSeconds(reactionSpeed);
        if (Random.Range(0, 100) < EnemyPower)
        {
            Bosses[1].CommandInput(correct);
        }
        else
        {
            Bosses[1].CommandInput(WrongReaction(correct));
        }
    }
    /// <summary>
    /// The first accepted command sets and saves isPlayerAttacked, which starts the enemy timer.
    /// Every call starts its own coroutine, so quick inputs can leave several replies pending at
    /// once.
    /// </summary>
    void EnemyReaction(BossCommandType correct)
    {
        if (!isPlayerAttacked)
        {
            isPlayerAttacked = true;
            SaveDataManager.Instance.Save<bool>(SaveKeyUtility.BigBoss_IsPlayerAttacked, true);
        }
        StartCoroutine(_EnemyReaction(correct));
    }

    /// <summary>
    /// Redraws 0..2 until the pick differs from correct, so each of the other two commands is
    /// equally likely. Unlike the timed picks, it ignores HP, so Defend can still come up.
    /// </summary>
    BossCommandType WrongReaction(BossCommandType correct)
    {
        int random;
        do
        {
            random = Random.Range(0, 3);
        } while (correct == (BossCommandType)random);
        return (BossCommandType)random;
    }



    /// <summary>
    /// s is the attacker's index and t the target's (Convert gives 1 for true), so a player attack
    /// has s=0 and t=1. A strong attack always hits the target. A weak attack on a defending target
    /// rebounds: the attacker takes Hit(true), the target's shield is hit, and the small impulse
    /// plays.
    /// </summary>
    public void AttackCheck(bool isPlayer, bool isStrong)
    {
        int s = System.Convert.ToInt16(!isPlayer);
        int t = System.Convert.ToInt16(isPlayer);
        print("s : " + s + "  t : " + t);
        if (isStrong)
        {
            Bosses[t].Hit(false);
            impulseSource_Big.GenerateImpulse();
        }
        else
        {
            if (Bosses[t].IsDefending)
            {
                Bosses[s].Hit(true);
                Bosses[t].ShieldHit();
                impulseSource_Small.GenerateImpulse();
            }
            else
            {
                Bosses[t].Hit(false);
                impulseSource_Big.GenerateImpulse();
            }
        }
    }

    /// <summary>
    /// Applies the same HP to both fighters.
    /// </summary>
    public void SetHP(int hp)
    {
        Bosses[0].SetHP(hp);
        Bosses[1].SetHP(hp);
    }



    public void PlayTimeline(PlayableDirector playableDirector)
    {
        StartCoroutine(playTimeline(playableDirector));
    }
    /// <summary>
    /// Hides the fight UI. For intro1 it shows the black cover until the end of one frame, then
    /// starts the boss BGM. Time scale goes to 0 so the fight freezes, and for end both fighters
    /// are hidden. The director restarts from 0 before the stopped handler is added.
    /// </summary>
    System.Collections.IEnumerator playTimeline(PlayableDirector playableDirector)
    {
        UI.SetActive(false);
        if (playableDirector == intro1)
        {
            LoadBlack.SetActive(true);
            yield return new WaitForEndOfFrame();
            LoadBlack.SetActive(false);
            BGMManager.PlayBGM_BossDog();
        }
        TimeScaleManager.ToZero();
        if (playableDirector == end)
        {
            Bosses[0].transform.gameObject.SetActive(false);
            Bosses[1].transform.gameObject.SetActive(false);
        }
        CinemachineBrainChanger.EnableCinemachineBrainOnTimeline();
        currentTimeline = playableDirector;
        currentTimeline.time = 0;
        currentTimeline.Play();
        currentTimeline.stopped += TimelinePlayed;
    }
    /// <summary>
    /// Unsubscribes itself so a director that plays again does not gather duplicate handlers, and
    /// leaves the follow-up to Update through playedTimeline.
    /// </summary>
    void TimelinePlayed(PlayableDirector playableDirector)
    {
        playableDirector.stopped -= TimelinePlayed;
        playedTimeline = playableDirector;
        CinemachineBrainChanger.DisableCinemachineBrainOnTimeline();
    }
    /// <summary>
    /// Clears playedTimeline first so each stop is handled once, and does nothing more while a
    /// scene load is running. Intro1 leads into intro2; intro2 restores the UI, time and fighters
    /// and clears currentTimeline. DontShot loads the Space scene. After shot or end,
    /// currentTimeline stays set, so Check_Timeline keeps blocking fight input.
    /// </summary>
    void TimelinePlayed_2(PlayableDirector playableDirector)
    {
        print("TimelinePlayed_2");
        playedTimeline = null;

        if (LoadSceneAcync.IsLoading()) return;
        if (playableDirector == intro1)
        {
            PlayTimeline(intro2);
        }
        else if (playableDirector == intro2)
        {
            UI.SetActive(true);
            currentTimeline = null;
            TimeScaleManager.ToOne();
            Bosses[0].transform.gameObject.SetActive(true);
            Bosses[1].transform.gameObject.SetActive(true);
        }
        else if (playableDirector == dontShot)
        {
            SceneChanger.Load(SceneName.Space);
        }

    }

    /// <summary>
    /// For shot, it jumps forward to the fixed _time only if playback is still before it and
    /// achievement flag 3 is set. Otherwise, skipping end also opens the choice panel, and the
    /// current director is moved to 0.1 s before its duration so it reaches its end almost at once.
    /// </summary>
    public void SkipTimeline()
    {
        print("スキップする");
        if (currentTimeline == shot)
        {
            float _time = 65;//無理やりにかえる
            if (currentTimeline.time - _time >= 0) return;
            if (!SteamAchievements.Instance.AchievementFlag[3])
            {
                return;
            }
            currentTimeline.time = _time;
        }
        else
        {
            if (currentTimeline == end)
            {
                choiceButton.SetActive(true);
            }

            if (!IsTimelinePlaying()) return;
            currentTimeline.time = currentTimeline.duration - 0.1f;
        }
    }

    /// <summary>
    /// While a timeline is current, Menu skips it and the frame stops here.
    /// </summary>
    bool Check_Timeline()
    {
        if (IsTimelinePlaying())
        {
            if (InputUtility.GetButtonDown("Menu"))
            {
                SkipTimeline();
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses Unity's object-to-bool conversion, which is false for null or destroyed directors.
    /// </summary>
    public bool IsTimelinePlaying()
    {
        return currentTimeline;
    }


    /// <summary>
    /// Both fighters are stopped first. isPlayer true means the player lost: death panel, death
    /// post-processing and death music, and isPlayerLost leaves only Check_Lost active. Otherwise
    /// the enemy lost, so the end timeline plays and BGM stops.
    /// </summary>
    public void Lose(bool isPlayer)
    {
        Bosses[0].GameSet();
        Bosses[1].GameSet();

        if (isPlayer)
        {
            DiedPanel.SetActive(true);
            PostProcessVolume_Dead.enabled = true;
            BGMManager.PlayInDead();
            isPlayerLost = true;
        }
        else
        {
            PlayTimeline(end);
            BGMManager.StopBGM();
        }
    }

    /// <summary>
    /// Forces an enemy loss, but only while time runs at normal speed.
    /// </summary>
    public void DebugCommandSucceed()
    {
        if (TimeScaleManager.TimeScale == 1)
            Lose(false);
    }

    /// <summary>
    /// index selects from DogVoices, and the clip is assigned to the randomizer's source before
    /// playing.
    /// </summary>
    public void PlaySoundDog(int index)
    {
        dogVoice.audioSource.clip = DogVoices[index];
        dogVoice.Play();
    }

}
