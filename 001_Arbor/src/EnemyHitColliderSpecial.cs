/*
 * Damage volume that hits on every trigger entry while IsActive is true. It also keeps hitting
 * while something stays inside the trigger, but only when the attack has a positive
 * DamageInterval.
 */
using UnityEngine;

public class EnemyHitColliderSpecial : UpdateFromEx 
{
    [SerializeField] private EnemyType enemyType;
    [SerializeField] private int attackIndex = 0;
    public EnemyAttack eAttack;
    public bool IsActive = true;
    void Awake()
    {
        // This sets order, not UpdateOrder.
        order = 4;
    }
    private void Start()
    {
        EnemyDataScriptable eData = ScriptableObjectManager.EnemyData;
        eAttack = eData.EnemyList[(int)enemyType].EnemyAttackList[attackIndex];
    }

    // トリガーに触れた時にダメージを与える
    public virtual void OnTriggerEnter(Collider other)
    {
        // This method is virtual so SheepMissileHitCollider can replace it, and that override
        // skips this IsActive check.
        if (!IsActive)
        {
            return;
        }
        DamageManager.DamageFromEnemy(other, eAttack, transform.position);
    }

    private void OnTriggerStay(Collider other)
    {
        if (!IsActive)
        {
            return;
        }
        // With a DamageInterval of 0, only the entry deals damage; staying inside adds none.
        if (eAttack.DamageInterval > 0)
        {
            DamageManager.DamageFromEnemy(other, eAttack, transform.position);
        }
    }
}
