/*
 * Protobuf config for a feature-unlock limit: a description, an icon id, a limit type and a target
 * count. GetLimitId turns the inherited _id string into a LimitIdEum value through a fixed table
 * of string cases, so new limits need both a config row and a case here.
 */
using ProtoBuf;

[ProtoContract]
public class LimitConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Discribe { get; set; }
    [ProtoMember(3)]
    public string IconId { get; set; }
    [ProtoMember(4)]
    public LimitType LimitType;
	[ProtoMember(5)]
	public int TargetCount;

	public LimitIdEum GetLimitId()
	{
        // Matches exact strings only, so "7010" gives DailyTask, but "07010" or " 7010" fall
        // through to default; a null _id also reaches default.
        switch (_id)
        {
            case "7010":
                return LimitIdEum.DailyTask;
            case "3010":
                return LimitIdEum.Floor;
            case "6010":
                return LimitIdEum.Friend;
            case "5020":
                return LimitIdEum.GoToEnemy;
            case "1010":
                return LimitIdEum.Helper;
            case "2010":
                return LimitIdEum.Jjc;
            case "4010":
				return LimitIdEum.LimitStage;
			case "5010":
				return LimitIdEum.StrongeEnemy;
			case "8010":
                return LimitIdEum.Talent;
			case "9010":
				return LimitIdEum.Sociaty;
            case "5030":
                return LimitIdEum.HardStage;
            case "5040":
                return LimitIdEum.LiLian;
            case "6020":
                return LimitIdEum.TeJiUpgrateCard;
            case "6030":
                return LimitIdEum.ShenJiUpgrateCard;
            case "6031":
                return LimitIdEum.FightSpeedUp2;
            case "6032":
                return LimitIdEum.FightSpeedUp3;
            case "6033":
                return LimitIdEum.FightAuto;        
            case "6034":
                return LimitIdEum.FightRanking;
            case "6035":
                return LimitIdEum.FengDiOpen;
            case "6036":
                return LimitIdEum.NanMan;
            case "6037":
                return LimitIdEum.FightPosition4;
            case "6038":
                return LimitIdEum.FightPosition5;
            case "6039":
                return LimitIdEum.LilianMiJin4;
            case "6040":
                return LimitIdEum.LilianMiJin5;
            // Any unmatched id returns FightAuto, the same value as "6033", so callers cannot tell
            // an unknown id from that one.
            default:
                return LimitIdEum.FightAuto;
        }
	}
}
