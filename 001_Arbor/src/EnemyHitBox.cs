/*
 * Passes hits on a body part to the EnemyController above it, dividing the damage by this part's
 * Durability so that tougher parts take less. A part with Durability 2 turns a 10-damage hit into
 * 5.
 */
using UnityEngine;

public class EnemyHitBox : UpdateFromEx
{
    // 敵単体を参照
    public EnemyController EnemyControllerScript
    {
        // Uses the serialized controller if one is set; otherwise it looks one up in the parents
        // once and keeps it.
        get
        {
            if (!enemyController)
            {
                enemyController = GetComponentInParent<EnemyController>();
            }
            return enemyController;
        }
    }
    /// <summary>
    /// 大きいほど耐久戦が高い
    /// </summary>
    [SerializeField]float Durability = 1;
    [SerializeField] private EnemyController enemyController;

    void Awake()
    {
        UpdateOrder = 4;
    }
    // 敵にヒットするたびにダメージを与えるメソッドを実行する
    public void GetDamage(float damage, bool activateRagdoll)
    {
        // Goes through the virtual overload with a damage interval of 0, so subclass overrides
        // also run on this path; the result is dropped.
        GetDamage(damage,0, activateRagdoll);
    }
    
    public virtual bool GetDamage(float damage, float damageInterval,bool activateRagdoll)
    {
        // デバッグ用
        if (EnemyControllerScript == null)
        {
            // Returns false and deals no damage when no controller can be found.
            Debug.LogError("エネミーエラー　: " + gameObject.name);
            return false;
        }
        return EnemyControllerScript.GetDamage(damage/Durability,damageInterval, activateRagdoll);
    }
    
    public GameObject EnemyObject()
    {
        return EnemyControllerScript.gameObject;
    }
}
