/// <summary>
/// Features that open with the role's progress (keys of Role.LimitDic).
/// The values are the ids of their LimitConfig (see LimitConfig.GetLimitId).
/// </summary>
public enum LimitIdEum
{
    Helper = 1010,
    Jjc = 2010,
    Floor = 3010,
    LimitStage = 4010,
    StrongeEnemy = 5010,
    GoToEnemy = 5020,
    HardStage = 5030,
    LiLian = 5040,
    Friend = 6010,
    TeJiUpgrateCard = 6020,
    ShenJiUpgrateCard = 6030,
    FightSpeedUp2 = 6031,
    FightSpeedUp3 = 6032,
    FightAuto = 6033,
    FightRanking = 6034,
    FengDiOpen = 6035,
    NanMan = 6036,
    FightPosition4 = 6037,
    FightPosition5 = 6038,
    LilianMiJin4 = 6039,
    LilianMiJin5 = 6040,
    DailyTask = 7010,
    Talent = 8010,
    Sociaty = 9010,
    /// <summary>
    /// Not a LimitConfig: the index of the ranking button's red dot in MainSceneManager.HasNews.
    /// </summary>
    Rank = 19
}
