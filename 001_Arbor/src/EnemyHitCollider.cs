/*
 * Damage volume that hits each object at most once per activation, using the attack entry chosen
 * by enemyType and attackIndex.
 */
using UnityEngine;
using System.Collections.Generic;
public class EnemyHitCollider : HitCollider
{
    [SerializeField] private EnemyType enemyType;
    [SerializeField] private int attackIndex = 0;

    private List<GameObject> AttackedObjects = new List<GameObject>();

    private EnemyAttack eAttack;

    public override void Enable()
    {
        // Clearing the list on both Enable and Disable lets the next activation hit the same
        // targets again.
        AttackedObjects.Clear();
        base.Enable();
    }
    public override void Disable()
    {
        AttackedObjects.Clear();
        base.Disable();
    }

    private void Start()
    {
        EnemyDataScriptable eData = ScriptableObjectManager.EnemyData;
        eAttack = eData.EnemyList[(int)enemyType].EnemyAttackList[attackIndex];
    }

    // トリガーに触れた時に一度だけダメージを与える
    private void OnTriggerEnter(Collider other)
    {
        var ga = other.gameObject;
        // The check is per GameObject, so two colliders on one object count as one, while
        // colliders on separate child objects are each hit.
        if (!AttackedObjects.Contains(ga))
        {
            AttackedObjects.Add(other.gameObject);
            DamageManager.DamageFromEnemy(other, eAttack, transform.position);
        }
    }
}
