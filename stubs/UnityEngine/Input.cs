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
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }
}
