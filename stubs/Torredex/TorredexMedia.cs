// Stand-in for the torredex chat SDK: the voice of an audio message. Nothing is recorded or played;
// only its length is kept.
namespace torredex
{
    public class TorredexMedia
    {
        // Length in milliseconds.
        public int Duration
        {
            get;
            internal set;
        }
    }
}
