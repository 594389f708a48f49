/// <summary>
/// Currency of a card price (GetNewCardPriceConfig.Unit): 0 is friendship points, else gold.
/// </summary>
public enum UnitType
{
}
