/// <summary>
/// Ways of drawing new cards; each ten-draw is its single draw plus 6 (see CardBuyView).
/// </summary>
public enum GetNewCardType
{
    Coin = 0,
    ProbDiamond = 1,
    Coin10 = Coin + 6,
    ProbDiamond10 = ProbDiamond + 6
}
