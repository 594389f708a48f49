// Stand-in for the torredex chat SDK: result of a chat call.
namespace torredex
{
    public enum TorredexStatusCode
    {
        CodeOK
    }
}
