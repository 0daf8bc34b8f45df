using Cinemachine;
using UnityEngine;

/// <summary>
/// Switches the Cinemachine brain of the main camera between game play and timelines.
/// Timelines play while the time scale is zero, so during one the brain runs on unscaled time.
/// </summary>
public static class CinemachineBrainChanger
{
    static CinemachineBrain Brain
    {
        get
        {
            Camera camera = Camera.main;
            return camera ? camera.GetComponent<CinemachineBrain>() : null;
        }
    }

    /// <summary>
    /// Before a timeline plays: the brain is on and ignores the time scale, so the timeline's
    /// cameras and blends move while the game is stopped.
    /// </summary>
    public static void EnableCinemachineBrainOnTimeline()
    {
        CinemachineBrain brain = Brain;
        if (!brain) return;

        brain.m_IgnoreTimeScale = true;
        brain.enabled = true;
    }

    /// <summary>
    /// After a timeline: the brain follows game time again.
    /// </summary>
    public static void DisableCinemachineBrainOnTimeline()
    {
        CinemachineBrain brain = Brain;
        if (!brain) return;

        brain.m_IgnoreTimeScale = false;
    }

    /// <summary>
    /// Makes sure the brain drives the camera, whenever the camera target, distance or shake
    /// changes.
    /// </summary>
    public static void EnableCinemachineBrain()
    {
        CinemachineBrain brain = Brain;
        if (!brain) return;

        brain.enabled = true;
    }
}
