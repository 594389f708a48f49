// Stand-in for the TalkingData game analytics SDK: kinds of player account.
public enum AccountType
{
    ANONYMOUS
}
