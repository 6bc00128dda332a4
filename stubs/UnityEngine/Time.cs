// Stand-in for the Unity engine: time advances by a fixed step each frame; no wall clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledTimeD;
        static float scale = 1f;

        /// <summary>Real seconds a frame lasts; the host sets it (1/60 s by default).</summary>
        public static float frameStep = 1f / 60f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)timeD;
        public static double timeAsDouble => timeD;
        public static float unscaledTime => (float)unscaledTimeD;
        public static double unscaledTimeAsDouble => unscaledTimeD;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => scale;
            set => scale = value < 0f ? 0f : value;
        }
    }
}
