/*
 * Collects player, device and economy figures in one shared instance and turns each tracked event
 * into a query string that begins with a ct and an ac parameter. Most event methods first call
 * resetData, which refreshes role values from UIDataManager and creates a new token_time and sign.
 * They then append their own fields and pass the string to SendStatisticsMsg. The register_statis
 * events run only while isRegTrue is set, and four of them also send at most once per instance,
 * guarded by private flags. ReturnInfo.GetInfo fetches such a URL and, for the user login event,
 * writes the is_reg_account answer into isRegTrue.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Web;
using VersionControl;
using PureMVC.Patterns;
using LitJson;
 

/// <summary>
/// Shared through the static Instance. The SDK controllers in this code set Plat_Id and UserId on
/// it before calling AccountLogin.
/// </summary>
public class StatisticsManager
{
	public static MonoBehaviour carrier;
	public static readonly StatisticsManager Instance = new StatisticsManager();
	public const string URl ="http://stats.example/";
	public const string key = "YOUR_STATS_KEY";
	
	public int game_is_onlie = 0;
	public string RoleId;
	public long token_time;
	public string RoleName;
	public string screen;
	public string OS;
	public int role_level;
	// 必要参数
	public int Vip_Level;
	public int Vip_Exp;
	public int Gold;
	public int Coin;
	public int amount;
	public int Chargegold;
	public int exper;
	//玩家统计
	//玩家账号参数
	public string UserName = "test413";
	//用ID 
	public int Plat_Id = -2;
	//用户唯一标识 
	public string UserId = string.Empty;
	// 服ID 
	public string serverId = "1";
	// 网页版统计码 
	public string utma = "cema487";
	// 机型 
	public string model = "HUWEI_G750";
	//分辨率宽度 ：分辨率高度 
	
	public int Fill_register_msg_times;//时间差 
	public int Startup_times;
	//sign验证码 
	public string sign = "45742145";
	// imei码 
	public string IMEI = "Okjaf";
	// networking(无网络：0，2G网络：1，3G网络：2，wifi：3) 
	public string net = "1";
	// 运营商 
	public string operators = "1";
	// 地理位置（经度，纬度） 
	public string location = "1098*981";
	// 最后登录时间
	public string Last_loin_Time = "0";
	public string create_time = "0";
	public string task_id;
	private ReturnInfo returnInfo;
	//玩家角色参数
	// 1,主角 2，坐骑 ，3副将，4君主
	public string role_type = "1";
	//订单号 
	public string order_id = "0";
	//以金币消费 
	public int Costtype = 1;
	// 道具ID 
	public string Item_id = "11";
	// 道具数量 
	public int Item_num = 1;
	//1,道具,2装备3,宝箱
	public int Item_type = 1;
	// 消费多少货币 
	public int CostMoney = 1;
	//消费货币类型1：砖石2：金币3：体力4：物品。。。 
	public int money_type = 1;
	//签到天数 
	public int day_num = 1;
	//是否有新用户		
	public bool isRegTrue = false;
	//每天通道参数
	//publisher的sdk生成的渠道参数(这是是假的) 
	public string channel = "1";
	//应用包名（例如：cn.wxzib.u333389 ） 
	public string Package_name = "Skyx";
	//应用体积大小 输入单位是KB ，字节数/1024 
	public int Package_size = 1024 * 70;
	/// <summary>
	/// Tick count in 100 ns units that AccountLogin measures Fill_register_msg_times from. At 0,
	/// the difference runs from the start of the DateTime range.
	/// </summary>
	public long showLoginTime = 0;
	//玩家物作用户
	public int op_type = 0;//0是增加 1是消耗
	/// <summary>
	/// Codes for the source of a coin or diamond change. Codes of 50 or more are reported as gains
	/// (op_type 0), and lower codes as spending (op_type 1).
	/// </summary>
	public int CoinType = 0;//
	public int getCoin = 0;
	public int remain_Coin = 0;
	public int GoldType = 0;
	public int getGold = 0;
	public int remain_Gold = 0;
	/// <summary>
	/// Guards Init so that the role name, id and last login time are captured only on the first
	/// call.
	/// </summary>
	private bool hasInit;
	/// <summary>
	/// Once one of these is set, the matching loading or entry event is not sent again for the life
	/// of this instance.
	/// </summary>
	private bool hasSendIntoFightLoading;
	private bool hasSendIntoFight;
	private bool hasSendIntoGameLoading;
	private bool hasSendIntoGame;
	public void Init()
	{
		if(hasInit)
			return;
		hasInit = true;
		RoleName = UIDataManager.Instance.role.Nick;
		RoleId = UIDataManager.Instance.role._id;
		Last_loin_Time  = UIDataManager.Instance.localTicks.ToString();
	}
	
	public void SendStatisticsMsg(string value)
	{
		
	}
	
	/// <summary>
	/// Role fields are refreshed only when a role exists; otherwise the previous values stay. The
	/// token and sign change on every call. RoleName is URL-encoded here, so spaces and non-ASCII
	/// characters in a nickname reach the query escaped.
	/// </summary>
	private void resetData()
	{
		
		if(UIDataManager.Instance.role !=null)
		{
			RoleName = HttpUtility.UrlEncode(UIDataManager.Instance.role.Nick);
			role_type = HttpUtility.UrlEncode(role_type);
			role_level = UIDataManager.Instance.role.RoleInfo.Level;
			Vip_Level = UIDataManager.Instance.role.RoleInfo.VIP;
			Vip_Exp = UIDataManager.Instance.role.RoleInfo.TotalVIPExp;
			Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
			Coin = UIDataManager.Instance.role.RoleInfo.Coin;
		}
		token_time = System.DateTime.UtcNow.Ticks;
		// sign is MD5Bulider.MDString of the tick count followed by key as one string, so each
		// event carries a sign that matches its own token_time.
		sign = MD5Bulider.MDString(token_time + key);
		
	}
	
	public void AccountLogin()//支持登陆自动进行统计
	{
	
		screen = Screen.width + "*" + Screen.height;
		// OS codes are 1 for Android, 2 for the iPhone player and 3 for any other platform,
		// including the editor.
		if(Application.platform == RuntimePlatform.Android)
		{
			OS = "1";//：安卓 2 苹果 3pc 
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			OS = "2";
		}
		else
		{
			OS = "3";
		}
		resetData();
		// Elapsed seconds since showLoginTime; if it was set 90 seconds earlier, TotalSeconds is
		// 90 and the cast keeps only the whole part.
		long current = System.DateTime.UtcNow.Ticks;
		TimeSpan span = new DateTime(current) - new DateTime(Instance.showLoginTime);
		Fill_register_msg_times = (int)span.TotalSeconds;
		// UserName, IMEI, model and the other device fields are concatenated as they stand,
		// without encoding.
		string value = "?ct=user&ac=login&server_id=" + serverId + "&user_name=" + UserName +
			"&plat_id=" + Plat_Id + "&utma=" + utma;
		value += "&imei=" + IMEI + "&screen=" + screen + "&os=" + OS + "&model=" + model + "&net=" + net +
		"&operators=" + operators + "&location=" + location + "&last_login_time=" + Last_loin_Time;
		
		value += "&create_time=" + create_time + "&token_time=" + token_time + "&sign=" + sign +
			"&package_name=" + Package_name + "&package_size=" + Package_size + "&startup_times=" + Startup_times;
		value += "&fill_register_msg_times=" + Fill_register_msg_times;
		SendStatisticsMsg(value);
	}
	
	public void AddUser()
	{
		resetData();
		string value = "?ct=role&ac=add&plat_id=" + Plat_Id + "&role_id=" + RoleId +
		 "&role_name=" + RoleName + "&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void PlayerLogin()
	{
		resetData();
		string value = "?ct=role&ac=login&plat_id=" + Plat_Id + "&role_id=" + RoleId +
		 "&role_name=" + RoleName + "&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign +
			"&role_level=" + role_level + "&vip_level=" + Vip_Level + "&gold=" + Gold;
		value += "&coin=" + Coin + "&model=" + model + "&utma=" + utma +
			"&vip_exper=" + Vip_Exp;
		SendStatisticsMsg(value);
	}
	
	public void LevelUpdate()
	{
		resetData();
		// resetData has just copied the role level, so this returns while role_level is still 0,
		// which is the case until a role has been loaded.
		if(role_level == 0)
			return;
		role_level = UIDataManager.Instance.role.RoleInfo.Level;
		string value = "?ct=role&ac=level&role_id=" + RoleId + "&role_level=" + role_level;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	/// <summary>
	/// Expects the caller to set order_id, amount, Chargegold and exper before the call.
	/// </summary>
	public void ChongZhi()
	{
		resetData();
		string value = "?ct=role&ac=charge&plat_id=" + Plat_Id + "&role_id=" + RoleId +
		 "&role_name=" + RoleName + "&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign + "&order_id=" + order_id +
			"&amount=" + amount + "&gold=" + Chargegold + "&exper=" + exper;
		value += "&model=" + model + "&utma=" + utma + "&imei=" + IMEI;
		SendStatisticsMsg(value);
	}
	
	public void Cost()
	{
		resetData();
		// Item_id is encoded in place, so each call to Cost encodes the stored value again; plain
		// digits such as 11 are left unchanged.
		Item_id = HttpUtility.UrlEncode(Item_id);
		string value = "?ct=role&ac=shop&role_id=" + RoleId + "&role_name=" + RoleName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign + "&type=" + Costtype +
			"&item_id=" + Item_id + "&item_num=" + Item_num;
		value += "&item_type=" + Item_type + "&money=" + CostMoney + "&money_type=" + money_type;
		SendStatisticsMsg(value);
	}
	
	public void Signin()
	{
		resetData();
		string value = "?ct=role&ac=signin&role_id=" + RoleId + "&day_num=" + day_num +
			"&exper=" + exper;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void FinishRegister()
	{
		resetData();
		string value = "?ct=register_statis&ac=finish_register&plat_id=" + Plat_Id + "&user_name=" + UserName +
		 "&channel=" + channel + "&package_name=" + Package_name;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign + "&package_size="
			 + Package_size + "&os=" + OS + "&utma=" + utma 
				 + "&startup_times=" + Startup_times;
		value += "&fill_register_msg_times=" + Fill_register_msg_times;
		SendStatisticsMsg(value);
	}
	
	public void EnterUserInterface()
	{
		// Events in the register_statis group are sent only after the user login reply has marked
		// the account as newly registered.
		if(!isRegTrue)
			return;
		resetData();
		string value = "?ct=register_statis&ac=enter_user_interface&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	public void FinishCreate()
	{

		if(!isRegTrue)
			return;
		resetData();
		string value = "?ct=register_statis&ac=finish_create&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void IntoFightLoading()
	{
		if(!isRegTrue)
			return;
		resetData();
		// resetData runs before the once-only check, so a repeated call still refreshes the token
		// without sending anything.
		if(hasSendIntoFightLoading)
			return;
		hasSendIntoFightLoading = true;
		string value = "?ct=register_statis&ac=into_story_loading&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void IntoFight()
	{
		if(!isRegTrue)
			return;
		resetData();
		if(hasSendIntoFight)
			return;
		hasSendIntoFight = true;
		string value = "?ct=register_statis&ac=into_story&user_name=" + UserName;
		
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void EnterRoleTypeInterface()
	{
		if(!isRegTrue)
			return;
		resetData();
		string value = "?ct=register_statis&ac=enter_role_type_interface&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void FinishCreateRoleType()
	{
		if(!isRegTrue)
			return;
		resetData();
		string value = "?ct=register_statis&ac=finish_create_role_type&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void IntoGameLoading()
	{
		if(!isRegTrue)
			return;
		resetData();
		if(hasSendIntoGameLoading)
			return;
		hasSendIntoGameLoading = true;
		string value = "?ct=register_statis&ac=into_game_loading&user_name=" + UserName;
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		SendStatisticsMsg(value);
	}
	
	public void IntoGame()
	{
		if(!isRegTrue)
			return;
		resetData();
		if(hasSendIntoGame)
			return;
		hasSendIntoGame = true;
		string value = "?ct=register_statis&ac=into_game&user_name=" + UserName;
		
		value += "&server_id=" + serverId + "&token_time=" + token_time + "&sign=" + sign;
		
		SendStatisticsMsg(value);
	}
	
	public void LogActive()
	{
		resetData();
		string value = "?ct=make_log&ac=log_active&utma=" + utma;
		value += "&imei=" + IMEI + "&token_time=" + token_time + "&sign=" + sign +
			"&plat_id=" + Plat_Id;
		
		SendStatisticsMsg(value);
	}
	public void LogTask()
	{
		resetData();
		string value = "?ct=make_log&ac=log_task&server_id=" + serverId;
		
		value += "&role_id=" + RoleId + "&token_time=" + token_time + "&sign=" + sign + 
			"&role_name=" + RoleName + "&task_id=" + task_id;
		
		SendStatisticsMsg(value);
	}
	
	public void LogUserCoin()
	{
		// The change is measured against the coin count stored by the previous log. With
		// remain_Coin 100 and 80 coins now, getCoin is -20, which is reported as 20 with
		// remain_coin 80. The first call compares against 0, so it reports the whole balance.
		getCoin = UIDataManager.Instance.role.RoleInfo.Coin - remain_Coin;
		// When there is no change, nothing is sent and remain_Coin keeps its value.
		if(getCoin == 0)
			return;
		
		// The direction comes from CoinType, not from the sign of the change.
		op_type = CoinType >= 50 ? 0 : 1;
		getCoin = Math.Abs(getCoin);
		remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
		// There is no resetData call here, so token_time and sign are those of the last event that
		// refreshed them.
		string value = "?ct=make_log&ac=log_user_coin&server_id=" + serverId;
		
		value += "&role_id=" + RoleId + "&token_time=" + token_time + "&sign=" + sign +
			"&role_name=" + RoleName;
		
		value += "&op_type=" + op_type + "&type=" + CoinType + "&coin=" + getCoin + "&remain_coin=" +
			remain_Coin ;
		
		SendStatisticsMsg(value);
	}
	
	public void LogUserGold()
	{
		
		// Applies the same delta logic as LogUserCoin to the diamond balance, with GoldType
		// deciding op_type.
		getGold = UIDataManager.Instance.role.RoleInfo.Diamond - remain_Gold;
		if(getGold == 0)
			return;
		op_type = GoldType >= 50 ? 0 : 1;
		getGold = Math.Abs(getGold);
		remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
		string value = "?ct=make_log&ac=log_user_gold&server_id=" + serverId;
		
		value += "&role_id=" + RoleId + "&token_time=" + token_time + "&sign=" + sign +
			"&role_name=" + RoleName;
		
		value += "&op_type=" + op_type + "&type=" + GoldType + "&gold=" + getGold +
			"&remain_gold=" + remain_Gold;
		
		SendStatisticsMsg(value);
	}
	
	
	
	/// <summary>
	/// Reads diamonds and coins live, but takes the VIP values, token_time and sign from the last
	/// resetData, since it never calls resetData itself.
	/// </summary>
	public void RoelUpate()
	{
		int gold = UIDataManager.Instance.role.RoleInfo.Diamond;
		int coin = UIDataManager.Instance.role.RoleInfo.Coin;
		
		string value = "?ct=role&ac=update&server_id=" + serverId;
		
		value += "&role_id=" + RoleId + "&token_time=" + token_time + "&sign=" + sign + 
			"&vip_level=" + Vip_Level + "&vip_exper=" + Vip_Exp;
		
		value += "&gold=" + gold + "&coin=" + coin;
		
		SendStatisticsMsg(value);
	}
	
	
}

/// <summary>
/// Holds msg and state fields and runs the request for one statistics URL. GetInfo only advances
/// when something iterates it, for example StartCoroutine.
/// </summary>
public class ReturnInfo
{
	public string msg;
	public bool state;
	
	
	public ReturnInfo()
	{
		
	}
	
	public void RetruenInfo()
	{
		
	}
	
	
	public IEnumerator GetInfo(string Brandstr)
	{
		Log.Fenritia(StatisticsManager.Instance.RoleId + " roleid",string.Empty);
		Log.Fenritia("统计:" + Brandstr,string.Empty);
		WWW getData = new WWW(Brandstr);
		while(!getData.isDone)
		{
			yield return false;
		}
		
		// Errors are only logged, and isRegTrue keeps its previous value.
		if(getData.error != null)
		{
			Log.Fenritia("errpo" + getData.error,string.Empty);
		}
		else
		{
			Log.Fenritia(getData.text + " Brandstr:" + Brandstr,string.Empty);
			// Only the reply to the user login event is parsed. Its is_reg_account flag decides
			// whether the register_statis events in StatisticsManager are sent.
			if(Brandstr.IndexOf("?ct=user&ac=login") != -1)
			{
				JsonData jsonData = JsonMapper.ToObject(getData.text);
				StatisticsManager.Instance.isRegTrue = (bool)jsonData["is_reg_account"];
				Log.Fenritia(StatisticsManager.Instance.isRegTrue +" :StatisticsManager.Instance.isRegTrue",string.Empty);
			}
		}
	}
}
