/*
 * Checks two engine-level helpers. UpdateManager calls UpdateMe on registered objects in their
 * order value, skips inactive ones and stops after ClearList. TimeScaleManager's pause and resume
 * set the time scale and vibrate the active input device.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineJoinTests : GameTest
{
    class Ticker : UpdateFromEx
    {
        public List<string> Log;
        /// <summary>
        /// The order comes from the object's name, not from when it was made, so "first" gets 1 and
        /// "second" gets 2.
        /// </summary>
        public void Awake() { order = name == "first" ? 1 : 2; }
        public override void UpdateMe() { Log.Add(name); }
    }

    [Fact]
    public void UpdateManagerCallsUpdateMeInOrderUntilCleared()
    {
        var log = new List<string>();
        var manager = new GameObject("UpdateManager").AddComponent<UpdateManager>();
        // "second" is made before "first", so the logged order shows sorting by order rather than
        // by creation.
        foreach (var n in new[] { "second", "first" })
            new GameObject(n).AddComponent<Ticker>().Log = log;
        Engine.Frame();
        Assert.Equal(new[] { "first", "second" }, log);

        GameObject.Find("first").SetActive(false);
        Engine.Frame();
        // With "first" inactive, only "second" is called.
        Assert.Equal(new[] { "first", "second", "second" }, log);

        manager.ClearList();
        Engine.Frame();
        // After ClearList no UpdateMe runs, so the log stays at three entries.
        Assert.Equal(3, log.Count);
    }

    [Fact]
    public void J13_TimeScaleManagerPausesAndResumes()
    {
        TimeScaleManager.ToZero();
        Assert.Equal(0f, Time.timeScale);
        TimeScaleManager.ToOne();
        Assert.Equal(1f, Time.timeScale);
        // The pause and the resume together vibrate the active device twice.
        Assert.Equal(2, InControl.InputManager.ActiveDevice.VibrateCount);
    }
}
