/// <summary>
/// Counts of bag places that a purchase needs.
/// </summary>
public static class SelectSourceType
{
    /// <summary>A card bought into the bag takes one place.</summary>
    public const int BAG = 1;
}
