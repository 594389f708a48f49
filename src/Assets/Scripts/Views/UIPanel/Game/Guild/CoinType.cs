/// <summary>
/// Statistics codes of coin spendings (StatisticsManager.CoinType: from 50 a spending).
/// </summary>
public static class CoinType
{
    public const int CreateSociaty = 56;
}
