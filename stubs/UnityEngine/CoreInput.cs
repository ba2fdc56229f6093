// Stand-in for Unity's engine core (UnityEngine): Input (touches, mouse, keys) fed by the host, Touch, TouchPhase, KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum TouchType
    {
        Direct,
        Indirect,
        Stylus
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
        public float pressure { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        RightCommand = 309,
        RightApple = 309,
        LeftCommand = 310,
        LeftApple = 310,
        LeftWindows = 311,
        RightWindows = 312,
        AltGr = 313,
        Help = 315,
        Print = 316,
        SysReq = 317,
        Break = 318,
        Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        // Host-fed state, applied at the start of the next Engine.Step.
        static bool s_HasPendingTouch;
        static Touch s_PendingTouch;
        static bool s_ClearTouch;
        static Vector2? s_PendingMouse;
        static bool s_PendingMouseDown;
        static bool s_HasPendingMouse;
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();

        // This frame's state.
        static readonly List<Touch> s_Touches = new List<Touch>();
        static Vector3 s_MousePosition;
        static readonly bool[] s_Mouse = new bool[3];
        static readonly bool[] s_MousePrev = new bool[3];
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported { get { return true; } }
        public static bool mousePresent { get { return false; } }
        public static bool compensateSensors { get; set; } = true;
        public static Vector3 acceleration { get { return new Vector3(0f, -1f, 0f); } }

        // ---- host setters (not Unity API) ----

        // One finger (id 0) at screen pixels, in that phase, for the next frame; Began/Moved become Stationary after it, Ended/Canceled lift the finger.
        public static void SetTouch(Vector2 pos, TouchPhase phase)
        {
            s_HasPendingTouch = true;
            s_ClearTouch = false;
            s_PendingTouch = new Touch { fingerId = 0, position = pos, rawPosition = pos, phase = phase, tapCount = 1 };
        }

        public static void ClearTouch()
        {
            s_HasPendingTouch = false;
            s_ClearTouch = true;
        }

        // Mouse position (screen pixels) and left button state from the next frame on.
        public static void SetMouse(Vector2 pos, bool down)
        {
            s_PendingMouse = pos;
            s_PendingMouseDown = down;
            s_HasPendingMouse = true;
        }

        // The key is down (GetKeyDown and GetKey) during the next frame only; GetKeyUp the frame after.
        public static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }

        internal static void Reset()
        {
            s_HasPendingTouch = false;
            s_ClearTouch = false;
            s_HasPendingMouse = false;
            s_PendingMouse = null;
            s_PendingKeys.Clear();
            s_Touches.Clear();
            s_MousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++) s_Mouse[i] = s_MousePrev[i] = false;
            s_KeysDown.Clear();
            s_KeysHeld.Clear();
            s_KeysUp.Clear();
        }

        internal static void BeginFrame()
        {
            Array.Copy(s_Mouse, s_MousePrev, 3);
            s_KeysUp.Clear();
            foreach (KeyCode k in s_KeysHeld) s_KeysUp.Add(k);
            s_KeysHeld.Clear();
            s_KeysDown.Clear();
            foreach (KeyCode k in s_PendingKeys)
            {
                s_KeysDown.Add(k);
                s_KeysHeld.Add(k);
                s_KeysUp.Remove(k);
            }
            s_PendingKeys.Clear();

            AgeTouch();
            if (s_ClearTouch)
            {
                s_Touches.Clear();
                s_ClearTouch = false;
                if (simulateMouseWithTouches) s_Mouse[0] = false;
            }
            if (s_HasPendingTouch)
            {
                Touch t = s_PendingTouch;
                Vector2 previous = s_Touches.Count > 0 ? s_Touches[0].position : t.position;
                t.deltaPosition = t.phase == TouchPhase.Began ? Vector2.zero : t.position - previous;
                t.deltaTime = Time.unscaledDeltaTime;
                s_Touches.Clear();
                s_Touches.Add(t);
                s_HasPendingTouch = false;
                if (simulateMouseWithTouches)
                {
                    s_MousePosition = t.position;
                    s_Mouse[0] = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
                }
            }
            if (s_HasPendingMouse)
            {
                s_MousePosition = s_PendingMouse.Value;
                s_Mouse[0] = s_PendingMouseDown;
                s_HasPendingMouse = false;
            }
        }

        internal static void EndFrame()
        {
        }

        // Last frame's Began/Moved finger is Stationary now; an Ended/Canceled one is lifted.
        static void AgeTouch()
        {
            if (s_Touches.Count == 0) return;
            Touch t = s_Touches[0];
            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                s_Touches.Clear();
                return;
            }
            t.phase = TouchPhase.Stationary;
            t.deltaPosition = Vector2.zero;
            s_Touches[0] = t;
        }

        // ---- Unity API ----

        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Count) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }

        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_Mouse[button] && !s_MousePrev[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !s_Mouse[button] && s_MousePrev[button]; }

        public static bool GetKeyDown(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return GetMouseButtonDown(key - KeyCode.Mouse0);
            return s_KeysDown.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return GetMouseButton(key - KeyCode.Mouse0);
            return s_KeysHeld.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return GetMouseButtonUp(key - KeyCode.Mouse0);
            return s_KeysUp.Contains(key);
        }

        static KeyCode Parse(string name)
        {
            KeyCode k;
            if (name == null) return KeyCode.None;
            string n = name.Trim();
            if (n.Length == 1 && char.IsLetter(n[0])) return (KeyCode)char.ToLowerInvariant(n[0]);
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (n == "space") return KeyCode.Space;
            if (n == "escape") return KeyCode.Escape;
            if (n == "return" || n == "enter") return KeyCode.Return;
            return Enum.TryParse(n.Replace(" ", ""), true, out k) ? k : KeyCode.None;
        }

        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }

        public static bool anyKey { get { return s_KeysHeld.Count > 0 || s_Mouse[0] || s_Mouse[1] || s_Mouse[2]; } }
        public static bool anyKeyDown { get { return s_KeysDown.Count > 0 || GetMouseButtonDown(0) || GetMouseButtonDown(1) || GetMouseButtonDown(2); } }

        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static void ResetInputAxes() { }
    }
}
