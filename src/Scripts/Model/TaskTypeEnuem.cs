/// <summary>
/// State of a task (TaskSimpleConfig.IsFinish). NotFinish and UnFinish are other names of Normal.
/// </summary>
public enum TaskTypeEnuem
{
    /// <summary>Not finished yet.</summary>
    Normal = 0,
    NotFinish = Normal,
    UnFinish = Normal,
    /// <summary>Finished since the player last looked.</summary>
    NewFinish = 1,
    /// <summary>Finished, reward not taken.</summary>
    Finish = 2,
    /// <summary>Reward taken.</summary>
    Rewarded = 3
}
