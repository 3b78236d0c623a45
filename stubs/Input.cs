// Part of the engine stand-in (not the engine's code): keys, mouse buttons, axes and the cursor,
// fed by the host, written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The keys that src/ names, with the engine's numeric values.</summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>The engine's name of a key: "a", "1", "[1]", "space", "left shift", "mouse 0" …</summary>
        public static string NameOf(KeyCode key)
        {
            string n = key.ToString();
            if (key >= KeyCode.A && key <= KeyCode.Z) return n.ToLowerInvariant();
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return n.Substring(5);
            if (key >= KeyCode.Keypad0 && key <= KeyCode.Keypad9) return "[" + n.Substring(6) + "]";
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return "mouse " + n.Substring(5);
            if (key == KeyCode.KeypadEnter) return "enter";
            if (key == KeyCode.None) return "";
            n = n.Replace("Control", "Ctrl");
            return n.StartsWith("Left") || n.StartsWith("Right")
                ? (n.StartsWith("Left") ? "left " + n.Substring(4) : "right " + n.Substring(5)).ToLowerInvariant()
                : n.ToLowerInvariant();
        }

        /// <summary>Every key name the engine knows.</summary>
        public static readonly HashSet<string> KeyNames = new HashSet<string>(
            Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>().Where(k => k != KeyCode.None).Select(NameOf));

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            down.Clear();
            axes.Clear();
        }

        internal static void Set(string key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        /// <summary>A name the engine doesn't know reads as not pressed.</summary>
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKey(KeyCode key) => key != KeyCode.None && held.Contains(NameOf(key));
        /// <summary>
        /// Unity throws an ArgumentException for a key name it does not know; here GetKey and
        /// GetKeyDown just give false.
        /// </summary>
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && down.Contains(NameOf(key));
        public static bool GetMouseButton(int button) => held.Contains("mouse " + button);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
        /// <summary>
        /// An axis reads 0 unless the host set it for this frame, and an unknown name also gives 0;
        /// Unity throws for an axis that is not set up and smooths keyboard axes over several
        /// frames.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }
}
