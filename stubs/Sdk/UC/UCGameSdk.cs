// Stand-in for the UC (9game) platform SDK. The game registers no receiver of UC's callbacks, so sign-in,
// payment and exit answer nothing; the other calls need no platform.
public class UCGameSdk
{
    public static void setLogLevel(int logLevel)
    {
    }

    public static void setOrientation(int orientation)
    {
    }

    public static void setLoginUISwitch(int loginUISwitch)
    {
    }

    public static void initSDK(bool debugMode, int logLevel, int cpId, int gameId, int serverId, string serverName,
        bool enablePayHistory, bool enableLogout)
    {
    }

    public static void login(bool enableGameAccount, string gameAccountTitle)
    {
    }

    public static void submitExtendData(string dataType, string dataJson)
    {
    }

    public static void notifyZone(string zoneName, string roleId, string roleName)
    {
    }

    public static void pay(bool isUseLocalPay, float amount, int callbackInfo, string roleId, string roleName,
        string roleLevel, string notifyInfo, string notifyUrl)
    {
    }

    public static void exitSDK()
    {
    }
}
