/*
 * At start, creates the sky cycle manager and day-night cycle prefabs under this object and sets
 * the cycle to Paused. Each frame it then sets the cycle's progress from TimeManager.DayProgress,
 * so the sky follows game time.
 */
using Borodar.FarlandSkies.Core.Helpers;
using Borodar.FarlandSkies.LowPoly;
using UnityEngine;

public class SkyManager : SingletonMonoBehaviour<SkyManager>
{
    [SerializeField] private GameObject skyboxCycleManagerObj;
    [SerializeField] private GameObject skyboxDayNightCycle;

    void Start()
    {
        Instantiate(skyboxCycleManagerObj, transform);
        Instantiate(skyboxDayNightCycle, transform);

        Singleton<SkyboxCycleManager>.Instance.Paused = true;
    }

    void Update()
    {
        Singleton<SkyboxCycleManager>.Instance.CycleProgress = TimeManager.DayProgress;
    }
}
