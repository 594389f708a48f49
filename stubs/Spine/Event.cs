// Stand-in for Spine's runtime (spine-csharp): an event keyed in an animation at a time, as handed to AnimationState.Event
// handlers.
namespace Spine
{
    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public EventData Data { get; private set; }

        public int Int { get; set; }

        // Seconds from the start of the animation.
        public float Time { get; private set; }
    }
}
