/// <summary>
/// The fixed words shown beside the game's values: kingdoms, hero classes, chapter numbers, card draws and the
/// icons of the shop's currencies.
/// </summary>
public class Language
{
    /// <summary>
    /// By kingdom, from 1.
    /// </summary>
    public static readonly string[] CountrySign = { "魏", "蜀", "吴", "群" };

    /// <summary>
    /// By hero class: warrior, archer, mage.
    /// </summary>
    public static readonly string[] JobSign = { "战士", "射手", "法师" };

    public static readonly string[] ChapterNum =
    {
        "一", "二", "三", "四", "五", "六", "七", "八", "九", "十",
        "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十",
        "二十一", "二十二", "二十三", "二十四", "二十五", "二十六", "二十七", "二十八", "二十九", "三十",
    };

    /// <summary>
    /// What each kind of card draw gives.
    /// </summary>
    public static readonly string[] CardBuyType =
    {
        "花费铜钱招募一名武将",
        "花费友情点招募一名武将",
        "花费元宝招募一名武将，必得三星以上武将",
        "花费元宝招募一名武将，必得四星以上武将",
        "花费元宝招募一名武将，必得五星武将",
        "花费元宝招募一名名将",
    };

    /// <summary>
    /// By ShopItemType, the sprite of the currency that the goods cost.
    /// </summary>
    public static readonly string[] ShopTypeIcon = { "gold", "coin", "lilian", "frdpoint", "win", "gold", "gold", "gold" };
}
