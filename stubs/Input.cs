// A plain stand-in for the Unity engine: keyboard, mouse and touch input, filled in by the host each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        M,
        O,
        P,
        S,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        Alpha7,
        Alpha8,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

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
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool mouseHeld;
        private static bool mouseDown;
        private static float mouseX;
        private static float mouseY;
        private static List<Touch> frameTouches = new List<Touch>();

        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches
        {
            get { return frameTouches.ToArray(); }
        }

        public static int touchCount
        {
            get { return frameTouches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return frameTouches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // Only the left button (0) is ever pressed here.
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        /// <summary>
        /// Only "Fire1" is known and it follows the left mouse button; any other name gives false
        /// here, where Unity throws ArgumentException for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Fire1" && mouseDown;
        }

        // "Mouse X" and "Mouse Y" are this frame's mouse movement in pixels.
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X")
            {
                return mouseX;
            }
            if (axisName == "Mouse Y")
            {
                return mouseY;
            }
            // Any other axis name gives 0 here, where Unity throws ArgumentException for an axis
            // not set up in the Input Manager.
            return 0f;
        }

        // Host side: forgets the last frame's keys, buttons, touches and axes.
        public static void ClearFrame()
        {
            keys.Clear();
            keysDown.Clear();
            mouseHeld = false;
            mouseDown = false;
            mouseX = 0f;
            mouseY = 0f;
            frameTouches.Clear();
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
            keysDown.Add(key);
        }

        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            mouseHeld = true;
            mouseDown = true;
        }

        public static void Drag(float dx, float dy)
        {
            mouseHeld = true;
            mouseX = dx;
            mouseY = dy;
            mousePosition = mousePosition + new Vector3(dx, dy, 0);
        }

        // As on a device, the mouse follows the first touch and a new touch presses the button.
        public static void AddTouch(int fingerId, TouchPhase phase, float x, float y)
        {
            Touch t = new Touch();
            t.fingerId = fingerId;
            t.phase = phase;
            t.position = new Vector2(x, y);
            frameTouches.Add(t);
            bool first = frameTouches.Count == 1;
            if (first)
            {
                mousePosition = new Vector3(x, y, 0);
                if (phase == TouchPhase.Moved || phase == TouchPhase.Stationary)
                {
                    mouseHeld = true;
                }
            }
            if (phase == TouchPhase.Began)
            {
                mouseHeld = true;
                mouseDown = true;
            }
        }
    }

    public struct iPhoneTouch
    {
        public int fingerId;
        public Vector2 position;
    }

    // The old name for touch input; it reads the same touches as Input.
    public static class iPhoneInput
    {
        public static int touchCount
        {
            get { return Input.touchCount; }
        }

        public static iPhoneTouch[] touches
        {
            get
            {
                Touch[] all = Input.touches;
                iPhoneTouch[] result = new iPhoneTouch[all.Length];
                for (int i = 0; i < all.Length; i++)
                {
                    result[i] = GetTouch(i);
                }
                return result;
            }
        }

        public static iPhoneTouch GetTouch(int index)
        {
            Touch t = Input.GetTouch(index);
            iPhoneTouch result = new iPhoneTouch();
            result.fingerId = t.fingerId;
            result.position = t.position;
            return result;
        }
    }
}
