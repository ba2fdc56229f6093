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

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        K = 107, Q = 113, W = 119
    }

    public static class Input
    {
        // Host-fed state, applied at the start of the next Engine.Step.
        static bool s_HasPendingTouch;
        static Touch s_PendingTouch;
        static bool s_ClearTouch;
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();

        // This frame's state.
        static readonly List<Touch> s_Touches = new List<Touch>();
        static Vector3 s_MousePosition;
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        // ---- host setters (not Unity API) ----

        // One finger (id 0) at screen pixels, in that phase, for the next frame; Began/Moved become Stationary after it, Ended/Canceled lift the finger.
        public static void SetTouch(Vector2 pos, TouchPhase phase)
        {
            s_HasPendingTouch = true;
            s_ClearTouch = false;
            s_PendingTouch = new Touch { position = pos, phase = phase };
        }

        public static void ClearTouch()
        {
            s_HasPendingTouch = false;
            s_ClearTouch = true;
        }

        // The key is down (GetKeyDown) during the next frame only.
        public static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }

        internal static void Reset()
        {
            s_HasPendingTouch = false;
            s_ClearTouch = false;
            s_PendingKeys.Clear();
            s_Touches.Clear();
            s_MousePosition = Vector3.zero;
            s_KeysDown.Clear();
        }

        internal static void BeginFrame()
        {
            s_KeysDown.Clear();
            foreach (KeyCode k in s_PendingKeys) s_KeysDown.Add(k);
            s_PendingKeys.Clear();

            AgeTouch();
            if (s_ClearTouch)
            {
                s_Touches.Clear();
                s_ClearTouch = false;
            }
            if (s_HasPendingTouch)
            {
                Touch t = s_PendingTouch;
                s_Touches.Clear();
                s_Touches.Add(t);
                s_HasPendingTouch = false;
                // A touch is also the mouse, as on Unity's phones.
                s_MousePosition = t.position;
            }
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
            s_Touches[0] = t;
        }

        // ---- Unity API ----

        public static int touchCount { get { return s_Touches.Count; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Count) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_KeysDown.Contains(key);
        }
    }
}
