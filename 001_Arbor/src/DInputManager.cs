/*
 * Reads the player's input once per frame and sends it to the deer's components, the menus and the
 * overlays. UpdateInput runs a fixed chain of checks. Disabled input or era travel stops
 * everything. The cursor and volume follow the open overlays. Death, game end and cutscenes
 * swallow every press except restart or skip. Achievements, settings, menu and enemy editor each
 * take their press and end the frame. A zero time scale blocks gameplay, and then come skin reset,
 * deer controls and zone loading. The static Vibrate and InputStopMoment reach the singleton from
 * other scripts.
 */
using DG.Tweening;
using InControl;
using MalbersAnimations.HAP;
using System.Collections;
using UnityEngine;

//jStateが0~2までの時、入力担当
public class DInputManager : SingletonMonoBehaviour<DInputManager>
{
    /// <summary>
    /// Also cleared for 0.1 s by _InputStopBriefly; while false, even the menu and restart presses
    /// are ignored.
    /// </summary>
    public bool IsEnableInput = true;   //押せるかどうか

    /// <summary>
    /// Once true, Check_GameFinished returns true every frame, so every check after it stops
    /// running.
    /// </summary>
    public bool IsGameFinished;         //ゲームが終わったかどうか

    /// <summary>
    /// Stays false until the delayed call set up in Start fires; before that Check_Menu returns
    /// false and a Menu press falls through to the later checks.
    /// </summary>
    private bool isEnableMenu;          //メニュー画面が開いていいかどうか

    private DeeeerManager d;            //DEEEERManagerスクリプト
    /// <summary>
    /// Keeps the held state of Attack between frames so that AttackFinish fires once per release,
    /// not every frame the button is up.
    /// </summary>
    private bool isAttacking;           //攻撃中かどうか, Update内でのキーの長押し検知判定に使っている

    /// <summary>
    /// The pending delayed call that stops the vibration; it is killed and replaced on each timed
    /// Vibrate, so an older timer can't cut a newer shake short.
    /// </summary>
    private Tween tween;                //バイブレーション完了まで

    private void Start()
    {
        // Sets both motors to zero at start; like every Vibrate call, it does nothing when
        // vibration is turned off in the settings.
        Vibrate(0, 0, 0);

        //2秒後に開く
        DOVirtual.DelayedCall(
            2,
            () =>
            {
                isEnableMenu = true;
            });


        // Every Check_ method that touches the deer goes through this cached reference.
        d = DeeeerManager.Instance;

        //メニューボタン押していたら隠して起動時に表示しないようにする
        if (SaveDataManager.Instance.Load(SaveKeyUtility.MenuOpened, false))
        {
            UIManager.Instance.MenuGuid.SetActive(false);
        }
    }

    public void Update()
    {
        UpdateInput();
    }

    //Update内では最初に一個ずつif(){return;}を書c
    private void UpdateInput()
    {
        if (!IsEnableInput)
        {
            return;
        }

        // Returns before Check_Cursor, so the cursor and volume are left as they were during
        // travel.
        if (EraManager.IsTravering)
        {
            return;
        }

        // Runs before the death and cutscene checks, so the cursor follows the open overlays in
        // those states too.
        Check_Cursor();     //メニュー画面などを開いているときにカーソルを解放する

        if (Check_Dead()) { return; } //死亡している場合はRestartできるだけ

        if (Check_GameFinished()) { return; }   //ゲーム終了後はリスタートできるだけ

        if (Check_Timeline()) { return; }       //カットシーンでなにもできない

        //攻撃中にボタンを離したら攻撃せずにした判定
        Check_AttackFinish();
        
        //名前が示すそのまま
        Check_HumanFinish();

        // Achievements and settings come before the menu, so a Menu press while one of them is
        // open closes that overlay instead of toggling the menu; while they stay open they return
        // true and block everything after.
        if (Check_Achievements()) { return; }   //実績のウィンドウ
        if (Check_Settings()) { return; }       //Settings GUI
        if (Check_Menu()) { return; }           //メニューを開く

        if (Check_EnemyEditor()) { return; }    //MODの画面

        if (TimeScaleManager.TimeScale == 0) { return; }   //メニューを開いている場合はエレメントに操作させない

        // Comes before Check_DEEEER: when SkinReset succeeds the Neck press is used up, so the
        // head controller does not also get it that frame.
        if (Check_SkinFinish()) { return; }     //皮を0に

        if (Check_DEEEER()) { return; }         //鹿の操作

        // Check_DEEEER returns true only when a Mount press was taken by equipment or riding, so
        // zone loading gets only Mount presses that neither handled.
        if (Check_Zone()) { return; }           //ゾーン（社長室とか）のロード
    }

    //カーソルを点けるかどうか
    private void Check_Cursor()
    {
        // The cursor shows if any one of the four overlays is open, and it is hidden and locked
        // when none is.
        Cursor.visible = MenuManager.IsOpen || SettingsGUIManager.IsOpen || EnemyEditorManager.IsOpen || SteamAchievements.IsOpen;

        if (Cursor.visible)
        {
            // Set every frame: master volume is halved while an overlay is open and goes back to 1
            // once all are closed.
            SoundManager.VolumeChange(ConstantScriptable.Sound_Master, 0.5f);
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            SoundManager.VolumeChange(ConstantScriptable.Sound_Master, 1f);
            Cursor.lockState = CursorLockMode.Locked;
        }

    }

    //首ボタンで皮を元の鹿に戻す
    private bool Check_SkinFinish()
    {
        // SkinReset runs only on the frame Neck goes down; it returns false when the skin is
        // already Deer, so the press then goes on to the deer controls.
        return InputUtility.GetButtonDown("Neck") &&
                   d.DMeshScript.SkinReset();
    }

    /// <summary>
    /// Runs before the overlay and time scale checks, so a release is still reported while a menu
    /// is open.
    /// </summary>
    private void Check_AttackFinish()
    {
        //攻撃を離したらAttackFinishを呼び出す。
        if (!isAttacking && InputUtility.GetButton("Attack"))
        {
            isAttacking = true;
        }
        else if (isAttacking && !InputUtility.GetButton("Attack"))
        {
            isAttacking = false;
            d.AttackFinish();
        }
    }

    //人間状態2から0に戻す判定
    private void Check_HumanFinish()
    {
        // Reads the held state rather than a release, so Human is hold-to-stay: the first frame
        // the button is not held, the deer turns back, however Human was entered.
        if (DeeeerManager.StateEquals(DSTATE.Human) && !InputUtility.GetButton("Human"))
        {
            d.BecomeDeerFrom(DSTATE.Human);
            d.DGrabCheckerScript.GetButtonUp_Human();
        }
    }

    //死亡している場合はメニュー以外の入力をカットしてリスタート可
    private bool Check_Dead()
    {
        // Also tests HP, so input is blocked as soon as HP hits zero, even before the state
        // reaches Dead; this returns true whether or not Menu was pressed.
        if (DeeeerManager.CurrentSTATEValue == DSTATE.Dead || DeeeerManager.Instance.DStatusScript.DeerHP <= 0)
        {
            if (InputUtility.GetButtonDown("Menu"))
            {
                SceneChanger.Reload();
            }
            return true;
        }
        return false;
    }

    //メニュー画面を開く
    private bool Check_Menu()
    {
        if (!isEnableMenu)
        {
            return false;
        }

        // Without a MenuManager in the scene the menu can't open and the press goes on to the
        // later checks.
        if (!MenuManager.Instance || !InputUtility.GetButtonDown("Menu"))
        {
            return false;
        }

        if (MenuManager.IsOpen)
        {
            MenuManager.Instance.DoMenu(false);
        }
        else
        {
            // The guide is hidden and the flag saved only on the first open; Start reads the same
            // key, so the guide stays hidden on later launches.
            if (UIManager.Instance.MenuGuid.IsActive)
            {
                UIManager.Instance.MenuGuid.SetActive(false);
                //メニューボタンをおしたことを記憶
                SaveDataManager.Instance.Save(SaveKeyUtility.MenuOpened, true);
            }
            MenuManager.Instance.DoMenu(true);
        }
        // Returns true after either opening or closing, so the Menu press goes no further.
        return true;
    }

    //ModのGUI
    private bool Check_EnemyEditor()
    {
        // While the editor is open but Cancel is not pressed, this returns false, so the checks
        // after it still run.
        if (EnemyEditorManager.IsOpen &&
            InputUtility.GetButtonDown_Cancel())
        {
            EnemyEditorManager.Instance.ChangeSettings(false);
            return true;
        }
        return false;
    }

    //キャンセルボタンでセッティング画面を閉じる
    private bool Check_Settings()
    {

        // Menu closes settings through DoSettings, while Cancel goes through
        // ChangeSettings(false); the two presses use different calls.
        if (SettingsGUIManager.Instance)
        {
            if (SettingsGUIManager.IsOpen)
            {
                if (InputUtility.GetButtonDown("Menu"))
                {
                    SettingsGUIManager.Instance.DoSettings(false);
                    return true;
                }
                else if (InputUtility.GetButtonDown_Cancel())
                {
                    SettingsGUIManager.Instance.ChangeSettings(false);
                    return true;
                }
            }
        }

        // Returns true while settings stay open, so no later check runs.
        return SettingsGUIManager.IsOpen;
    }

    //アチーブメント開いた時にメニューボタンで閉じれるようする
    private bool Check_Achievements()
    {
        if (SteamAchievements.Instance &&
            SteamAchievements.IsOpen && InputUtility.GetButtonDown("Menu"))
        {
            SteamAchievements.Instance.DoAchievements(false);
            return true;
        }
        // Only Menu closes achievements; while they stay open this returns true and blocks all
        // later input.
        return SteamAchievements.IsOpen;
    }

    //カットシーンでスキップする
    private bool Check_Timeline()
    {
        // Scenes without a timeline manager skip this check.
        if (!CityTimelineManager.Instance)
        {
            return false;
        }

        //ダログタイム中はメニューボタンでスキップ
        if (CityTimelineManager.Instance.IsTimelinePlaying())
        {
            if (InputUtility.GetButtonDown("Menu"))
            {
                CityTimelineManager.Instance.SkipTimeline();
            }
            // Returns true on every frame a timeline plays, skip pressed or not, so the deer can't
            // act during cutscenes.
            return true;
        }

        return false;
    }

    //ゾーン（社長室とか）のロード
    private bool Check_Zone()
    {
        if (!ZoneManager.Instance)
        {
            return false;
        }

        // Short-circuit: LoadZoneScnene is called only on the Mount press frame, and its result
        // decides whether the press counts as used.
        return InputUtility.GetButtonDown("Mount") &&
               ZoneManager.LoadZoneScnene();
    }

    //ゲームの終わりなので、リスタートボタンだけ監視
    private bool Check_GameFinished()
    {
        // Once the game has finished this returns true, so only the restart press is read.
        if (IsGameFinished &&
            InputUtility.GetButtonDown("Menu"))
        {
            SceneChanger.Reload();
        }
        return IsGameFinished;
    }

    //鹿の操作
    private bool Check_DEEEER()
    {
        //騎乗
        if (InputUtility.GetButtonDown("Mount"))
        {
            // Equipment gets the Mount press first; the rider is asked only if equipment did not
            // take it, and a successful mount also hides the have button.
            if (d.DEquipCheckerScript.GetButtonDown_Mount())
            {
                return true;
            }
            if (d.DRiderScript.GetButtonDown_Mount())
            {
                UIManager.Instance.HaveButton.SetActive(false);
                return true;
            }
        }
        //ボタン監視
        if (InputUtility.GetButton("Mount"))
        {
            // Held and released states go to the equipment checker in every state; on a frame
            // where the press was used up above, these lines are not reached.
            d.DEquipCheckerScript.GetButton_Mount();
        }
        if (InputUtility.GetButtonUp("Mount"))
        {
            d.DEquipCheckerScript.GetButtonUp_Mount();
        }

        DSTATE currentState = DeeeerManager.CurrentSTATEValue;
        // Normal and Ragdoll share one branch; Dead and any other state get no deer controls.
        switch (currentState)
        {
            case DSTATE.Normal:
            case DSTATE.Ragdoll:

                if (InputUtility.GetButtonDown("Jump"))
                {
                    d.HeadControllerScript.GetButtonDown_Jump();
                    // A jump also releases any attack in progress.
                    d.DAttackScript.GetButtonUp_Attack(true);
                }
                if (InputUtility.GetButtonDown("Neck"))
                {
                    d.HeadControllerScript.GetButtonDown_Neck();
                }
                else if (InputUtility.GetButtonUp("Neck"))
                {
                    d.HeadControllerScript.GetButtonUp_Neck();
                }

                // The shared branch also serves Ragdoll, so this check lets only Normal enter
                // Human form.
                if (DeeeerManager.StateEquals(DSTATE.Normal) && InputUtility.GetButtonDown("Human"))
                {
                    d.BecomeHuman();
                    d.DGrabCheckerScript.GetButtonDown_Human();
                }

                if (InputUtility.GetButtonDown("Attack"))
                {
                    // Equipment handles the attack first; the deer's own attack runs only when
                    // equipment returns false.
                    if (!d.DEquipCheckerScript.GetButtonDown_Attack())
                    {
                        d.DAttackScript.GetButtonDown_Attack();
                    }
                }

                break;

            case DSTATE.Human:
                // In Human form, jumping only cancels an attack; head and neck controls are not
                // used.
                if (InputUtility.GetButtonDown("Jump"))
                {
                    d.DAttackScript.GetButtonUp_Attack(true);
                }
                if (InputUtility.GetButtonDown("Attack"))
                {
                    d.DAttackScript.GetButtonDown_Attack();
                }

                break;

            case DSTATE.Ride:

                // Handles the releases and the Human and Neck presses while riding; DRider applies
                // them only on a dragon.
                Check_Dragon();

                if (InputUtility.GetButtonDown("Jump"))
                {
                    d.DRiderScript.GetButtonDown_Jump();
                    d.DAttackScript.GetButtonUp_Attack(true);
                }

                // Passes the move input every frame; DRider uses it only while in a vehicle.
                d.DRiderScript.Update_Rider(DeeeerManager.MoveInput);
                 

                if (InputUtility.GetButtonDown("Attack"))
                {
                    d.DRiderScript.GetButtonDown_Attack();
                }

                break;
        }

        // Gameplay presses are never treated as used, so Check_Zone still runs after this.
        return false;
    }

    private void Check_Dragon()
    {
        if (InputUtility.GetButtonUp("Jump"))
        {
            d.DRiderScript.GetButtonUp_Jump();
        }

        if (InputUtility.GetButtonDown("Human"))
        {
            d.DRiderScript.GetButtonDown_Human();
        }
        if (InputUtility.GetButtonUp("Human"))
        {
            d.DRiderScript.GetButtonUp_Human();
        }

        if (InputUtility.GetButtonUp("Attack"))
        {
            d.DRiderScript.GetButtonUp_Attack();
        }

        if (InputUtility.GetButtonDown("Neck"))
        {
            d.DRiderScript.GetButtonDown_Neck();
        }
    }

    /*********************************************************************************************/

    //シェイク
    public static void Vibrate(float leftIntensity, float rightIntensity, float time)
    {

        // Example: Vibrate(0.5f, 0.5f, 0.3f) starts both motors at 0.5, kills any earlier stop
        // timer and schedules a stop after 0.3 s. DOVirtual.DelayedCall ignores time scale by
        // default, so the stop also fires while the game is paused.
        if (!DInputManager.Instance)
        {
            return;
        }

        if (!SettingsManager.DSettings.Vibration)
        {
            return;
        }

        Vibrate(leftIntensity, rightIntensity);
        if (DInputManager.Instance.tween != null)
        {
            DInputManager.Instance.tween.Kill();
        }
        DInputManager.Instance.tween = DOVirtual.DelayedCall(time, () => Vibrate(0, 0));
    }

    //シェイク
    public static void Vibrate(float leftIntensity, float rightIntensity)
    {
        // Unlike the timed overload, this one does not need the singleton; it leaves the motors at
        // the given strength until the next call.
        if (!SettingsManager.DSettings.Vibration)
        {
            return;
        }

        // InControl's ActiveDevice is the device that last gave input, so the shake goes to that
        // controller.
        InputManager.ActiveDevice.Vibrate(leftIntensity, rightIntensity);
    }

    //鹿が接触した時の入力ストップ
    public static void InputStopMoment()
    {
        // Blocks input for 0.1 s of real time, unaffected by timeScale.
        if (!DInputManager.Instance)
        {
            // Static entry for other scripts; it does nothing when no DInputManager exists.
            return;
        }

        DInputManager.Instance.InputStopBriefly();
    }

    private void InputStopBriefly()
    {
        StartCoroutine(_InputStopBriefly());
    }

    private IEnumerator _InputStopBriefly()
    {
        // Quits when input is already off, so overlapping calls don't stack, and a disable made
        // elsewhere is not undone by this coroutine.
        if (!DeeeerManager.Instance || !IsEnableInput)
        {
            yield break;
        }

        IsEnableInput = false;
        yield return new WaitForSecondsRealtime(0.1f);
        IsEnableInput = true;
    }

}
