// Stand-in for Spine's runtime (spine-csharp): the name of a kind of animation event.
namespace Spine
{
    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
