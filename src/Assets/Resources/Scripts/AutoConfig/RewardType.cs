/// <summary>
/// The kind of a reward, named after the RewardForShow field that holds it.
/// </summary>
public enum RewardType
{
    Coin,
    Diamond,
    Fatigue,
    Exp,
    LvExp,
    Level,
    Leadership,
    LiLian,
    WinCount,
    Point,
    SP,
    Shas,
    Multi,
    CardDic,
    FragDic,
    ZhuLingStone,
    Equip,
    EquipFrag
}
