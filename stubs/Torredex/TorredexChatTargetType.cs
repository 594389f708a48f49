// Stand-in for the torredex chat SDK: the kinds of chat target (jsonToSession reads 0 user, 1 room, else group).
namespace torredex
{
    public enum TorredexChatTargetType
    {
        User = 0,
        Room = 1,
        Group = 2
    }
}
