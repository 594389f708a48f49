/// <summary>
/// State of the game shared between screens; GAME_STATE is 5 while a revenge request waits for the server.
/// </summary>
public static class UiGameInfo
{
    public static int GAME_STATE;
}
