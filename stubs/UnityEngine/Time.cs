// Stand-in for UnityEngine.Time, Input and KeyCode (Unity can't be had here); only the members src/ calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_UnscaledTime;
        internal static float s_Delta, s_UnscaledDelta, s_TimeScale = 1f;
        internal static int s_FrameCount;
        internal static void Reset() { s_Time = s_UnscaledTime = 0; s_Delta = s_UnscaledDelta = 0; s_TimeScale = 1f; s_FrameCount = 0; }

        public static float time => (float)s_Time;
        public static float deltaTime => s_Delta;
        public static int frameCount => s_FrameCount;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0 ? 0 : value; }
    }

    public static class Input
    {
        internal static Vector3 s_MousePosition;
        internal static bool s_MouseDown, s_MouseHeld, s_MouseUp;
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static void EndFrame() { s_MouseDown = s_MouseUp = false; s_Keys.Clear(); }
        internal static void Reset() { EndFrame(); s_MouseHeld = false; s_MousePosition = Vector3.zero; }

        public static Vector3 mousePosition => s_MousePosition;
        /// <summary>
        /// Only button 0 is tracked in this stub, so other buttons always read false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && (s_MouseHeld || s_MouseDown);
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 ? s_MouseDown : s_Keys.Contains(key);
        /// <summary>
        /// The same key set serves both calls in this stub, so a key reads as released in its press
        /// frame, unlike Unity.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 ? s_MouseUp : s_Keys.Contains(key);
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }
}
