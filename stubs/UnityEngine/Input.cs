// Stand-in for the Unity engine: Input (keys, axes, mouse, touches, acceleration) as the host sets it.
using System;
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

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Input state set by the host between frames. A key that went down (or up) since the last frame reports
    /// GetKeyDown (GetKeyUp) during the next frame only. Mouse buttons are keys Mouse0.. (SetKey(KeyCode.Mouse0, ...)).
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_pHeld = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_pPendingDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_pPendingUp = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_pDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_pUp = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> s_pAxes = new Dictionary<string, float>();
        private static Touch[] s_pTouches = new Touch[0];
        private static string[] s_pJoystickNames = new string[0];
        private static int s_iResetFrame = -1;

        /// <summary>Device acceleration (settable; default lying flat: 0, 0, -1).</summary>
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);

        /// <summary>
        /// In Unity mousePosition (like acceleration above) is read-only and comes from the device.
        /// Here it is whatever the host last assigned, and zero by default.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        private static bool IsReset
        {
            get { return s_iResetFrame == Time.frameCount; }
        }

        // ---- host setters ----

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                if (s_pHeld.Add(key))
                {
                    s_pPendingDown.Add(key);
                }
            }
            else if (s_pHeld.Remove(key))
            {
                s_pPendingUp.Add(key);
            }
        }

        public static void SetAxis(string name, float value)
        {
            s_pAxes[name] = value;
        }

        public static void SetTouches(params Touch[] touches)
        {
            s_pTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        public static void SetJoystickNames(params string[] names)
        {
            s_pJoystickNames = names == null ? new string[0] : (string[])names.Clone();
        }

        internal static void BeginFrame()
        {
            s_pDown.Clear();
            s_pUp.Clear();
            s_pDown.UnionWith(s_pPendingDown);
            s_pUp.UnionWith(s_pPendingUp);
            s_pPendingDown.Clear();
            s_pPendingUp.Clear();
        }

        internal static void Reset()
        {
            s_pHeld.Clear();
            s_pPendingDown.Clear();
            s_pPendingUp.Clear();
            s_pDown.Clear();
            s_pUp.Clear();
            s_pAxes.Clear();
            s_pTouches = new Touch[0];
            s_pJoystickNames = new string[0];
            s_iResetFrame = -1;
            acceleration = new Vector3(0f, 0f, -1f);
            mousePosition = Vector3.zero;
        }

        // ---- queries ----

        public static bool GetKey(KeyCode key)
        {
            return !IsReset && s_pHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return !IsReset && s_pDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !IsReset && s_pUp.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        /// <summary>The value the host set for the axis (0 if never set).</summary>
        public static float GetAxis(string axisName)
        {
            float f;
            // A name the host never set reads as 0 here, while Unity throws an ArgumentException
            // for an axis not defined in its input settings. Unity's GetAxis also smooths keyboard
            // and joystick input over time, but this returns the stored value unchanged.
            return !IsReset && s_pAxes.TryGetValue(axisName, out f) ? f : 0f;
        }

        /// <summary>Axes and keys read as zero for the rest of the current frame.</summary>
        public static void ResetInputAxes()
        {
            s_iResetFrame = Time.frameCount;
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_pTouches.Clone(); }
        }

        public static string[] GetJoystickNames()
        {
            return (string[])s_pJoystickNames.Clone();
        }

        /// <summary>Unity's key names ("a", "1", "[1]", "up", "space", "escape", "joystick 1 button 0", ...).</summary>
        private static KeyCode KeyFromName(string sName)
        {
            string s = (sName ?? "").Trim().ToLowerInvariant();
            if (s.Length == 1)
            {
                char c = s[0];
                if (c >= 'a' && c <= 'z')
                {
                    return KeyCode.A + (c - 'a');
                }
                if (c >= '0' && c <= '9')
                {
                    return KeyCode.Alpha0 + (c - '0');
                }
            }
            if (s.Length == 3 && s[0] == '[' && s[2] == ']' && s[1] >= '0' && s[1] <= '9')
            {
                return KeyCode.Keypad0 + (s[1] - '0');
            }
            if (s.Length >= 2 && s[0] == 'f' && int.TryParse(s.Substring(1), out int iF) && iF >= 1 && iF <= 15)
            {
                return KeyCode.F1 + (iF - 1);
            }
            switch (s)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "space": return KeyCode.Space;
                case "escape": return KeyCode.Escape;
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "delete": return KeyCode.Delete;
                case "insert": return KeyCode.Insert;
                case "home": return KeyCode.Home;
                case "end": return KeyCode.End;
                case "page up": return KeyCode.PageUp;
                case "page down": return KeyCode.PageDown;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
                case "menu": return KeyCode.Menu;
            }
            string[] pWords = s.Split(' ');
            int iA, iB;
            if (pWords.Length == 2 && pWords[0] == "mouse" && int.TryParse(pWords[1], out iA) && iA >= 0 && iA <= 6)
            {
                return KeyCode.Mouse0 + iA;
            }
            if (pWords.Length == 3 && pWords[0] == "joystick" && pWords[1] == "button" && int.TryParse(pWords[2], out iA) && iA >= 0 && iA < 20)
            {
                return KeyCode.JoystickButton0 + iA;
            }
            if (pWords.Length == 4 && pWords[0] == "joystick" && pWords[2] == "button" && int.TryParse(pWords[1], out iA)
                && int.TryParse(pWords[3], out iB) && iA >= 1 && iA <= 4 && iB >= 0 && iB < 20)
            {
                return KeyCode.JoystickButton0 + 20 * iA + iB;
            }
            // Only the names matched above are known here. Other names Unity accepts, such as
            // "caps lock" or "[+]", also throw here, while Unity maps them to a key.
            throw new ArgumentException("Input Key named: " + sName + " is unknown");
        }
    }
}
