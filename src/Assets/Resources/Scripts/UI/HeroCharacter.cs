/// <summary>
/// Attack range of a card (CardsBaseDataConfig.Character): 0 is the melee fighter, who belongs in a front seat.
/// </summary>
public enum HeroCharacter
{
    DuanDa = 0
}
