/// <summary>
/// Orders the fragment and equipment lists can be sorted in (see DataSort.SortDebrisCard).
/// </summary>
public enum DebrisCardSortType
{
    Count,
    Quality,
    Career,
    Country,
    Fight
}
