// Stand-in for UnityEngine.Time (no engine here): a fixed step per frame (EngineLoop.FrameDeltaTime) so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_UnscaledTime, s_FixedTime, s_LevelLoadTime;
        static int s_FrameCount;
        static float s_TimeScale = 1f;

        public static float deltaTime => EngineLoop.FrameDeltaTime * s_TimeScale;
        public static float unscaledDeltaTime => EngineLoop.FrameDeltaTime;
        public static float time => s_Time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => s_FrameCount;

        internal static void Advance()
        {
            s_Time += deltaTime;
            s_UnscaledTime += unscaledDeltaTime;
            // Fixed time simply tracks frame time here, whereas Unity's fixedTime advances only in
            // whole fixedDeltaTime steps.
            s_FixedTime = s_Time;
            s_FrameCount++;
        }

        internal static void MarkLevelLoad() => s_LevelLoadTime = s_Time;

        internal static void ResetAll()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_LevelLoadTime = 0f;
            s_FrameCount = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
