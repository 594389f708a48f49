// Stand-in for the torredex chat SDK: voice effect of a recording.
namespace torredex
{
    public enum TorredexWhineMode
    {
        TorredexWhineModeDefault
    }
}
