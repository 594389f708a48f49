/// <summary>
/// Statistics codes of diamond gains (StatisticsManager.GoldType: below 50 a gain, from 50 a spending).
/// </summary>
public enum GoldType_Enum
{
    DayLogin = 3,
    /// <summary>
    /// Mail is 7 here but 4 in CoinType_Enum; both are set together.
    /// </summary>
    Mail = 7
}
