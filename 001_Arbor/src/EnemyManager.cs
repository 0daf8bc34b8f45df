/*
 * Spawns enemies from prefabs looked up by EnemyType, keeps a running EnemyCount and triggers the
 * extinction sequences. EnemySpawn(DisasterLevel) starts a coroutine that picks the spawn set for
 * the current era and level and lets EnemyEditorManager adjust each count. It then spawns one
 * enemy per frame, cycling through the spawn points. Police deaths lower the count; reaching zero
 * starts the extinction animation and shows how long the scene has run. Dead bodies are moved
 * under a shared parent capped at 100.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Index into EnemyDataScriptable.EnemyList, so the order must match that list.
/// </summary>
public enum EnemyType
{
    CivilMale,
    CivilFemale,
    Sheep,
    Rabbit,
    Car_Panda,
    Cow_Big,
    Cow_Big_Future,
    BigSaru,
    Koala_Big,
    Koala_Big_Future,
    Koala_Big_Future_Mini,
    Deer_Future,
    You_Sheep,
    DLC_Dolphin,
    DLC_Shark,
    DLC_Penguin,
}



public class EnemyManager : SingletonSerializedMonoBehaviour<EnemyManager>
{
    [SerializeField] private List<Transform> EnemySpawnPositionList;

    /// <summary>
    /// Incremented for every spawn of any type, but decremented only for police deaths in
    /// DiePoliceCheck.
    /// </summary>
    public int EnemyCount;

    [SerializeField] public Animator ExtinctionAnimator;
    [SerializeField] public Animator ExtinctionAnimator_Dolphin;
    [SerializeField] public Animator ExtinctionAnimator_Tornade;
    [SerializeField] public TextMeshProUGUI ExtinctTime;
    
    /// <summary>
    /// Uses real time, so the shown extinction time ignores the time scale and pauses.
    /// </summary>
    float extinctStartTime;

    int dolphinCount = 0;

    void Start()
    {
        extinctStartTime = Time.realtimeSinceStartup;
    }

    public void EnemySpawn(Transform spawnTransform, EnemyType enemyType, int count)
    {
        var enemyPrefab = EnemyPrefabFromType(enemyType);

        for (int i = 0; i < count; i++)
        {
            var go = Instantiate(enemyPrefab, spawnTransform.position, spawnTransform.rotation);
            // Spawned enemies are grouped under the shared Enemies parent.
            go.transform.parent = SpawnParentManager.Instance.Enemies;
            
            EnemyCount++;
        }
    }

    public void EnemySpawn(DisasterLevel disasterLevel)
    {
        StartCoroutine(_EnemySpawn(disasterLevel));

    }

    IEnumerator _EnemySpawn(DisasterLevel disasterLevel)
    {
        EnemySpawn set;

        // Only the Normal and Future eras have spawn sets; in any other era the coroutine ends
        // without spawning.
        if (EraManager.CurrentEra == EraType.Normal)
        {
            set = ScriptableObjectManager.EnemyData.EnemySpawnList[(int)disasterLevel];
        }
        else if(EraManager.CurrentEra == EraType.Future)
        {
            set = ScriptableObjectManager.EnemyData.EnemySpawnList_Future[(int)disasterLevel];
        }
        else
        {
            yield break;
        }

        int spawnPointCount = EnemySpawnPositionList.Count;

        foreach (var spawner in set.EnemySpawnCountList)
        {
            var eType = spawner.enemyType;
            
            var enemyPrefab = EnemyPrefabFromType(eType);
           
            // Reset for each spawner entry, so every enemy type starts again at the first spawn
            // point.
            int currentIndex = 0;

            int count = spawner.Count;

            // EnemyEditorManager may replace the configured count for this level and type.
            count = EnemyEditorManager.Instance.Count(count, disasterLevel, eType);
            
            for (int i = 0; i < count; i++)
            {
                // Waiting before each spawn spreads the instances out, one per frame.
                yield return new WaitForEndOfFrame();
                // Spawn points are used in turn; with 3 points, the 4th enemy goes back to point
                // 0. The point list must not be empty.
                var spawnTransform = EnemySpawnPositionList[currentIndex % spawnPointCount];
                var go = Instantiate(enemyPrefab, spawnTransform.position, spawnTransform.rotation);
                go.transform.parent = SpawnParentManager.Instance.Enemies;
                
                EnemyCount++;currentIndex++;
            }


        }
        
    }

    public void DiePoliceCheck(EnemyType enemyType)
    {
        if (IsPolice(enemyType))
        {
            EnemyManager.Instance.EnemyCount--;
            // The count is clamped back to 0, so each further police death also reaches zero and
            // fires the extinction trigger again.
            if (EnemyManager.Instance.EnemyCount <= 0)
            {
                EnemyManager.Instance.EnemyCount = 0;

                // Eがワールド警官で必ず呼ばれる前提
                if (ThrillManager.Instance.CurrentDisasterLV != DisasterLevel.A)
                {
                    BGMManager.PlayBGM(DisasterLevel.E);
                }

                ExtinctionAnimator.SetTrigger("Start");
                ExtinctTime.text = ExtinctTimeText();
            }
        }
    }

    public void DieDLCCheck()
    {
        dolphinCount++;

        // Fires only on the third DLC death; later deaths raise the counter without retriggering.
        if(dolphinCount == 3)
        {
            ExtinctionAnimator_Dolphin.SetTrigger("Start");
            DLCParent.Instance.DieDolphin();
        }
    }

    /// <summary>
    /// Triggers the tornado extinction on every call, with no counter.
    /// </summary>
    public void DieTornadeCheck()
    {

        ExtinctionAnimator_Tornade.SetTrigger("Start");
        DLCParent.Instance.DieTornade();
    }

    string ExtinctTimeText()
    {
        var span = Time.realtimeSinceStartup - extinctStartTime;
        
        // Adding the span to the epoch turns seconds into h:mm:ss; 3725 s gives "1:02:05". Spans
        // of a day or more wrap the hour.
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        dt = dt.AddSeconds(span);

        return dt.Hour.ToString() + ":" + dt.Minute.ToString("00") + ":" + dt.Second.ToString("00");
    }

    public void EnemyDied(Transform target)
    {
        // 子オブジェクトにしてみる
        var diedParent = SpawnParentManager.Instance.DiedBodies;
        target.parent = diedParent;


        // 死体がDiedパレントに残りすぎたら削除
        int diedBodiesLimit = 100;
        if (diedParent.childCount > diedBodiesLimit)
        {
            // Only the oldest body, child 0, is removed per death. It is unparented first so
            // childCount drops at once, before Destroy takes effect at frame end.
            var t = diedParent.GetChild(0);
            t.parent = null;
            Destroy(t.gameObject);
        }
    }

    public static bool IsPolice(EnemyType enemyType)
    {
        // Police status comes from the IsPolice flag in the enemy data, not from the enum.
        return ScriptableObjectManager.EnemyData.EnemyList[(int)enemyType].IsPolice;
    }

    GameObject EnemyPrefabFromType(EnemyType enemyType)
    {
        return ScriptableObjectManager.EnemyData.EnemyList[(int)enemyType].EnemyPrefab;
    }
}
