/// <summary>
/// Statistics codes of coin gains (StatisticsManager.CoinType: below 50 a gain, from 50 a spending).
/// </summary>
public enum CoinType_Enum
{
    /// <summary>
    /// DayLogin is set on daily sign-in, Mail when claiming mail.
    /// </summary>
    DayLogin = 3,
    Mail = 4
}
