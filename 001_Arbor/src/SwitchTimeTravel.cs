/*
 * Opens the time-travel portal once both the deer and dog switches are down. Once a second it
 * colours each switch's cables with the on or off material. When both switches are pressed, it
 * saves the opened flag, waits half a real-time second, then plays the timeline and shows the
 * portal. In the Future era, or after a saved opening, Start opens the portal at once without the
 * timeline.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchTimeTravel : UpdateFromExSerialized
{
    [SerializeField] Switch switch_Deer;
    [SerializeField] Switch switch_Dog;

    float timeleft;

    [SerializeField] GameObject portal;
    [SerializeField] List<MeshRenderer> Cable_Deer;
    [SerializeField] List<MeshRenderer> Cable_Dog;

    [SerializeField] Material on;
    [SerializeField] Material off;

    bool FinishedTimeline;
    void Start()
    {
        if(EraManager.CurrentEra == EraType.Future || SaveDataManager.Instance.Load(SaveKeyUtility.TimeTravelOpened, false))
        OpenSimple();
    }

    public override void UpdateMe()
    {
        if (FinishedTimeline) return;

        timeleft -= Time.deltaTime;
        if (timeleft > 0) return;
        timeleft = 1;

        foreach (var c in Cable_Dog)
        {
            if (switch_Dog.IsPressed)
            {
                c.material = on;
            }
            else
            {
                c.material = off;
            }
        }
        foreach (var c in Cable_Deer)
        {
            if (switch_Deer.IsPressed)
            {
                c.material = on;
            }
            else
            {
                c.material = off;
            }
        }


        if (switch_Deer.IsPressed && switch_Dog.IsPressed)
        {
            StartCoroutine(PortalOpen());
        }
    }

    IEnumerator PortalOpen()
    {
        // Set before the wait so the next UpdateMe passes do not start this coroutine again.
        FinishedTimeline = true;
        SaveDataManager.Instance.Save(SaveKeyUtility.TimeTravelOpened, true);
        // Real-time wait, not scaled by Time.timeScale.
        yield return new WaitForSecondsRealtime(0.5f);
        CityTimelineManager.Instance.PlayTimeline(PlayableType.TimeTravel);
        portal.SetActive(true);
    }

    void OpenSimple()
    {
        portal.SetActive(true);
        FinishedTimeline = true;


        foreach (var c in Cable_Dog)
        {
            c.material = on;
        }
        foreach (var c in Cable_Deer)
        {
            c.material = on;
        }

        // Snaps both switches down so they show as pressed.
        switch_Deer.AlreadyPressed();
        switch_Dog.AlreadyPressed();
    }
}
