	/*
	 * Wraps the TalkingDataGA analytics SDK in static calls for the rest of the game: session
	 * start and end, the player account, tutorial steps, drop-off points, missions per game mode,
	 * bosses and errors. Each call first checks the nendRun flag. Most calls build a string-keyed
	 * parameter dictionary and send it as one named event. Mission ids are built from a mode
	 * prefix plus chapter and stage, so a mission's begin, complete and fail calls must pass the
	 * same numbers to match. InitAccount must run before SetAccountLevel, which needs the account
	 * it stores.
	 */
	using UnityEngine;
	using System.Collections.Generic;
	using System.Runtime.InteropServices; 
	public class TalkingDataFunc {
		/// <summary>
		/// Each value's integer ordinal indexes LossDes, so a new member needs a description at the
		/// same position there, or RecordLoss throws IndexOutOfRangeException.
		/// </summary>
		public enum LossType
		{
			Talk1,
			Talk2,
			FirstFight,
			Store,
			Embattle,
			Chapter1Finish
		}
	    /// <summary>
	    /// Stays null until InitAccount runs, and SetAccountLevel does nothing while it is null.
	    /// </summary>
	    public static TDGAAccount account = null;
	    static string chargeOrderId;
	    
	    /// <summary>
	    /// Every reporting method returns without sending when this is false. Nothing in this class
	    /// changes it.
	    /// </summary>
	    private static bool nendRun = true;

	    /// <summary>
	    /// Six labels in the same order as the six LossType members; RecordLoss sends the label
	    /// found at the member's ordinal.
	    /// </summary>
	    static string[] LossDes = new string[6]{"剧情1", "剧情2", "初战", "抽卡", "上阵",  "第一关结束"};

	    public static void StartRun()
	    {
	        if (nendRun)
	            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "CHANNEL_ID");
	    }

	    public static void EndRun()
	    {
	        if (nendRun)
	            TalkingDataGA.OnEnd();
	    }

	    public static void InitAccount(string ID, int Level, string Server)
	    {
	        if (nendRun)
	        {
	            // The account is created from the id first, and the later setters act on that
	            // returned object.
	            account = TDGAAccount.SetAccount(ID);
	            account.SetAccountType(AccountType.ANONYMOUS);
	            account.SetLevel(Level);
	            account.SetGameServer(Server); 
	        }
	    }

	    public static void SetAccountLevel(int Level)
	    {
	        if (nendRun)
	        {
	            if (account != null)
	                account.SetLevel(Level);
	        }
	    }

	    public static void RecordGuide(int step)
	    {
	        if (nendRun)
	        {
	            Dictionary<string, object> dic = new Dictionary<string, object>();
	            dic.Add("step", step);

	            TalkingDataGA.OnEvent("新手步骤", dic);
	        }
	    }
	    public static void RequestCharge(string iapId, int money, int gold)
	    {
        }
	    public static void RecordCharge()
	    {
        }
		
		public static void RecordBoss(StrongEnimyCreateConfig boss)
		{
			if (nendRun)
			{
				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add("强敌Id", boss.CardID);
				dic.Add("强敌血量",boss.CurrHealth );
				dic.Add("强敌名称",boss.Name);
				
				TalkingDataGA.OnEvent("战斗中触发强敌", dic);
			}
		}
		
	    public static void RecordLoss(LossType type)
	    {
	        if (nendRun)
	        {
	            // Chapter1Finish is reported at most once per role on this device. The flag is
	            // kept in PlayerPrefs under the role id plus the member name, so role "abc" uses
	            // key "abcChapter1Finish". The first call sets it to 1 and sends; later calls find
	            // 1 and return. All other loss types are sent on every call.
	            if(type == LossType.Chapter1Finish)
	            {
	                //这里需要判断第一章通关这个字段是否有过统计
	                   int chapter1Finish = PlayerPrefs.GetInt(UIDataManager.Instance.role._id + type.ToString(), 0);
	                if(chapter1Finish == 0)//没有统计过
	                {
	                    PlayerPrefs.SetInt(UIDataManager.Instance.role._id + type.ToString(), 1);
	                }
	                else//统计过了
	                {
	                    return ;
	                }
	            }
	            Dictionary<string, object> dic = new Dictionary<string, object>();

	            // For example, LossType.FirstFight has ordinal 2 and sends "初战".
	            dic.Add("当前步骤", LossDes[((int)type)]);

	            TalkingDataGA.OnEvent("流失统计", dic);
	            Log.Cly("type................................:"+LossDes[((int)type)]+" "+PlayerPrefs.GetInt(type.ToString()),"");
	        }       
	    }
	    
	   
	    public static void SimpleLevelBattleBegin(int chapter, int stage)
	    {
	        if (nendRun)
	        {

	            // Chapter 3, stage 5 gives the mission id "普-3_5"; the win and fail methods build
	            // the same id for the same mission.
	            TDGAMission.OnBegin("" + "普-" + chapter + ("_" + stage) + "");
	        }
	    }

	    public static void SimpleLevelBattleWin(int chapter, int stage)
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnCompleted("" + "普-" + chapter + ("_" + stage) + "");
	        }
	    }

	    public static void SimpleLevelBattleFail(int chapter, int stage, int roleLevel)
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnFailed("" + "普-" + chapter + ("_" + stage) + "", "挑战失败");
				
				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add("玩家等级",roleLevel );
				// Besides failing the mission, this sends a separate event per stage, such as
				// "普-失败-3-5" for chapter 3 stage 5, carrying the player level.
				TalkingDataGA.OnEvent("普-失败-" + chapter + ("-" + stage),dic);
	        }
	    }

	    public static void LimitDupBattleWin(int chapter, int stage)
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnCompleted("" + "限-" + chapter + ("_" + stage) + "");
	        }
	    }

	    public static void LimitDupBattleFail(int chapter, int stage, int roleLevel)
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnFailed("" + "限-" + chapter + ("_" + stage) + "", "挑战失败");
	            Dictionary<string, object> dic = new Dictionary<string, object>();
	            // The stage is sent as one text value, for example "3-5", so failures can be
	            // grouped by stage and level.
	            dic.Add("当前关卡",chapter+("-" + stage));
	            dic.Add("玩家等级", roleLevel);
	            TalkingDataGA.OnEvent("限时副本失败等级分布", dic);
	        }
	    }


		public static void PataBattleBegin(int stage)
		{
			if (nendRun)
			{
				// Tower missions are keyed by stage alone, for example "挑战爬塔-7" for stage 7.
				TDGAMission.OnBegin("" + "挑战爬塔-" + stage );
			}
		}
		
		public static void PataBattleWin(int stage, int roleLevel)
		{
			if (nendRun)
			{
				TDGAMission.OnCompleted("" + "挑战爬塔-" + stage);
				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add("当前波数", stage);
				dic.Add("玩家等级", roleLevel);
				TalkingDataGA.OnEvent("爬塔副本胜利等级分布", dic);
			}
		}
		
		public static void PataBattleFail(int stage, int roleLevel)
		{
			if (nendRun)
			{
				TDGAMission.OnFailed("" + "挑战爬塔-" + stage  , "挑战失败");
				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add("当前波数", stage);
				dic.Add("玩家等级", roleLevel);
				TalkingDataGA.OnEvent("爬塔副本失败等级分布", dic);
			}
		}

	    public static void ExperienceBattleBegin(int stage)
	    {
	        if (nendRun)
	        {

	            TDGAMission.OnBegin("" + "历-" + stage);
	        }
	    }
	    
	    public static void ExperienceBattleWin(int stage)
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnCompleted("" + "历-" + stage);
	        }
	    }
	    
	    public static void ExperienceBattleFail(int stage)
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnFailed("" + "历-" + stage, "挑战失败");
	        }
	    }
	    
	    public static void ArenaBattleBegin()
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnBegin("竞");
	        }
	    }
	    
	    public static void ArenaBattleWin(int gold)
	    {
	        if (nendRun)
	        {        
	            TDGAMission.OnCompleted("竞");
	            // The gold amount is reported as a virtual-currency reward, and ArenaBattleFail
	            // reports it under the same reason.
	            TDGAVirtualCurrency.OnReward(gold, "竞技场获得元宝");
	        }
	    }
	    
	    public static void ArenaBattleFail(int gold)
	    {
	        if (nendRun)
	        {
	            TDGAMission.OnFailed("竞", "挑战失败");
	            TDGAVirtualCurrency.OnReward(gold, "竞技场获得元宝");
	        }
	    }

	    /// <summary>
	    /// 记录错误
	    /// </summary>
	    public static void RecordError(string ex)
	    {
	        if(nendRun)
	        {
	            Dictionary<string, object> dic = new Dictionary<string, object>();
	            dic.Add("错误", ex);
	            TalkingDataGA.OnEvent("一般错误", dic);            
	        }
	    }
	}
