/*
 * Holds the deer's health and applies damage or healing. ChangeHP divides every change by
 * Durability, clamps at MaxHP, shows the percentage on the HP bar and punches its scale. Reaching
 * zero calls DeerDie, which shows the death panel, dismounts, sets the state to Dead and blows the
 * body away at the end of the frame. Once Dead, further changes are ignored.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

//鹿のステータス
public class DStatus : UpdateFromEx
{
    public float DeerHP = 100;  //鹿のHP

    /// <summary>
    /// Changed only by ChangeHeartSize; ChangeHP clamps to it and uses it for the bar percentage.
    /// </summary>
    private int MaxHP = 100;    //鹿の最大HP

    /// <summary>
    /// Divides every change, so 2 halves damage and healing alike; a value of zero would make each
    /// change infinite.
    /// </summary>
    public float Durability = 1;   //難しいプレイをしたい場合は値を変える

    private EnergyBar hpBar;
    private Vector3 hpBarOriginalScale;

    private void Awake()
    {
        order = 4;
    }

    private void Start()
    {
        hpBar = UIManager.Instance.HPBar;
        hpBarOriginalScale = hpBar.transform.localScale;
    }


    //ハートが２つ以上に表記されるようになったときに変数操作できるようオペレーター作るスペース
    public void ChangeHeartSize(int heartCount)
    {
        // Example: 2 hearts give 60 for both, so health is also refilled to full.
        DeerHP = 30 * heartCount;
        MaxHP = 30 * heartCount;
    }

    //オーバーキル
    public void KillDeer()
    {
        // Multiplied here and divided again in ChangeHP, so the whole MaxHP is removed whatever
        // the Durability or the number of hearts.
        ChangeHP(-MaxHP * Durability);
    }

    //ダメージ受けたor回復時
    public void ChangeHP(float changeValue)
    {
        if (DeeeerManager.CurrentSTATEValue == DSTATE.Dead)
        {
            return;
        }

        // Example: -20 with Durability 2 becomes -10, so HP goes from 100 to 90.
        changeValue /= Durability;
        DeerHP += changeValue;

        if (DeerHP <= 0)
        {
            // DeerDie sets HP to 0 before the bar update, so the bar shows 0 rather than a
            // negative value.
            DeerDie();
        }

        // Healing past the cap is cut off: 95 plus 10 stays at 100.
        if (DeerHP > MaxHP)
        {
            DeerHP = MaxHP;
        }


        // Integer percentage: 45 of 60 gives 75.
        hpBar.SetValueCurrent((int)(DeerHP / MaxHP * 100));

        // The punch ends by restoring the saved scale, so repeated hits do not leave the bar
        // enlarged.
        hpBar.transform.DOPunchScale(hpBarOriginalScale * 1.1f, 0.1f, 1, 0f).OnComplete(() => hpBar.transform.localScale = hpBarOriginalScale);
    }

    //死ぬ
    public void DeerDie()
    {
        print("DeerDie");
        UIManager.Instance.DiedPanel.gameObject.SetActive(true);

        DeerHP = 0;

        // Dismounts through the same handler the Mount button uses.
        if (DeeeerManager.Instance.DRiderScript.CanDismount)
        {
            DeeeerManager.Instance.DRiderScript.GetButtonDown_Mount();
        }

        // The state is set to Dead before the blow-off, so ChangeHP ignores any damage from it.
        DeeeerManager.Instance.CurrentSTATE.SetValueIfNotEqual(DSTATE.Dead);
        StartCoroutine(WaitAndBlowOff());
    }

    //吹っ飛ばす
    private IEnumerator WaitAndBlowOff()
    {
        // Waits for the end of the frame so the blow-off force comes after the death state change
        // of this frame.
        yield return new WaitForEndOfFrame();
        DamageManager.BlowOff(transform.up, ScriptableObjectManager.Constant.FORCE_SMALL);
    }
}
