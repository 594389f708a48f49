/// <summary>
/// How a prize of the big wheel is shown (TurntableConfig.style).
/// </summary>
public static class EnumTurntables
{
    public const int HERO = 0;
    public const int FRAGMENT = 1;
    public const int RUNE = 2;
    public const int EQUIPFRAGMENT = 3;
    public const int TL = 4;
    public const int CJ = 5;
    public const int EXP = 6;
    public const int Diamond = 7;
    public const int Coin = 8;
    public const int Chest = 9;
    public const int SPIRIT = 10;
    public const int Point = 11;
}
