// Stand-in for the torredex chat SDK: a chat room, known by ID.
namespace torredex
{
    public class TorredexRoom : TorredexChatTarget
    {
        public TorredexRoom(long id)
        {
            ID = id;
            Type = TorredexChatTargetType.Room;
        }
    }
}
