// Stand-in for the torredex chat SDK: a group of users that messages can go to.
namespace torredex
{
    public class TorredexGroup : TorredexChatTarget
    {
        public TorredexGroup(long id)
        {
            ID = id;
            Type = TorredexChatTargetType.Group;
        }
    }
}
