/// <summary>
/// A card's place in the line-up (HeroConfig.Type as a number).
/// </summary>
public enum SurpportCardType
{
    Unknown = -1,
    General = 0,
    Leader = 1
}
