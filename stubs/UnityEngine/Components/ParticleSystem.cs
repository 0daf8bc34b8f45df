// Stand-in for Unity's ParticleSystem: keeps whether it plays and how many particles it holds.
// No simulation: a non-looping system stops after its duration, and particles last until the
// system is no longer playing (or are cleared at once by StopEmittingAndClear).
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public class ParticleSystem : Component
    {
        float m_Time;

        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public bool loop { get; set; } = true;
        /// <summary>Seconds a non-looping system plays before it stops (Unity's default is 5).</summary>
        public float duration { get; set; } = 5f;

        public void Play(bool withChildren = true)
        {
            if (!isPlaying) m_Time = 0f;
            isPlaying = true;
            if (withChildren) foreach (var c in Children()) c.Play(false);
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            isPlaying = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) particleCount = 0;
            if (withChildren) foreach (var c in Children()) c.Stop(false, stopBehavior);
        }

        public void Emit(int count) { particleCount += count; }

        public bool IsAlive(bool withChildren = true)
        {
            if (isPlaying || particleCount > 0) return true;
            if (withChildren) foreach (var c in Children()) if (c.IsAlive(false)) return true;
            return false;
        }

        System.Collections.Generic.IEnumerable<ParticleSystem> Children()
        {
            foreach (var c in GetComponentsInChildren<ParticleSystem>(true)) if (c != this) yield return c;
        }

        // Called each frame by the engine while the object is active.
        void Update()
        {
            if (isPlaying)
            {
                m_Time += Time.deltaTime;
                if (!loop && m_Time >= duration) isPlaying = false;
            }
            if (!isPlaying) particleCount = 0;
        }
    }
}
