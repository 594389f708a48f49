// Stand-in for Unity's engine (UnityEngine): the inspector attributes, the engine's exception, immediate-mode GUI (draws nothing, no button is ever pressed) and animation curves.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, whereas Unity keeps it in the attribute's header field for
        /// the inspector to draw.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The item name is dropped, unlike Unity, which keeps it as the attribute's menuItem.
        /// </summary>
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;

        /// <summary>
        /// Only the one-type form exists here. Unity's RequireComponent also takes two or three
        /// required types.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message)
            : base(message)
        {
        }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void Label(Rect position, string text)
        {
        }
    }

    public struct Keyframe
    {
        public float time { get; }
        public float value { get; }
        public float inTangent { get; }
        public float outTangent { get; }
    }

    // A curve through its keys, Hermite between them, flat outside.
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys { get; }

        public int length
        {
            get { return keys.Length; }
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = keys;
            if (k.Length == 0)
                return 0f;
            if (time <= k[0].time)
                return k[0].value;
            if (time >= k[k.Length - 1].time)
                return k[k.Length - 1].value;
            int i = 0;
            while (time > k[i + 1].time)
                i++;
            Keyframe a = k[i];
            Keyframe b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f)
                return b.value;
            float t = (time - a.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
