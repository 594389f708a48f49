/// <summary>
/// The ranking lists the server gives (GetPvPTop10).
/// </summary>
public enum ListTypes
{
    jjcRank,
    Level,
    Fighting
}
