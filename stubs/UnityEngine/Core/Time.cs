// Stand-in for the Unity engine: Time, a fixed unscaled step of 1/60 s per frame. Not Unity's code.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 60f;
        internal static double timeExact, unscaledExact;
        static float s_TimeScale = 1f;

        public static float deltaTime { get; private set; } = Step;
        public static float time => (float)timeExact;
        public static float unscaledTime => (float)unscaledExact;
        /// <summary>
        /// This counts simulated unscaled steps, not wall-clock time as in Unity, so it advances
        /// exactly 1/60 s per frame however long a frame really takes.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledExact;
        public static int frameCount { get; private set; }
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0f ? 0f : value; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = Step * s_TimeScale;
            timeExact += deltaTime;
            unscaledExact += Step;
        }

        internal static void Reset()
        {
            timeExact = unscaledExact = 0;
            s_TimeScale = 1f;
            deltaTime = Step;
            frameCount = 0;
        }
    }
}
