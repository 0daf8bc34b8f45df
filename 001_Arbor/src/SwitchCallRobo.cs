/*
 * Shows the robo if its save flag is set. Otherwise it polls once a second until every switch in
 * Switches is pressed, then saves the flag and plays the robo timeline.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchCallRobo : UpdateFromEx
{
    [SerializeField] GameObject robo;
    [SerializeField] private List<Switch> Switches;

    float timeleft;

    bool FinishedTimeline;
    void Start()
    {
        FinishedTimeline = SaveDataManager.Instance.Load(SaveKeyUtility.Robo, false);
        RoboSpawn(FinishedTimeline);
        FinishedTimeline = false;
    }

    public override void UpdateMe()
    {
        if (FinishedTimeline) return;

        timeleft -= Time.deltaTime;

        if (timeleft > 0) return;
        timeleft = 1;

        foreach (var s in Switches)
        {
            // Any unpressed switch ends this pass; an empty list starts the timeline on the first
            // pass.
            if (!s.IsPressed) return;
        }

        RoboTimelineStart();
    }

    public void RoboTimelineStart()
    {
        FinishedTimeline = true;
        SaveDataManager.Instance.Save(SaveKeyUtility.Robo, true);
        CityTimelineManager.Instance.PlayTimeline(PlayableType.Robo);
    }

    public void RoboSpawn(bool spawn)
    {
        robo.SetActive(spawn);
    }
}
