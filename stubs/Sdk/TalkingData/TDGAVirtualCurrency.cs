// Stand-in for the TalkingData game analytics SDK: virtual currency given to the player; records and
// sends nothing.
public class TDGAVirtualCurrency
{
    public static void OnReward(double currencyAmount, string reason)
    {
    }
}
