namespace VersionControl
{
    /// <summary>
    /// How VersionManager brings new resources: all before the game goes on, in the background, or each when it is asked for.
    /// </summary>
    public enum UpdateType
    {
        Preload,
        BackgroundLoad,
        OnlyByNeed,
    }
}
