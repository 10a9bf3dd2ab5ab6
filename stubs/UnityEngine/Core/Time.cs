// Stand-in for Unity's UnityEngine.Time: the clock advanced by Application.RunFrame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        // Time.time when the last scene load ended (set by SceneManagement).
        internal static float levelLoadTime;

        // Real seconds since the engine started, never behind the frame time the host has fed in.
        public static float realtimeSinceStartup
        {
            get { return System.Math.Max((float)Application.s_clock.Elapsed.TotalSeconds, Application.s_frameClock); }
        }
    }
}
