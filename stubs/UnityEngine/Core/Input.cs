// Stand-in for Unity's UnityEngine.Input and Screen: held values (no device); a host may set them.
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] s_held = new bool[3];
        static readonly int[] s_changed = new int[3];

        public static Vector3 mousePosition { get; set; }
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_held[button]; }
        public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && s_changed[button] == Time.frameCount; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !s_held[button] && s_changed[button] == Time.frameCount; }

        // The host's finger: presses or releases a button between frames; the next frame sees it go down or up.
        public static void SetMouseButton(int button, bool held)
        {
            if (s_held[button] == held) return;
            s_held[button] = held;
            s_changed[button] = Time.frameCount + 1;
        }
    }


    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public sealed class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}
