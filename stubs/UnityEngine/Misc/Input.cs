// Stand-in for the Unity engine: Input, Touch, TouchPhase and KeyCode. No device here: tests and the host hand in
// input with the non-Unity Simulate* methods; Host.Frame calls Input.EndFrame() after each frame, which drops
// that frame's touches and key/button down/up edges.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum TouchType
    {
        Direct = 0,
        Indirect = 1,
        Stylus = 2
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
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        End = 279,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static class Input
    {
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_ReleaseAtEnd = new HashSet<KeyCode>();
        static Vector3 s_MousePosition;

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported => true;
        public static bool mousePresent => true;

        public static int touchCount => s_Touches.Count;
        public static Touch[] touches => s_Touches.ToArray();
        public static Touch GetTouch(int index) => s_Touches[index];

        public static Vector3 mousePosition => s_MousePosition;
        public static bool GetMouseButton(int button) => s_Held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => s_Down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => s_Up.Contains(KeyCode.Mouse0 + button);

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool anyKey => s_Held.Count > 0;
        public static bool anyKeyDown => s_Down.Count > 0;

        // ---- non-Unity: input handed in by tests and the host ----

        // A key press lasting one frame: GetKeyDown and GetKey are true during the next frame, GetKeyUp the frame after.
        public static void SimulateKeyDown(KeyCode key)
        {
            s_Held.Add(key);
            s_Down.Add(key);
            s_ReleaseAtEnd.Add(key);
        }

        // Holds a key (GetKeyDown true for one frame) until SimulateKeyUp.
        public static void SimulateKeyHold(KeyCode key)
        {
            if (s_Held.Add(key)) s_Down.Add(key);
        }

        public static void SimulateKeyUp(KeyCode key)
        {
            if (s_Held.Remove(key)) s_Up.Add(key);
        }

        // Moves the mouse; `down` is the state of the left button (its down/up edge lasts one frame).
        public static void SimulateMouse(Vector3 position, bool down)
        {
            s_MousePosition = position;
            if (down) SimulateKeyHold(KeyCode.Mouse0);
            else SimulateKeyUp(KeyCode.Mouse0);
        }

        // A touch seen during the next frame only (hand in Began, then Moved/Stationary, then Ended on later frames).
        public static void SimulateTouch(Touch touch)
        {
            s_Touches.Add(touch);
        }

        // A tap at a screen point: phase Began, for the next frame.
        public static void SimulateTouch(Vector2 position, TouchPhase phase = TouchPhase.Began, int fingerId = 0)
        {
            s_Touches.Add(new Touch { fingerId = fingerId, position = position, rawPosition = position, phase = phase, tapCount = 1 });
        }

        // Forgets all input (for tests).
        public static void ResetInput()
        {
            s_Touches.Clear();
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_ReleaseAtEnd.Clear();
            s_MousePosition = Vector3.zero;
        }

        // Called by Host.Frame at the end of every frame.
        internal static void EndFrame()
        {
            s_Touches.Clear();
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyCode key in s_ReleaseAtEnd)
                if (s_Held.Remove(key)) s_Up.Add(key);
            s_ReleaseAtEnd.Clear();
        }
    }
}
