// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase and KeyCode: idle unless the host or a test sets it through
// SetMouse, SetTouches or PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];
        static bool mouse, mouseBefore;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => button == 0 && mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !mouseBefore;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        // The left button is held (down) or released at a screen position until the next call; Down and Up hold
        // for the first frame after the change.
        public static void SetMouse(bool down, Vector3 position)
        {
            mouse = down;
            mousePosition = position;
        }

        // The touches seen during the next frame only.
        public static void SetTouches(params Touch[] current) => touches = current;

        // The key is down during the next frame only.
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            keys.Clear();
            touches = new Touch[0];
            mouseBefore = mouse;
        }

        internal static void Reset()
        {
            EndFrame();
            mouse = mouseBefore = false;
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }
}
