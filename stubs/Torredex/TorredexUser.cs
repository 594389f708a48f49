// Stand-in for the torredex chat SDK: a chat user, known by name.
namespace torredex
{
    public class TorredexUser : TorredexChatTarget
    {
        public TorredexUser(string name)
        {
            Name = name;
            Type = TorredexChatTargetType.User;
        }
    }
}
