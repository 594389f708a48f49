/// <summary>
/// Role of a card (CardsBaseDataConfig.HeroType): undefined, then tank, support, area attack, healer and
/// striker, each at a low, normal and high grade.
/// </summary>
public enum HeroType
{
    weidin,
    RoudunLow,
    RoudunNormal,
    RoudunHeight,
    FuzhuLow,
    FuzhuNormal,
    Fuzhuheight,
    QungongLow,
    QungongNormal,
    QungongHeight,
    ZhiliaoLow,
    ZhiliaoNormal,
    ZhiliaoHeight,
    MengjiangLow,
    MengjiangNormal,
    MengjiangHeight
}
