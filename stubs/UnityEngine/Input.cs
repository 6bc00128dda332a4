// Stand-in for the Unity engine: the keyboard, mouse and axis state that the host sets. A key or
// mouse button pressed is "down" for exactly that frame and held until it is released.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Key codes with the engine's values; the mouse buttons are Mouse0 to Mouse6.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Insert = 277, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The mouse position in pixels, from the bottom left of the screen; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(MouseKey(button));
        public static bool GetMouseButton(int button) => held.Contains(MouseKey(button));

        /// <summary>The value the host last set for the axis, 0 for one never set.</summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        // ---- host-facing ----

        /// <summary>Presses a key: down for this frame (if it was not held already), held until released.</summary>
        public static void PressKey(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        /// <summary>Releases a held key. Pressed and released before a frame runs, it is still down for that frame.</summary>
        public static void ReleaseKey(KeyCode key) => held.Remove(key);

        /// <summary>Presses (true) or releases (false) a mouse button: 0 left, 1 right, 2 middle.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed) PressKey(MouseKey(button));
            else ReleaseKey(MouseKey(button));
        }

        /// <summary>Sets an axis's value; it stays until set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Releases every key and button, zeroes the axes and puts the mouse at the origin.</summary>
        public static void Reset()
        {
            held.Clear();
            down.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        static KeyCode MouseKey(int button) => KeyCode.Mouse0 + button;

        /// <summary>Called by the frame loop at the end of each frame: a "down" lasts one frame.</summary>
        internal static void EndFrame() => down.Clear();
    }
}
