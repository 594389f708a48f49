/// <summary>
/// Statistics codes of diamond spendings (StatisticsManager.GoldType: from 50 a spending).
/// </summary>
public enum GoldLogType
{
    公会捐献扣除 = 57
}
