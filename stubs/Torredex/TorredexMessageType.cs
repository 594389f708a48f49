// Stand-in for the torredex chat SDK: kinds of chat message.
namespace torredex
{
    public enum TorredexMessageType
    {
        Text,
        Audio
    }
}
