// Stand-in for UnityEngine.Input: keys, buttons, axes and the mouse are set by the host or a test
// and take effect at the next engine frame, where the Down/Up edges are worked out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334, JoystickButton5 = 335,
        JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339
    }

    public static class Input
    {
        static readonly HashSet<string> s_Pending = new HashSet<string>(), s_Held = new HashSet<string>(), s_Previous = new HashSet<string>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Vector3 s_PendingMouse, s_Mouse;

        public static Vector3 mousePosition { get { return s_Mouse; } }
        public static bool anyKey { get { return s_Held.Count > 0; } }

        // ---- what the host or a test sets (for the next frame) ----

        public static void SetKey(KeyCode key, bool held) { Set("key:" + key, held); }
        public static void SetButton(string buttonName, bool held) { Set("button:" + buttonName, held); }
        public static void SetMouseButton(int button, bool held) { Set("mouse:" + button, held); }
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }
        public static void SetMousePosition(Vector3 position) { s_PendingMouse = position; }

        /// <summary>Releases everything.</summary>
        public static void ResetAll()
        {
            s_Pending.Clear(); s_Held.Clear(); s_Previous.Clear(); s_Axes.Clear();
            s_PendingMouse = s_Mouse = Vector3.zero;
        }

        static void Set(string id, bool held)
        {
            if (held) s_Pending.Add(id); else s_Pending.Remove(id);
        }

        internal static void NextFrame()
        {
            s_Previous.Clear();
            s_Previous.UnionWith(s_Held);
            s_Held.Clear();
            s_Held.UnionWith(s_Pending);
            s_Mouse = s_PendingMouse;
        }

        static bool Held(string id) { return s_Held.Contains(id); }
        static bool Down(string id) { return s_Held.Contains(id) && !s_Previous.Contains(id); }
        static bool Up(string id) { return !s_Held.Contains(id) && s_Previous.Contains(id); }

        static KeyCode Parse(string name)
        {
            name = name.Trim().ToLowerInvariant();
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
                case "esc": return KeyCode.Escape;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            KeyCode key;
            if (Enum.TryParse(name.Replace(" ", ""), true, out key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        /// <summary>
        /// Keys and mouse buttons are tracked separately here, so SetMouseButton(0, true) leaves
        /// GetKey(KeyCode.Mouse0) false, whereas in Unity both report the same button.
        /// </summary>
        public static bool GetKey(KeyCode key) { return Held("key:" + key); }
        public static bool GetKeyDown(KeyCode key) { return Down("key:" + key); }
        public static bool GetKeyUp(KeyCode key) { return Up("key:" + key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
        /// <summary>
        /// An unknown button name gives false in this stub, whereas Unity throws an
        /// ArgumentException for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return Held("button:" + buttonName); }
        public static bool GetButtonDown(string buttonName) { return Down("button:" + buttonName); }
        public static bool GetButtonUp(string buttonName) { return Up("button:" + buttonName); }
        public static bool GetMouseButton(int button) { return Held("mouse:" + button); }
        public static bool GetMouseButtonDown(int button) { return Down("mouse:" + button); }

        public static float GetAxis(string axisName)
        {
            float v;
            // An unknown axis gives 0 here, whereas Unity throws an ArgumentException, and the set
            // value is returned without the smoothing Unity applies to keyboard axes.
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

    }
}
