/// <summary>
/// Things bought with limited times a day; each name is the _id of its ShopConfig
/// and the key of RoleInfo.BuyTimesRecordsDic.
/// </summary>
public enum BuyShopItemType
{
    BuyFatigue,
    BuyCoin,
    BuyMaxBag,
    BuyJJCNum,
    JJCNum,
    BuyHardStageNum,
    BuyFloorNum,
    ShaoDanNum,
    DiamondSaoDan,
    LiLian,
    FiefCostCoin,
    SociatyDraw,
    Shas,
    ShopRefleshCostByDiamond,
    ShopRefleshCostByLiLian,
    ShopRefleshCostByPoint,
    ShopRefleshCostByWin,
    FreeShopRefleshCostByDiamond,
    FreeShopRefleshCostByLiLian,
    FreeShopRefleshCostByPoint,
    FreeShopRefleshCostByWin
}
