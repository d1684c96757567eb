// Stand-in for Unity's Input: a device fed by the start program or a test (Input.PressKey, Input.PressMouse);
// what is fed holds for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly List<KeyCode> s_PendingKeys = new List<KeyCode>();
        static readonly List<KeyCode> s_Keys = new List<KeyCode>();
        static bool s_PendingMouse;
        static bool s_Mouse;
        static Vector3 s_MousePosition;
        static Vector3 s_PendingPosition;

        // ---- the feed ----

        public static void PressKey(KeyCode key)
        {
            s_PendingKeys.Add(key);
        }

        public static void PressMouse(Vector3 screenPosition)
        {
            s_PendingMouse = true;
            s_PendingPosition = screenPosition;
        }

        internal static void BeginFrame()
        {
            s_Keys.Clear();
            s_Keys.AddRange(s_PendingKeys);
            s_PendingKeys.Clear();
            s_Mouse = s_PendingMouse;
            if (s_PendingMouse)
                s_MousePosition = s_PendingPosition;
            s_PendingMouse = false;
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_Mouse = false;
        }

        internal static void Clear()
        {
            s_PendingKeys.Clear();
            s_Keys.Clear();
            s_PendingMouse = s_Mouse = false;
            s_MousePosition = s_PendingPosition = Vector3.zero;
        }

        // ---- what the game reads ----

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Mouse;
        }

        public static bool GetMouseButton(int button)
        {
            // This is true only in the frame a press was fed, and only for button 0, while in
            // Unity it stays true for as long as the button is held.
            return button == 0 && s_Mouse;
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static int touchCount
        {
            get { return s_Mouse ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            // The index is ignored: unlike Unity, this always builds one Began tap at the fed
            // mouse position.
            Touch t = new Touch();
            t.position = new Vector2(s_MousePosition.x, s_MousePosition.y);
            t.phase = TouchPhase.Began;
            t.tapCount = 1;
            return t;
        }
    }
}
