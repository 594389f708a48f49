// Stand-in for Unity's engine (UnityEngine): the game clock, moved on by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        // Unscaled time of all frames run so far.
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Moves only once per frame, unlike Unity's wall-clock value, which also moves within
            // a frame.
            realtimeSinceStartup += dt;
            // Not capped here, unlike Unity, which limits deltaTime to maximumDeltaTime.
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
        }
    }
}
