/// <summary>
/// Equipment slot of a card; a card has six (0-5), of which only the weapon is named in the game.
/// </summary>
public enum EquipmentType
{
    Weapon = 0
}
