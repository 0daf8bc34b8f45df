/*
 * Holds the current era and a travelling flag, and drives the time-travel sequence. GoTo() plays
 * the warp sound and music, shows the wormhole and picks the destination scene from the current
 * era. GoTo(string) then freezes time, records time travel in the save data, disables input and
 * the UI, and loads the scene after seven real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum EraType
{
    Normal,
    Future,
    Space,
    BossDeer
}

public class EraManager : SingletonMonoBehaviour<EraManager>
{
    [SerializeField] public EraType _CurrentEra;

    [SerializeField] Animator animator;

    [SerializeField] public GameObject wormhole;
    [SerializeField] public GameObject wormhole2;

    bool _IsTravering;

    public static EraType CurrentEra
    {
        // The static accessors return Normal and false when no EraManager exists, and writes are
        // dropped.
        get { return EraManager.Instance ? Instance._CurrentEra : EraType.Normal; }
        set { if (EraManager.Instance) { Instance._CurrentEra = value; } }
    }

    public static bool IsTravering
    {
        get { return EraManager.Instance ? Instance._IsTravering : false; }
        set { if (EraManager.Instance) { Instance._IsTravering = value; } }
    }

    public void GoTo()
    {

        SoundManager.PlaySound(SoundResourceType.Teleport);

        BGMManager.PlayBGM_WARP();

        CinemachineBrainChanger.EnableCinemachineBrainOnTimeline();

        wormhole.SetActive(true);

        // From Future the target is City, with the saved zone set to TimeTravel; from Normal it is
        // CityFuture. Other eras get only the warp sound, music and wormhole, with no scene load.
        if (CurrentEra == EraType.Future)
        {
            SaveDataManager.Instance.Save(SaveKeyUtility.CurrentZoneType, ZoneType.TimeTravel);

            GoTo(SceneName.City);
        }
        
        if (CurrentEra == EraType.Normal)
        {
            GoTo(SceneName.CityFuture);
        }
    }

    public void GoToBossDeer()
    {
        SoundManager.PlaySound(SoundResourceType.Teleport);

        BGMManager.PlayBGM_WARP();

        CinemachineBrainChanger.EnableCinemachineBrainOnTimeline();

        wormhole2.SetActive(true);

        GoTo(SceneName.CityFutureBossDeer);
    }

    float sliderMoveSpeed = 5f;

    public void GoTo(string sceneName)
    {
        // The time scale is zeroed, so LoadAsyncScene waits in real time; a scaled wait would
        // never finish.
        TimeScaleManager.ToZero();

        SaveDataManager.Instance.Save(SaveKeyUtility.TimeTraveled, true);


        animator.speed = 0f;

        if (DInputManager.Instance)
        {
            DInputManager.Instance.IsEnableInput = false;
        }

        UIManager.CanvasEnabled(false);

        IsTravering = true;

        StartCoroutine(LoadAsyncScene(sceneName));
    }

    IEnumerator LoadAsyncScene(string sceneName)
    {
        yield return new WaitForSecondsRealtime(7);
        SceneChanger.Load(sceneName);
    }
}
