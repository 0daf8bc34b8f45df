// Stand-in for UnityEngine.Time: each engine frame lasts a fixed time, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static bool s_InFixedUpdate;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        /// <summary>
        /// Set by the engine here, not read from a real clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
