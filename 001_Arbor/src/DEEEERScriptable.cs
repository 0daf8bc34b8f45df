/*
 * Two assets: one of debug and gameplay switches, with UIActive on by default, and one holding a
 * list of attack entries, each giving damage, a damage interval, a ragdoll switch and an effect
 * for one attack type.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class DEEEERSettingScriptable : ScriptableObject
{
    public bool IsDebug;
    public bool IsPuppetOn;
    public bool IsObiOn;
    public DAttackType DeerAttackType;
    public bool NoDamage;
    public bool MaxPower;
    public bool UIActive = true;

}
[CreateAssetMenu]
public class DeerAttackDataScriptable : ScriptableObject
{
    public List<DeerAttack> AttackList = new List<DeerAttack>();
}
[System.Serializable]
public class DeerAttack
{
    [SerializeField]
    public DAttackType dAttackType;
    [SerializeField]
    public int Damage;
    [SerializeField]
    public float DamageInterval;
    [SerializeField]
    public bool activateRagdoll;

    [SerializeField]
    public EffectType effectType = EffectType.None;
}
