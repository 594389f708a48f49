// Stand-in for Unity's engine (UnityEngine): the calls that MonoBehaviour.Invoke and InvokeRepeating schedule.
using System.Collections.Generic;

namespace UnityEngine
{
    static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float rate;
            public int frame;
            public bool cancelled;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        public static void Add(MonoBehaviour owner, string method, float delay, float rate)
        {
            s_Entries.Add(new Entry { owner = owner, method = method, time = Time.time + delay, rate = rate, frame = Time.frameCount });
        }

        public static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries)
            {
                if ((object)e.owner == owner && (method == null || e.method == method))
                    e.cancelled = true;
            }
            s_Entries.RemoveAll(e => e.cancelled);
        }

        public static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries)
            {
                if ((object)e.owner == owner && !e.cancelled && (method == null || e.method == method))
                    return true;
            }
            return false;
        }

        public static void Clear()
        {
            s_Entries.Clear();
        }

        // Calls what is due, at most once per entry in a frame.
        public static void Run()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.cancelled)
                    continue;
                if (!e.owner)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.time < e.time || Time.frameCount <= e.frame)
                    continue;
                if (e.rate >= 0f)
                {
                    e.time += e.rate;
                    e.frame = Time.frameCount;
                }
                else
                    e.cancelled = true;
                if (!Messages.Send(e.owner, e.method, null))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
            s_Entries.RemoveAll(e => e.cancelled);
        }
    }
}
