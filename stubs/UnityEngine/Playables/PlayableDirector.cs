// Stand-in for Unity's PlayableDirector (Timeline): no tracks are played, but time runs. While
// playing, time advances each frame; at the end (time >= duration) it stops and raises `stopped`,
// as the engine does at a timeline's end.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1 }

    public class PlayableDirector : Behaviour
    {
        public event Action<PlayableDirector> stopped;

        public double time { get; set; }
        /// <summary>The timeline's length in seconds; the host sets it as the asset would.</summary>
        public double duration { get; set; }
        public PlayState state { get; private set; }

        public void Play() { state = PlayState.Playing; }
        public void Pause() { state = PlayState.Paused; }
        public void Resume() { state = PlayState.Playing; }

        /// <summary>Stops, rewinds and raises `stopped`.</summary>
        public void Stop()
        {
            state = PlayState.Paused;
            time = 0;
            stopped?.Invoke(this);
        }

        // Called each frame by the engine while enabled and active; unscaled time, as this game runs
        // its timelines with timeScale at 0.
        void Update()
        {
            if (state != PlayState.Playing) return;
            time += Time.unscaledDeltaTime;
            if (time >= duration) Stop();
        }
    }
}
