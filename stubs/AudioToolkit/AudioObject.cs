// Stand-in for Audio Toolkit (ClockStone): one playing audio item. No clip is loaded, so its length is 0.
public class AudioObject
{
    internal readonly string audioID;

    internal AudioObject(string audioID)
    {
        this.audioID = audioID;
    }

    public float clipLength
    {
        get { return 0f; }
    }
}
