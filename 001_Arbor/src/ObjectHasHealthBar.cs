/*
 * Health component that also works as an Exploder explodable. Damage goes either straight to
 * GetDamage(float), or through the overloads that look up attack data or limit how often hits
 * land. HP goes down by damage divided by Durability. While HP stays positive the object vibrates
 * the controller, shakes its scale and updates the health bar. At zero it calls Destroy, which
 * plays effects, adds thrill, may drop an item and hands explodeObject to the Exploder singleton.
 * hasBreak stops any later damage once that has happened.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 体力がある
/// </summary>
public class ObjectHasHealthBar : Exploder.Explodable
{

    // HP
    public float Durability = 1;
    /// <summary>
    /// Starting and current health; the health bar shows it rounded down to an int.
    /// </summary>
    public float HP = 100;
    [SerializeField] public bool isInvincible = false;
    /// <summary>
    /// Set by Destroy; once true, GetDamage(float) returns at once.
    /// </summary>
    public bool hasBreak = false;

    // 縮む状態の初期値
    private Vector3 originalScale = default;

    /// <summary>
    /// The object given to the Exploder; Start falls back to this GameObject when none is assigned.
    /// </summary>
    [SerializeField]
    public GameObject explodeObject = null;


    /// <summary>
    /// HPのバー
    /// </summary>
    [SerializeField]
    public GameObject HPDisplayObj = default;

    /// <summary>
    /// 最後に攻撃を受けた時間
    /// </summary>
    private float lastDamagedTime;

    private void Awake()
    {
        // Sets UpdateOrder to 4 before Start runs.
        UpdateOrder = 4;
    }
    private void Start()
    {
        // 爆発させるゲームオブジェクトの指定があったら適応。無かったら自分のオブジェクトを指定する。
        if (!explodeObject) explodeObject = this.gameObject;
        if (!HPDisplayObj) HPDisplayObj = this.gameObject;

        // The scale is stored once, so Resize can undo whatever the shake tween leaves behind.
        originalScale = transform.localScale;
    }

    /// <summary>
    /// シカから攻撃を受けた時の減り方。
    /// </summary>
    public void GetDamage(DAttackType dAttackType)
    {
        // The enum's int value indexes the attack list, so enum order and list order must match.
        // The bool result of the overload below is dropped.
        DeerAttack data = ScriptableObjectManager.DeerAttackData.AttackList[(int)dAttackType];
        GetDamage(data.Damage, data.DamageInterval);
    }

    /// <summary>
    /// ダメージを受ける。
    /// </summary>
    /// <param name="damage">ダメージ量。</param>
    public virtual void GetDamage(float damage)
    {
        if (hasBreak) return;

        // 無敵だったら。
        if (isInvincible)
        {
            // An invincible object still shows its bar, with 0 damage.
            HealthBarManager.DisplayHealthBar(HPDisplayObj, (int)HP, 0, false);
            return;
        }
        // ダメージなしだったら。
        if (damage == 0)
        {
            HealthBarManager.DisplayHealthBar(HPDisplayObj, (int)HP, damage, false);
            return;
        }

        // もうHPなかったら壊す。
        if (Durability <= 0) { Destroy(); return; }

        // Durability divides the damage. For example, with damage 30 and Durability 2, HP goes
        // from 100 to 85.
        HP -= damage / Durability;

        // 壊す
        if (HP <= 0) { Destroy(); return; }

        DInputManager.Vibrate(0, 0.5f, 0.1f);

        // Small hits of 1 or less update the bar and vibrate, but do not shake.
        if (damage > 1) Shake();

        HealthBarManager.DisplayHealthBar(HPDisplayObj, (int)HP, damage, false);
    }
    /// <summary>
    /// ダメージを受ける。
    /// </summary>
    /// <param name="damage">ダメージ量。</param>
    /// <param name="t">与えたダメージを上書きする間隔秒。</param>
    public bool GetDamage(float damage, float t)
    {
        // A t of 0 or less turns off throttling. The call then always returns true, even if the
        // object was invincible or already broken.
        if (t <= 0)
        {
            GetDamage(damage);
        }
        else
        {
            // A hit only counts when more than t seconds have passed since the last counted hit.
            // For example, with t 0.5 and hits at 10.0, 10.3 and 10.6, the second returns false
            // and the third counts. lastDamagedTime starts at 0, so the first throttled hit counts
            // only once Time.time is past t.
            if (Time.time - lastDamagedTime > t)
            {
                lastDamagedTime = Time.time;
                GetDamage(damage);
            }
            else return false;
        }
        return true;
    }

    /// <summary>
    /// 破壊する
    /// </summary>
    public virtual void Destroy()
    {
        DInputManager.Vibrate(1, 1, 0.1f);
        // Set before the effects and explosion, so damage arriving during them returns early.
        hasBreak = true;
        HP = 0;
        HealthBarManager.DisplayHealthBar(HPDisplayObj, 0, -1, false);
        EffectPlay();

        // Thrill grows with Durability. For example, Durability 1 adds 1.3.
        ThrillManager.Instance.AddThrill(Durability + 0.3f);

        // アイテムドロップ
        if (Durability >= 1)
        {
            ItemDropManager.Instance.DropItem_Random(HPDisplayObj.transform.position);
        }

        // The option is added before ExplodeObject is called, so the explosion can find it.
        AddExploderOption();

        // ここ以降に破壊するオブジェクトを上書きしたら追加で破壊する感じになるかも。
        Exploder.Utils.ExploderSingleton.Instance.ExplodeObject(explodeObject);
    }

    /// <summary>
    /// 爆発させるスクリプトを付ける。
    /// </summary>
    private void AddExploderOption()
    {
        // オプションを付ける
        Exploder.ExploderOption opt;
        // An existing ExploderOption is reused; one is added only when none is found.
        opt = GetComponent<Exploder.ExploderOption>();
        // オプションがない場合追加
        if (!opt) opt = this.gameObject.AddComponent<Exploder.ExploderOption>();

        // プロパティを変更
        opt.CrossSectionUV = new Vector4(1, 1, 1, 1);
    }
    /// <summary>
    /// パーティクルを再生。
    /// </summary>
    public void EffectPlay()
    {
        // Durability 0 plays no effect. Values below 2, including negative ones, play the medium
        // explosion, and 2 or more plays the large one.
        if (Durability != 0)
        {
            if (Durability < 2)
            {
                EffectManager.EffectPlay(EffectType.Explosion_M, transform.position);
            }
            else
            {
                EffectManager.EffectPlay(EffectType.Explosion_L, transform.position);
            }
        }
    }

    /// <summary>
    /// 縮むアニメーション
    /// </summary>
    private void Shake()
    {
        // When the tween ends, the scale is reset to the value stored in Start.
        transform.DOShakeScale(duration: ShakeSetting.duration, strength: ShakeSetting.strength, vibrato: 10, randomness: 90, fadeOut: true).OnComplete(() => { Resize(); });
    }

    /// <summary>
    /// 初期サイズに戻す。
    /// </summary>
    private void Resize()
    {
        transform.localScale = originalScale;
    }
}

/// <summary>
/// ２６をシェイクする際の設定。
/// </summary>
public static class ShakeSetting
{
    // Shakeアニメ
    public static float duration = 0.1f;
    /// <summary>
    /// These fields are static and writable, so changing either one at run time affects every later
    /// Shake on every object.
    /// </summary>
    public static float strength = 0.1f;
}
