// Stand-in for Spine's runtime (spine-csharp): an event keyed in an animation, as handed to AnimationState.Event handlers.
namespace Spine
{
    public class Event
    {
        public Event(EventData data)
        {
            Data = data;
        }

        public EventData Data { get; private set; }

        public int Int { get; set; }
    }
}
