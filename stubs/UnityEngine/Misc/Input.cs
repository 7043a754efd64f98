// Stand-in for the Unity engine: Input, Touch, TouchPhase and KeyCode. No device here: tests and the host hand in
// input with the non-Unity Simulate* methods; Host.Frame calls Input.EndFrame() after each frame, which drops
// that frame's touches and key presses.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        Mouse0 = 323
    }

    public static class Input
    {
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_ReleaseAtEnd = new HashSet<KeyCode>();
        static Vector3 s_MousePosition;

        public static int touchCount => s_Touches.Count;
        public static Touch GetTouch(int index) => s_Touches[index];

        public static Vector3 mousePosition => s_MousePosition;
        public static bool GetMouseButton(int button) => s_Held.Contains(KeyCode.Mouse0 + button);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

        // ---- non-Unity: input handed in by tests and the host ----

        // A key press lasting one frame: GetKeyDown (GetMouseButton for Mouse0) is true during the next frame.
        public static void SimulateKeyDown(KeyCode key)
        {
            s_Held.Add(key);
            s_Down.Add(key);
            s_ReleaseAtEnd.Add(key);
        }

        // A tap at a screen point: phase Began, for the next frame.
        public static void SimulateTouch(Vector2 position, TouchPhase phase = TouchPhase.Began, int fingerId = 0)
        {
            s_Touches.Add(new Touch { fingerId = fingerId, position = position, rawPosition = position, phase = phase, tapCount = 1 });
        }

        // Called by Host.Frame at the end of every frame.
        internal static void EndFrame()
        {
            s_Touches.Clear();
            s_Down.Clear();
            foreach (KeyCode key in s_ReleaseAtEnd) s_Held.Remove(key);
            s_ReleaseAtEnd.Clear();
        }
    }
}
