// Stand-in for the Unity engine's Input: a device that reports what the start program or a test
// feeds it (keys, mouse buttons, touches, the device's orientation). Presses held since the last
// frame count as "down" for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static partial class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_WasHeld = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Fed = new HashSet<KeyCode>();

        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;
        public static Vector3 mousePosition { get; set; }

        #region Feeding the device

        /// <summary>Holds or releases a key (or Mouse0-2) from the next frame on.</summary>
        public static void SetKey(KeyCode aKey, bool aHeld)
        {
            if (aHeld)
            {
                s_Fed.Add(aKey);
            }
            else
            {
                s_Fed.Remove(aKey);
            }
        }

        internal static void BeginFrame()
        {
            s_WasHeld.Clear();
            s_WasHeld.UnionWith(s_Held);
            s_Held.Clear();
            s_Held.UnionWith(s_Fed);
        }

        internal static void ResetState()
        {
            s_Held.Clear();
            s_WasHeld.Clear();
            s_Fed.Clear();
            deviceOrientation = DeviceOrientation.Portrait;
            mousePosition = Vector3.zero;
        }

        #endregion

        public static bool GetKeyDown(KeyCode aKey) { return s_Held.Contains(aKey) && !s_WasHeld.Contains(aKey); }
        public static bool GetKeyUp(KeyCode aKey) { return !s_Held.Contains(aKey) && s_WasHeld.Contains(aKey); }
        public static bool GetMouseButtonDown(int aButton) { return GetKeyDown(KeyCode.Mouse0 + aButton); }
    }
}
