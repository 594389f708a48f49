/// <summary>
/// Orders the card lists can be sorted in (see DataSort.SortHeroCard).
/// </summary>
public enum HeroCardSortType
{
    CollectTime,
    Level,
    Quality,
    Attack,
    Attack2,
    Hp,
    Fight,
    Leader,
    Career,
    Country,
    Upload,
    ShangZhen
}
