// Stand-in for the Unity engine: keyboard, mouse and the virtual axes and buttons, set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();
        static HashSet<KeyCode> releasing = new HashSet<KeyCode>();
        static Dictionary<string, float> moved = new Dictionary<string, float>();
        static Dictionary<string, KeyCode[]> axes = new Dictionary<string, KeyCode[]>();

        public static Vector3 mousePosition { get; private set; }
        public static string inputString { get; private set; } = "";

        // not Unity's: what the host does in place of a keyboard, a mouse and the input settings
        public static void Define(string axis, KeyCode positive, KeyCode negative) { axes[axis] = new[] { positive, negative }; }
        public static void Press(KeyCode key) { Hold(key); releasing.Add(key); }
        // as Unity's inputString, a key going down types backspace as '\b' and enter as '\n'
        public static void Hold(KeyCode key)
        {
            if (!held.Add(key)) return;
            down.Add(key);
            if (key == KeyCode.Backspace) inputString += "\b";
            if (key == KeyCode.Return) inputString += "\n";
        }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        public static void Move(string axis, float value) { float v; moved.TryGetValue(axis, out v); moved[axis] = v + value; }
        public static void SetMouse(float x, float y) { mousePosition = new Vector3(x, y, 0); }
        public static void Type(string text) { inputString += text; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            moved.Clear();
            inputString = "";
            foreach (KeyCode k in releasing) Release(k);
            releasing.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); releasing.Clear(); moved.Clear();
            mousePosition = Vector3.zero;
            inputString = "";
        }

        /// <summary>
        /// This gives the raw -1, 0 or 1 of the held keys at once, while Unity smooths keyboard
        /// axes. A name that is not defined gives 0 here, while Unity throws.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            if (moved.TryGetValue(axisName, out v)) return v;
            KeyCode[] keys;
            if (!axes.TryGetValue(axisName, out keys)) return 0;
            return (held.Contains(keys[0]) ? 1 : 0) - (held.Contains(keys[1]) ? 1 : 0);
        }

        static KeyCode Button(string name)
        {
            KeyCode[] keys;
            return axes.TryGetValue(name, out keys) ? keys[0] : KeyCode.None;
        }

        /// <summary>
        /// A button that is not defined reads false here, while Unity throws.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.Contains(Button(buttonName)); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(Button(buttonName)); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKey(string name) { return held.Contains(Key(name)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static KeyCode Key(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            KeyCode k;
            return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
        }
    }
}
