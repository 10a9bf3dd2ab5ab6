// Part of the Unity stand-in (loading): ends due async operations once a frame, from the frame loop's late tasks.
namespace UnityEngine
{
    internal static class LoadingLoop
    {
        static bool s_hooked;

        // How many frames have run since the first async operation began.
        internal static int Tick;

        internal static void EnsureRunning()
        {
            if (s_hooked) return;
            s_hooked = true;
            PlayerLoop.LateFrameTasks += Update;
        }

        static void Update()
        {
            Tick++;
            AsyncOperation.UpdatePending();
        }
    }
}
