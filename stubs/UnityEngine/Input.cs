// Stands in for the Unity 4 engine (UnityEngine.dll): Input (mouse, touches, keys), fed by the host through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    /// <summary>
    /// Unity's Touch also exposes fingerId, deltaPosition and tapCount, but this stub exposes only
    /// position and phase.
    /// </summary>
    public struct Touch
    {
        internal int m_FingerId;
        internal Vector2 m_Position;
        internal TouchPhase m_Phase;
        public Vector2 position { get { return m_Position; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public static class Input
    {
        internal static Vector3 m_mouse;
        internal static float m_scroll;
        internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static Vector3[] pressAt = new Vector3[3];
        internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static List<Touch> m_touches = new List<Touch>();

        public static Vector3 mousePosition { get { return m_mouse; } }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && held[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && down[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && up[button]; }
        public static int touchCount { get { return m_touches.Count; } }
        public static Touch GetTouch(int index) { return m_touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
        public static bool anyKey { get { return keysHeld.Count > 0 || held[0] || held[1] || held[2] || m_touches.Count > 0; } }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || down[0] || down[1] || down[2]; } }
        /// <summary>
        /// Any axis name but the scroll wheel gives 0 here, while in Unity the configured axes such
        /// as Horizontal or Mouse X follow the input.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? m_scroll : 0f; }

        static KeyCode Key(string name)
        {
            KeyCode k;
            if (name.Length == 1) name = name.ToUpperInvariant();
            if (name == "escape") return KeyCode.Escape;
            // An unknown key name gives KeyCode.None here, and so false, unlike Unity, which
            // throws an ArgumentException.
            return Enum.TryParse(name.Replace(" ", ""), true, out k) ? k : KeyCode.None;
        }

        internal static void Reset()
        {
            m_mouse = Vector3.zero; m_scroll = 0f;
            for (int i = 0; i < 3; i++) { held[i] = down[i] = up[i] = false; pressAt[i] = Vector3.zero; }
            keysHeld.Clear(); keysDown.Clear(); m_touches.Clear();
        }

        // After a frame: Down/Up states end, ended touches go, moved ones become stationary.
        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keysDown.Clear();
            m_scroll = 0f;
            m_touches.RemoveAll(t => t.m_Phase == TouchPhase.Ended || t.m_Phase == TouchPhase.Canceled);
            for (int i = 0; i < m_touches.Count; i++)
            {
                Touch t = m_touches[i];
                t.m_Phase = TouchPhase.Stationary;
                m_touches[i] = t;
            }
        }

        internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            int i = m_touches.FindIndex(t => t.m_FingerId == fingerId);
            Touch touch = i >= 0 ? m_touches[i] : new Touch { m_FingerId = fingerId };
            touch.m_Position = position;
            touch.m_Phase = phase;
            if (i >= 0) m_touches[i] = touch; else m_touches.Add(touch);
        }
    }

}
