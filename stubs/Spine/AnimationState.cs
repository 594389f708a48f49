// Stand-in for Spine's runtime (spine-csharp): the animations playing on each track of a skeleton. No animation data is
// loaded: every animation lasts AnimationState.Duration seconds; a looping one completes at the end of each pass, a
// non-looping one completes once and then its track ends. Queued animations start after their delay. The events keyed
// in an animation (by the skeleton data asset) fire as its time passes them, before its completion.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);

        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        // How long every animation lasts, in seconds of the skeleton's time.
        internal const float Duration = 1f;

        private readonly List<TrackEntry> m_tracks = new List<TrackEntry>();

        public AnimationState()
        {
            Data = new AnimationStateData();
        }

        public event StartEndDelegate Start;

        public event EventDelegate Event;

        public event CompleteDelegate Complete;

        public AnimationStateData Data { get; private set; }

        // The events keyed in each animation, by name (see SkeletonDataAsset.events).
        internal Dictionary<string, List<Event>> keyedEvents;

        // Plays the animation on the track now, in place of what the track played and had queued.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        // Queues the animation after the track's last one: it starts delay seconds after that one started, or, for a delay
        // of 0 or less, at that one's end less the mix time between the two plus the delay. On an empty track it starts now.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                SetCurrent(trackIndex, entry);
                return entry;
            }
            while (last.next != null)
            {
                last = last.next;
            }
            last.next = entry;
            if (delay <= 0f)
            {
                delay += Duration - Data.GetMix(last.name, animationName);
            }
            entry.delay = delay;
            return entry;
        }

        internal TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < m_tracks.Count ? m_tracks[trackIndex] : null;
        }

        internal void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null)
            {
                return;
            }
            m_tracks[trackIndex] = null;
            current.OnEnd(this, trackIndex);
        }

        // Moves every track on by delta seconds of the skeleton's time.
        internal void Update(float delta)
        {
            if (delta <= 0f)
            {
                return;
            }
            for (int i = 0; i < m_tracks.Count; i++)
            {
                TrackEntry current = m_tracks[i];
                if (current == null)
                {
                    continue;
                }
                float lastTime = current.time;
                current.time += delta;
                FireEvents(i, current, lastTime);
                if (GetCurrent(i) != current)
                {
                    continue;
                }
                if (current.loop)
                {
                    int count = (int)(current.time / Duration);
                    if (count > (int)(lastTime / Duration) && Complete != null)
                    {
                        Complete(this, i, count);
                    }
                }
                else if (lastTime < Duration && current.time >= Duration && Complete != null)
                {
                    Complete(this, i, 1);
                }
                // A completion handler may have set another animation on the track.
                if (GetCurrent(i) != current)
                {
                    continue;
                }
                TrackEntry next = current.next;
                if (next != null)
                {
                    if (current.time >= next.delay)
                    {
                        next.time = current.time - next.delay;
                        SetCurrent(i, next);
                    }
                }
                else if (!current.loop && current.time >= Duration)
                {
                    ClearTrack(i);
                }
            }
        }

        // Fires the events keyed in the entry's animation between lastTime and its time, on each pass when it loops.
        private void FireEvents(int trackIndex, TrackEntry entry, float lastTime)
        {
            List<Event> keyed;
            if (Event == null || keyedEvents == null || !keyedEvents.TryGetValue(entry.name, out keyed))
            {
                return;
            }
            for (float pass = entry.loop ? Duration * (int)(lastTime / Duration) : 0f; pass <= entry.time; pass += Duration)
            {
                foreach (Event e in keyed)
                {
                    float at = pass + e.Time;
                    if (at > lastTime && at <= entry.time && GetCurrent(trackIndex) == entry)
                    {
                        Event(this, trackIndex, e);
                    }
                }
                if (!entry.loop)
                {
                    break;
                }
            }
        }

        private void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (m_tracks.Count <= trackIndex)
            {
                m_tracks.Add(null);
            }
            TrackEntry current = m_tracks[trackIndex];
            if (current != null)
            {
                m_tracks[trackIndex] = null;
                current.OnEnd(this, trackIndex);
            }
            m_tracks[trackIndex] = entry;
            if (Start != null)
            {
                Start(this, trackIndex);
            }
        }
    }
}
