// Stand-in for the UC (9game) platform SDK: the game's settings for the SDK. No UC account is held here.
public class UCConfig
{
    public static bool debugMode = true;
    public static int logLevel = 0;
    public static int orientation = 0;
    public static int loginUISwitch = 0;
    public static int cpid = 0;
    public static int gameid = 0;
    public static int serverid = 0;
    public static string servername = string.Empty;
    public static bool enablePayHistory = false;
    public static bool enableLogout = false;
}
