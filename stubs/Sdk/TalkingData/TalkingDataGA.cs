// Stand-in for the TalkingData game analytics SDK: session and custom events; records and sends nothing.
using System.Collections.Generic;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
    }

    public static void OnEnd()
    {
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
    }
}
