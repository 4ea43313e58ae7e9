// Stand-in for UnityEngine.Input (no engine here): empty unless a test queues input (stand-in API: SetTouches, PressKey), applied at the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
        public float radius { get; set; }
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static Touch[] s_QueuedTouches;
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool down)> s_KeyQueue = new List<(KeyCode, bool)>();
        static readonly List<(KeyCode key, bool down)> s_KeyQueueNext = new List<(KeyCode, bool)>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Vector3 s_MousePosition;
        static Vector2 s_MouseScroll, s_QueuedScroll;

        public static Touch[] touches => (Touch[])s_Touches.Clone();

        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

        // ---- stand-in API (queued now, seen during the next frame) ----
        // Touches for the next frame only (then none).
        public static void SetTouches(params Touch[] touches) { s_QueuedTouches = touches ?? new Touch[0]; }
        // A key pressed in the next frame (GetKeyDown, GetKey) and released in the frame after (GetKeyUp).
        public static void PressKey(KeyCode key) { s_KeyQueue.Add((key, true)); s_KeyQueueNext.Add((key, false)); }

        internal static void BeginFrame()
        {
            // A touch lasts only for the frame after SetTouches. Unity reports a finger that is
            // still down in every frame, as Moved or Stationary, but here a held touch must be
            // queued again before each frame.
            s_Touches = s_QueuedTouches ?? new Touch[0];
            s_QueuedTouches = null;
            s_MouseScroll = s_QueuedScroll;
            s_QueuedScroll = default;
            foreach (var (key, down) in s_KeyQueue)
            {
                if (down) { if (s_Held.Add(key)) s_Down.Add(key); }
                else if (s_Held.Remove(key)) s_Up.Add(key);
            }
            s_KeyQueue.Clear();
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_Touches = new Touch[0];
            s_MouseScroll = default;
            s_KeyQueue.AddRange(s_KeyQueueNext);
            s_KeyQueueNext.Clear();
        }

        internal static void ResetAll()
        {
            s_Touches = new Touch[0]; s_QueuedTouches = null;
            s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_KeyQueue.Clear(); s_KeyQueueNext.Clear(); s_Axes.Clear();
            s_MousePosition = default; s_MouseScroll = default; s_QueuedScroll = default;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, LeftCommand = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }
}
