// Stand-in for Unity's Input and KeyCode: keys and the mouse button as the loop feeds them, each press seen for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool pendingDown, pendingUp, down, up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 is ever seen here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        internal static void Press(bool pressed)
        {
            if (pressed) pendingDown = true;
            else pendingUp = true;
        }

        internal static void BeginFrame()
        {
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
            down = pendingDown;
            up = pendingUp;
            pendingDown = pendingUp = false;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            down = up = false;
        }

        internal static void Clear()
        {
            EndFrame();
            pendingKeys.Clear();
            pendingDown = pendingUp = false;
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        E = 101
    }
}
