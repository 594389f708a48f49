/// <summary>
/// Statistics codes of coin spendings (StatisticsManager.CoinType: from 50 a spending).
/// </summary>
public enum CoinLogType
{
    公会捐献扣除 = 54
}
