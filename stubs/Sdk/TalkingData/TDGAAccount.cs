// Stand-in for the TalkingData game analytics SDK: the player's account; records and sends nothing.
public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        return new TDGAAccount();
    }

    public void SetAccountType(AccountType type)
    {
    }

    public void SetLevel(int level)
    {
    }

    public void SetGameServer(string gameServer)
    {
    }
}
