// Stand-in for Spine's runtime (spine-csharp): one animation on a track, its time and the animation queued after it.
namespace Spine
{
    public class TrackEntry
    {
        internal readonly string name;
        internal readonly bool loop;
        internal float delay;
        internal float time;
        internal TrackEntry next;

        internal TrackEntry(string name, bool loop)
        {
            this.name = name;
            this.loop = loop;
        }

        // When the entry stops playing: replaced by another animation, or at its end when it does not loop.
        public event AnimationState.StartEndDelegate End;

        internal void OnEnd(AnimationState state, int trackIndex)
        {
            if (End != null)
            {
                End(state, trackIndex);
            }
        }
    }
}
