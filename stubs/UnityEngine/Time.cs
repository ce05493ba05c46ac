// Stand-in for Unity's UnityEngine.Time: frame clock advanced by Engine.Step, 1/60 s a frame times timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float frameLength = 1f / 60f;
        internal static double m_Time, m_Unscaled, m_FixedTime;
        internal static float m_Delta;
        internal static bool inFixed;
        public static float timeScale = 1f;
        // One fixed step a frame at timeScale 1 (Unity's default is 0.02 s; the stand-in keeps it in step with frames).
        public static float fixedDeltaTime = frameLength;
        public static int frameCount { get; internal set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : m_Delta;
        public static float unscaledDeltaTime => frameLength;
        public static float fixedUnscaledDeltaTime => frameLength;
        public static float time => (float)m_Time;
        public static float realtimeSinceStartup => (float)m_Unscaled;
    }
}
