// Stand-in for the TalkingData game analytics SDK: missions (battles) begun, completed and failed;
// records and sends nothing.
public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
    }

    public static void OnCompleted(string missionId)
    {
    }

    public static void OnFailed(string missionId, string cause)
    {
    }
}
