/*
 * Each UpdateMe, after the base ray drawing, this stops while time scale is zero. Otherwise it
 * handles arrow keys for every remembered friend, then casts a ray. If the ray hits a civil-tagged
 * object whose HP is above zero, it shows the civil panel over that object and handles the keys
 * aimed at it. The hit's EnemyCivil and EnemyController are cached until the hit transform
 * changes. Reset clears the cache and hides the panel when the ray misses or the target is dead,
 * while the Friends list lasts across targets.
 */
using UnityEngine;
/// <summary>
///     主人公の視点にいる市民の表示と反応を担当する
/// </summary>
public class DCivilChecker : RaycastDraw
{
    [SerializeField]         LayerMask ignoreLayer;
    EnemyCivil                currentEnemyCivil;
    EnemyController           enemyController;
    /// <summary>
    /// Civils added with the up arrow; membership is toggled, so each controller is in the list at
    /// most once.
    /// </summary>
    System.Collections.Generic.List<EnemyController> Friends = new System.Collections.Generic.List<EnemyController>();
    private void Awake() => order = 2;
    void Start() => IgnoreLayer = ignoreLayer;
    public override void UpdateMe()
    {
        base.UpdateMe();
        if (TimeScaleManager.TimeScale == 0) { return; } // 時間と入力処理を止める
        // Runs before the ray check, so left and right arrows reach the friends even with no civil
        // in view; with a civil in view, the same press is also handled by InputCheck_Enemy.
        InputCheck_Deer();
        if (!RayCheck() || (enemyController && enemyController.HP <= 0))
        {
            Reset();
            return;
        }
        // A hit with another tag returns without Reset, so the cached target and the panel stay as
        // they were.
        if (Hit.transform.tag != ConstantScriptable.Tag_Civil) { return; }
        // GetComponent runs only when the ray lands on a transform other than the cached civil's.
        if (!currentEnemyCivil || currentEnemyCivil.transform != Hit.transform)
        {
            currentEnemyCivil = Hit.transform.GetComponent<EnemyCivil>();
            if (!currentEnemyCivil) { return; }
            enemyController   = currentEnemyCivil.EnemyControllerScript;
            if (enemyController.HP <= 0)
            {
                Reset();
                return;
            }
        }
        UIManager.Instance.CivilPanel.gameObject.SetActive(true);
        UIManager.Instance.CivilButtonsPanel            .SetActive(true);
        // ウィンドウ表示
        UIManager.Instance.CivilPanel.position = RectTransformUtility.WorldToScreenPoint(Camera.main, currentEnemyCivil.transform.position);
        // テキストの切り換え
        UIManager.Instance.CivilDeerifyTexts[0].SetActive(!currentEnemyCivil.EnemyControllerScript.EnemyAgentController.IsFriend);
        UIManager.Instance.CivilDeerifyTexts[1].SetActive( currentEnemyCivil.EnemyControllerScript.EnemyAgentController.IsFriend);
        InputCheck_Enemy();
    }
    void Reset()
    {
        currentEnemyCivil = null;
        enemyController   = null;
        UIManager.Instance.CivilPanel.gameObject.SetActive(false);
        UIManager.Instance.CivilButtonsPanel            .SetActive(false);
    }
    void InputCheck_Deer()
    {
        // 挨拶
        if (InputUtility.GetKeyDown(KeyCode.LeftArrow))
        {
            DeeeerManager.Instance.DHumanScript.Greet();
            FriendsModeChange(AgentMode.Deefy);
        }
        // ダンス
        if (InputUtility.GetKeyDown(KeyCode.RightArrow))
        {
            DeeeerManager.Instance.DHumanScript.Dance();
            FriendsModeChange(AgentMode.Dance);
        }
    }
    void InputCheck_Enemy()
    {
        if (!enemyController) { return; }
        // 挨拶
        if (InputUtility.GetKeyDown(KeyCode.LeftArrow))
        {
            TVMan tvMan = enemyController as TVMan;
            if (tvMan)
            {
                tvMan.PlayVoice();
            }
            else
            {
                SoundManager.PlaySound_PitchRandom(6);
            }
            enemyController.ModeChange(AgentMode.Deefy);
        }
        // フレンド
        if (InputUtility.GetKeyDown(KeyCode.UpArrow))
        {
            // Up arrow toggles: a new friend is added, set to Friend mode and counted; an existing
            // one is removed and set back to Follow.
            if (!Friends.Contains(enemyController))
            {
                SoundManager.PlaySound(3);
                Friends.Add(enemyController);
                enemyController.ModeChange(AgentMode.Friend);
                SteamAchievements.CountDeerfy();
            }
            else
            {
                SoundManager.PlaySound(8);
                Friends.Remove(enemyController);
                enemyController.ModeChange(AgentMode.Follow);
            }
        }
        // ダンス
        if (InputUtility.GetKeyDown(KeyCode.RightArrow)) { enemyController.ModeChange(AgentMode.Dance); }
    }
    void FriendsModeChange(AgentMode agentMode)
    {
        // Destroyed controllers fail Unity's null check and are skipped, but they stay in the
        // list.
        foreach (EnemyController enemyController in Friends)
        {
            if (enemyController) { enemyController.ModeChange(agentMode); }
        }
    }
}
