/*
 * Plain serializable data for one enemy attack. The effect type defaults to None, and the other
 * fields default to zero or false.
 */
using UnityEngine;

/// <summary>
/// 敵の攻撃1つ分。EnemyDataScriptable の敵ごとのリストに入る（シカの DeerAttack の敵版）。
/// </summary>
[System.Serializable]
public class EnemyAttack
{
    [SerializeField]
    public float Damage;
    [SerializeField]
    public float DamageInterval;
    [SerializeField]
    public bool activateRagdoll;
    [SerializeField]
    public EffectType effectType = EffectType.None;
}
