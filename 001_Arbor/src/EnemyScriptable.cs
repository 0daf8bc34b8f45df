/*
 * Asset describing enemy kinds (durability, attacks, prefab, police flag, voices, ragdoll) and
 * spawn tables per disaster level, with a second list of spawn tables; each spawn row pairs an
 * enemy type with a count.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class EnemyDataScriptable : ScriptableObject
{
    public Enemy[] EnemyList;
    public EnemySpawn[] EnemySpawnList;

    public EnemySpawn[] EnemySpawnList_Future;
}
[System.Serializable]
public class Enemy
{
    public EnemyType enemyType;
    public float Durability = 1.0f;
    public List<EnemyAttack> EnemyAttackList;
    public GameObject EnemyPrefab;
    public bool IsPolice;
    public List<AudioClip> Voices_Damaged;
    public List<AudioClip> Voices_Dead;

    public GameObject DeadRagdoll;
}
[System.Serializable]
public class EnemySpawn
{
    public DisasterLevel disasterLevel;
    public List<EnemySpawnCount> EnemySpawnCountList;
    public float NecessaryThrill;
    public int Hour = 14;
    /// <summary>
    /// Linear search that returns the first matching row's count, so later duplicate rows for a
    /// type are ignored; a type with no row gives 0.
    /// </summary>
    public int EnemySpawnCount(EnemyType enemyType)
    {
        foreach (EnemySpawnCount esc in EnemySpawnCountList)
        {
            if (esc.enemyType == enemyType) return esc.Count;
        }
        return 0;
    }
}
[System.Serializable]
public class EnemySpawnCount
{
    public EnemyType enemyType;
    public int Count;
}
