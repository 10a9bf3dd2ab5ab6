// Stand-in for Unity's UnityEngine.Application: paths, platform, and the frame-loop entry the host calls.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public sealed partial class Application
    {
        internal static readonly Stopwatch s_clock = Stopwatch.StartNew();
        internal static float s_frameClock;
        static string s_persistentDataPath;

        // The one member Unity doesn't have: runs one engine frame (Time, Start, FixedUpdate, Update, coroutines,
        // Invoke, LateUpdate, the loading part's late tasks, OnGUI, end-of-frame coroutines, destroys).
        public static void RunFrame(float deltaTime) { PlayerLoop.RunFrame(deltaTime); }

        // Sends OnApplicationQuit to every behaviour, then destroys every object (OnDisable/OnDestroy), as a closing player does.
        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            PlayerLoop.SendToAll("OnApplicationQuit");
            PlayerLoop.DestroyAll();
        }

        internal static bool isQuitting;

        public static bool isPlaying { get { return !isQuitting; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        // UNITY_PERSISTENT_DATA_PATH chooses the folder (tests and several players keep separate files);
        // by default a folder next to the binaries.
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                    Directory.CreateDirectory(p);
                    s_persistentDataPath = p;
                }
                return s_persistentDataPath;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(persistentDataPath, "Cache");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
}
