// Stand-in for the engine (UnityEngine.Input): keys, mouse buttons and curTouches the host sets for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // what the host queued for the coming frame
        internal static readonly List<KeyCode> nextDown = new List<KeyCode>();
        internal static readonly List<int> nextMouseDown = new List<int>();
        internal static readonly List<Touch> nextTouches = new List<Touch>();
        internal static Vector3? nextMouse;

        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
        static readonly List<Touch> curTouches = new List<Touch>();
        static readonly List<Touch> endingTouches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return curTouches.Count; } }

        /// <summary>
        /// GetKey and GetMouseButton are true only in the frame of the press, because EndFrame
        /// clears the held state. In Unity they stay true for every frame the key or button is held
        /// down.
        /// </summary>
        public static bool GetKey(KeyCode key) { return KeyMouse(key, mHeld) ?? held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return KeyMouse(key, mDown) ?? down.Contains(key); }
        static bool? KeyMouse(KeyCode key, bool[] state)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return state[key - KeyCode.Mouse0];
            return null;
        }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && mHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && mDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && mUp[button]; }

        // a press lasts one frame: down (and held) this frame, up the next
        internal static void BeginFrame()
        {
            if (nextMouse.HasValue) { mousePosition = nextMouse.Value; nextMouse = null; }
            foreach (var k in nextDown) { down.Add(k); held.Add(k); }
            nextDown.Clear();
            foreach (var b in nextMouseDown) { mDown[b] = true; mHeld[b] = true; }
            nextMouseDown.Clear();
            curTouches.AddRange(endingTouches);
            endingTouches.Clear();
            foreach (var t in nextTouches) curTouches.Add(t);
            nextTouches.Clear();
        }
        internal static void EndFrame()
        {
            up.Clear();
            foreach (var k in down) up.Add(k);
            held.Clear();
            down.Clear();
            for (int i = 0; i < 3; i++) { mUp[i] = mDown[i]; mDown[i] = false; mHeld[i] = false; }
            var wasDown = new List<Touch>(curTouches);
            curTouches.Clear();
            // A touch that began shows once more, as Ended, in the next frame and is then dropped.
            // Touches in other phases just vanish, so no Moved or Stationary frames follow as they
            // do for a finger held on a Unity device.
            foreach (var t in wasDown)
                if (t.phase == TouchPhase.Began) { var e = t; e.phase = TouchPhase.Ended; endingTouches.Add(e); }
        }
        internal static void Reset()
        {
            nextDown.Clear(); nextMouseDown.Clear(); nextTouches.Clear(); nextMouse = null;
            held.Clear(); down.Clear(); up.Clear(); curTouches.Clear(); endingTouches.Clear();
            for (int i = 0; i < 3; i++) mHeld[i] = mDown[i] = mUp[i] = false;
            mousePosition = Vector3.zero;
        }
    }
}
