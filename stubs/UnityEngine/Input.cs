// Stand-in for Unity's engine (UnityEngine): input reads only the keys that the host pressed for this frame (EngineHost.PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            // Unlike Unity, where GetKey stays true while a key is held, this reads the same
            // one-frame set as GetKeyDown.
            return s_Down.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        internal static void Press(KeyCode key)
        {
            s_Queued.Add(key);
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Queued);
            s_Queued.Clear();
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Reset()
        {
            s_Queued.Clear();
            s_Down.Clear();
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        F = 102
    }
}
