/// <summary>
/// State of a daily login reward (0: not reached yet).
/// </summary>
public enum DailyRewardType
{
    couldReward = 1,
    Rewarded = 2
}
