// Stand-in for Unity's engine (UnityEngine): coroutines, what they may yield, and the scheduler that resumes them each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Finished;
        // What the coroutine waits for.
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal bool m_EndOfFrame;
        internal WWW m_WaitWWW;
        internal Coroutine m_WaitCoroutine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (m_EndOfFrame)
                    return false;
                if (Time.frameCount < m_ResumeFrame || Time.time < m_ResumeTime)
                    return false;
                if (m_WaitWWW != null && !m_WaitWWW.isDone)
                    return false;
                if (m_WaitCoroutine != null && !m_WaitCoroutine.m_Finished)
                    return false;
                return true;
            }
        }

        // Runs to the next yield, entering nested routines; records what the yield waits for.
        internal void Advance()
        {
            m_EndOfFrame = false;
            m_WaitWWW = null;
            m_WaitCoroutine = null;
            m_ResumeTime = 0f;
            while (m_Stack.Count > 0 && !m_Finished)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Finished = true;
                    break;
                }
                if (m_Finished)
                    return;
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_ResumeFrame = Coroutines.NextFrame;
                if (y is WaitForSeconds wait)
                    m_ResumeTime = Time.time + wait.m_Seconds;
                else if (y is WaitForEndOfFrame)
                {
                    m_EndOfFrame = true;
                    m_ResumeFrame = Coroutines.EndOfFrameFrame;
                }
                else if (y is WWW www)
                    m_WaitWWW = www;
                else if (y is Coroutine other)
                    m_WaitCoroutine = other;
                return;
            }
            m_Finished = true;
        }
    }

    // The running coroutines, in the order they were started.
    static class Coroutines
    {
        internal static readonly List<Coroutine> s_Running = new List<Coroutine>();
        internal static bool s_InEndOfFrame;
        internal static bool s_InFrame;

        // Frame in which a plain yield resumes.
        internal static int NextFrame
        {
            get { return Time.frameCount + 1; }
        }

        // Frame whose end a WaitForEndOfFrame waits for.
        internal static int EndOfFrameFrame
        {
            get { return s_InFrame && !s_InEndOfFrame ? Time.frameCount : Time.frameCount + 1; }
        }

        public static void Start(Coroutine c)
        {
            s_Running.Add(c);
            c.Advance();
            if (c.m_Finished)
                s_Running.Remove(c);
        }

        public static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if ((object)c.m_Owner == owner && match(c))
                {
                    c.m_Finished = true;
                    s_Running.Remove(c);
                }
            }
        }

        // Resumes the coroutines whose wait is over (endOfFrame: those waiting for the end of the frame).
        public static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Finished)
                    continue;
                if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy)
                {
                    c.m_Finished = true;
                    s_Running.Remove(c);
                    continue;
                }
                bool ready = endOfFrame ? c.m_EndOfFrame && Time.frameCount >= c.m_ResumeFrame : c.Ready;
                if (!ready)
                    continue;
                c.Advance();
                if (c.m_Finished)
                    s_Running.Remove(c);
            }
        }
    }
}
