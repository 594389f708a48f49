/// <summary>
/// Attack mode chosen for a player's hero (HeroConfig.Mode, which starts at 1; enemies keep 0).
/// </summary>
public enum HeroMode
{
    /// <summary>
    /// Numbering starts at 1 because enemies keep 0, so no member should take the value 0.
    /// </summary>
    A = 1,
    B = 2
}
