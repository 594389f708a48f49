/// <summary>
/// The shops and what their goods are paid with; the VIP and Gold6 kinds mark goods
/// of the diamond shop that need a VIP level or are paid with coins.
/// </summary>
public enum ShopItemType
{
    DiamondNum,
    CoinNum,
    LilianNum,
    PointNum,
    WinNum,
    Gold6Num,
    Vip5Num,
    Vip8Num
}
