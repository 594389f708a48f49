/// <summary>
/// What a guild donation is paid with.
/// </summary>
public enum SociatyDonationType
{
    Coin,
    Diamond
}
