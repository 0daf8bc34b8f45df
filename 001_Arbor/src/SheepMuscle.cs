/*
 * Spawns enemies, sets off sheep missiles and plays an explosion, each through its own public
 * method. Spawning goes through EnemyManager with a cap: sheep spawn only while the manager counts
 * fewer than 50 enemies, and other types only while the shared Enemies parent has fewer than 8
 * children. Missiles are created one at a time at the next spawn position and held in a pending
 * list. _SheepMissileGo sets them all moving together and then starts a fresh list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SheepMuscle : MonoBehaviour
{
    [SerializeField] private EnemyType spawnEnemyType = EnemyType.Sheep;
    [SerializeField] private Transform sheepSpawnTransform;
    private GameObject sheepPrefab;

    [SerializeField] List<AudioClip> Voices;

    [SerializeField] private AudioClip spawnSound;
    [SerializeField] private SheepMissile sheepMissile;
    List<SheepMissile> SheepMissiles = new List<SheepMissile>();
    [SerializeField]Transform[] SpawnPositions;
    [SerializeField]ParticleSystem explosion;
    [SerializeField]ETFXPitchRandomizer explosionAudio;
    [SerializeField]AudioSource voice;

    int currentSpawnIndex=0;

    void Start()
    {
        sheepPrefab = ScriptableObjectManager.EnemyData.EnemyList[(int)spawnEnemyType].EnemyPrefab;
    }

    /// <summary>
    /// 羊を出現させるメソッド
    /// </summary>
    public void _SheepSpawn()
    {
        // 音
        SoundManager.PlaySound(SEType.SpawnSheep, 1, Vector3.zero);

        // The cap is checked before spawning, so at 49 enemies a three-sheep spawn still goes
        // ahead and brings the count to 52.
        if (spawnEnemyType == EnemyType.Sheep)
        {
            if (EnemyManager.Instance.EnemyCount < 50)
            {
                EnemyManager.Instance.EnemySpawn(sheepSpawnTransform, spawnEnemyType, 1);
            }
        }
        else
        {
            if (SpawnParentManager.Instance.Enemies.childCount < 8)
            {
                EnemyManager.Instance.EnemySpawn(sheepSpawnTransform, spawnEnemyType, 1);
            }

        }
        // The summon effect plays even when the cap blocks the spawn.
        EffectManager.EffectPlay(EffectType.SheepSummon, sheepSpawnTransform.position,true);
    }

    public void _SheepSpawn2()
    {
        // 音
        SoundManager.PlaySound(SEType.SpawnSheep, 1, Vector3.zero);
        AttackVoicePlay();

        if (spawnEnemyType == EnemyType.Sheep)
        {
            if (EnemyManager.Instance.EnemyCount < 50)
            {
                // Three are spawned only for sheep; other types spawn one.
                EnemyManager.Instance.EnemySpawn(sheepSpawnTransform, spawnEnemyType, 3);
            }
        }
        else
        {
            if (SpawnParentManager.Instance.Enemies.childCount < 8)
            {
                EnemyManager.Instance.EnemySpawn(sheepSpawnTransform, spawnEnemyType, 1);
            }

        }
        EffectManager.EffectPlay(EffectType.SheepSummon, sheepSpawnTransform.position, true);
    }

    private void AttackVoicePlay()
    {
        // No voice plays when Voices is empty.
        if (Voices.Count > 0)
        {
            int voiceIndex = Random.Range(0, Voices.Count);
            voice.PlayOneShot(Voices[voiceIndex]);
        }
    }

    public void _SheepMissileSpawn()
    {
        // Positions are used in turn: with three positions, the missiles go to 0, 1, 2 and then 0.
        Transform spawnPos = SpawnPositions[currentSpawnIndex % SpawnPositions.Length];
        currentSpawnIndex ++;

        var missile = Instantiate(sheepMissile, spawnPos.position,spawnPos.rotation);
        // Because missiles are parented under Enemies, they count toward the 8-child cap for
        // non-sheep spawns.
        missile.transform.parent = SpawnParentManager.Instance.Enemies;
        SheepMissiles.Add(missile);
    }

    public void _SheepMissileGo()
    {
        AttackVoicePlay();
        foreach (var missile in SheepMissiles)
        {
            missile.IsActive = true;
        }
        // The new list keeps missiles that have already been launched out of the next launch.
        SheepMissiles = new List<SheepMissile>();
        SoundManager.PlaySound(SEType.SheepHover, 1, Vector3.zero);
    }

    public void SheepExplosion()
    {
        AttackVoicePlay();
        explosion.Play();
        explosionAudio.Play();
    }
}
