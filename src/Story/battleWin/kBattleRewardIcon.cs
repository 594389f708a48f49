/// <summary>
/// Atlas of a reward icon on a dropped treasure (Treasure.SetItem type): cards, equipment, others.
/// </summary>
public static class kBattleRewardIcon
{
    public const int KShard = 1;
    public const int KEquip = 2;
    public const int KOthers = 3;
}
