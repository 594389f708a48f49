/*
 * Builds the main-screen panel and a strength tooltip component. InitStatic finds buttons, labels
 * and red-dot sprites by fixed child paths under mTrans. AddEvent sends every button's click to
 * OnBtnClicked, which passes on only the clicked GameObject's name through onClickBtn, so the
 * listener tells buttons apart by scene name. SetData fills the currency and strength labels. Show
 * sets red-dot alphas from MainSceneManager.HasNews, then runs server requests and date checks
 * that show or hide entry buttons and call upshow to lay out both grids again. StrengthTime sits
 * on the strength tips icon and writes a tooltip with the current time and the wait until the next
 * point and all strength points recover.
 */
using UnityEngine;

using System.Collections.Generic;
using DG.Tweening;
using System;

public class MainUIView : BasePanel 
{
	/// <summary>
	/// Receives the name of the clicked button's GameObject, not the object itself; with no
	/// listener set, clicks are dropped.
	/// </summary>
	public StringDelegate onClickBtn;
	public List<UISprite> tipsSprite;
	public GameObject bossBtn;
	private GameObject rechargeBtn;
	private GameObject siginInBtn;
	private GameObject bigWheel;
	private GameObject goldGO;
	private GameObject coinGO;
	private GameObject strengthGO;
	
	private UILabel goldLabel;
	private UILabel coinLabel;
	private UILabel strengthLabel;
	private GameObject strengthTipsIcon;
	private FatigueTimer fatigueTimer;
	public GameObject notice;
	public GameObject rank;
    public GameObject firstRecharge;
	public GameObject single;
    public GameObject flashSale;
    public GameObject qiriActivity;
    public GameObject levelActivity;
	public GameObject ActivityNotice;
	public GameObject Intrusion;
    public GameObject fund;
    public GameObject doubleJoe;
	public UIGrid   uiGridOne;
	public UIGrid uiGridTwo;
	public MainUIView(GameObject go):base(go)
	{
	}

	protected override void InitStatic()
	{
		// Filled in this order: 0 Recharge, 1 SignIn, 2 Boss, 3 Level. Show and MainUIMediator
		// address the red dots by these positions, so adding or reordering entries shifts which
		// button each index lights.
		tipsSprite = new List<UISprite>();
		rechargeBtn = mTrans.Find("Btns_Right/UIgridOne/Recharge").gameObject;
		tipsSprite.Add(rechargeBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
		
		siginInBtn = mTrans.Find("Btns_Right/UIgridOne/SignIn").gameObject;
		tipsSprite.Add(siginInBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
		bossBtn = mTrans.Find("Btns_Right/UIgridOne/Boss").gameObject;
		tipsSprite.Add(bossBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
		bigWheel = mTrans.Find("Btns_Right/UIgridTwo/BigWheel").gameObject;
		goldLabel = mTrans.Find("Data/Gold/Label").GetComponent<UILabel>();
		coinLabel = mTrans.Find("Data/Coin/Label").GetComponent<UILabel>();
		strengthLabel = mTrans.Find("Data/Strength/Label").GetComponent<UILabel>();
		strengthTipsIcon = mTrans.Find("Data/Strength/tipsIcon").gameObject;
		// The FatigueTimer is on the strength label's GameObject. It starts disabled, and only
		// SetData turns it on, when strength is below its maximum.
		fatigueTimer = strengthLabel.cachedGameObject.GetComponent<FatigueTimer>();
		fatigueTimer.enabled = false;
		strengthGO = mTrans.Find("Data/Strength").gameObject;
		goldGO = mTrans.Find("Data/Gold").gameObject;
		coinGO = mTrans.Find("Data/Coin").gameObject;
        firstRecharge = mTrans.Find("Btns_Right/UIgridOne/FirstRecharge").gameObject;
		rank = mTrans.Find("Btns_Right/UIgridTwo/Rank").gameObject;
        notice = mTrans.Find("Btns_Right/UIgridOne/Notice").gameObject;
        single = mTrans.Find("Btns_Right/UIgridTwo/single").gameObject;
		flashSale = mTrans.Find("Btns_Right/UIgridTwo/flashSale").gameObject;
		fund = mTrans.Find("Btns_Right/UIgridTwo/fund").gameObject;
		doubleJoe = mTrans.Find("Btns_Right/UIgridTwo/doubleJoe").gameObject;
		qiriActivity = mTrans.Find("Btns_Right/UIgridOne/Qiri").gameObject;
		levelActivity = mTrans.Find("Btns_Right/UIgridOne/Level").gameObject;
		tipsSprite.Add(levelActivity.transform.Find("Sprite_tips").GetComponent<UISprite>());
		ActivityNotice = mTrans.Find("Btns_Right/UIgridTwo/ActivityNotice").gameObject;
		Intrusion = mTrans.Find("Btns_Right/UIgridTwo/Intrusion").gameObject;
		uiGridOne = mTrans.Find("Btns_Right/UIgridOne").GetComponent<UIGrid>();
		uiGridTwo = mTrans.Find ("Btns_Right/UIgridTwo").GetComponent<UIGrid>();
		// StrengthTime.get adds the component only if it is missing, so repeated InitStatic calls
		// reuse one instance.
		StrengthTime.get (strengthTipsIcon).enabled = true;

        // The first-recharge button stays hidden until Show's server reply reports the reward as
        // not yet gained.
        NGUITools.SetActive(firstRecharge, false);
    }

	protected override  void AddEvent()
	{
		// Every button gets the same handler and the same 1f argument. The mediator's switch
		// matches on GameObject names such as "Recharge" or "BigWheel", so renaming a child in the
		// scene stops its case from matching.
		MouseClickEvent.Get (rechargeBtn, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get (siginInBtn, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get (bossBtn, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get(coinGO, 1f).onClick=OnBtnClicked;
		MouseClickEvent.Get(goldGO, 1f).onClick=OnBtnClicked;
		MouseClickEvent.Get(strengthGO, 1f).onClick=OnBtnClicked;
		
		MouseClickEvent.Get(bigWheel, 1f).onClick=OnBtnClicked;
		
		
		MouseClickEvent.Get (single, 1f).onClick=OnBtnClicked;
		MouseClickEvent.Get (flashSale, 1f).onClick=OnBtnClicked;
		MouseClickEvent.Get(fund, 1f).onClick=OnBtnClicked; 
		MouseClickEvent.Get(doubleJoe, 1f).onClick=OnBtnClicked;
		MouseClickEvent.Get (qiriActivity, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get (levelActivity, 1f).onClick = OnBtnClicked;

		MouseClickEvent.Get(firstRecharge, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get(rank, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get(notice, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get(ActivityNotice, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get(Intrusion, 1f).onClick = OnBtnClicked;
	}
	
	/// <summary>
	/// Opens the TipsBoxView strength tab at the strength group's local position; the gold and coin
	/// handlers below do the same for their groups.
	/// </summary>
	private void OnPressStrength(object ob){
		TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.strength,strengthGO.transform.localPosition);
	}

	private void OnPressGold(object ob){
		TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.gold,goldGO.transform.localPosition);
	}
	
	private void OnPressCoin(object ob){
		TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.coin,coinGO.transform.localPosition);
	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}

	/// <summary>
	/// Gold and coin go out as plain integers; strength is shown as "current/max", e.g. 30 and 60
	/// give "30/60" and start the timer. At or above max, the timer's enabled state is left
	/// unchanged.
	/// </summary>
	public void SetData(int coin, int gold, int strength, int strengthMax)
	{

		
		goldLabel.text = gold.ToString();
		coinLabel.text = coin.ToString();
		strengthLabel.text = string.Format("{0}/{1}",strength,strengthMax);
		if(strength < strengthMax)
		{
			fatigueTimer.enabled = true;
		}
	}
	
	/// <summary>
	/// 天的时间限定模块
	/// </summary>
	public void updatySingle()
	{
		// Server time is estimated as now UTC minus localTicks plus serverTicks: if 100 ticks have
		// passed since localTicks, the result is serverTicks + 100, then converted to local time.
		DateTime NowDateTime =  new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
		
		// With no holiday config, the method returns before touching the single button or the
		// grids.
		if (DataReader.holidayListConfig == null || DataReader.holidayListConfig.Count <= 0) {
			return;
		}
		
		// Only the first holiday entry counts. Both ends are parsed by Convert.ToDateTime using
		// the current culture, and both are inclusive.
		DateTime dt = Convert.ToDateTime(DataReader.holidayListConfig[0].OpenTime);
		DateTime dt1 = Convert.ToDateTime(DataReader.holidayListConfig[0].EndTime);
		
		// Either branch calls upshow so the grid closes or opens the single button's slot.
		if(NowDateTime < dt || NowDateTime > dt1){
			NGUITools.SetActive(single, false);
			upshow();
		}
		else{
			NGUITools.SetActive(single, true);
			upshow();
		}
	}
	
	public override void Show (bool isShow)
	{
		base.Show (isShow);
		if(isShow){
			// Indices 0 to 2 read HasNews keys 16, 17 and 18 (Recharge, SignIn, Boss). A missing
			// key or a false value gives alpha 0.
			for(int index = 0, count = 3; index < count; ++index)
			{
				tipsSprite[index].alpha = MainSceneManager.HasNews.ContainsKey(16+index) && MainSceneManager.HasNews[16+index] ? 1 : 0;
			}
			// Index 3 is the Level button's red dot, but it follows the Rank key.
			tipsSprite[3].alpha = MainSceneManager.HasNews.ContainsKey((int)LimitIdEum.Rank) && MainSceneManager.HasNews[(int)LimitIdEum.Rank] ? 1 : 0;
			
			updatySingle();
			
			// The charge record is fetched only while it is null. A null reply is replaced by an
			// empty RoleChargeRecordConfig, so later Show calls skip the request and reuse the
			// cached flag.
			if(UIDataManager.Instance.roleChargeRecordConfig == null){
                //查看首冲礼包是否领取
                Cmds1.GetRoleChargeRec((RoleChargeRecordConfig data) => {
                    if (data == null)
                    {
                        data = new RoleChargeRecordConfig();
                    }
                    UIDataManager.Instance.roleChargeRecordConfig = data;
                    ProgressBar.Instance.Update(0.81f);
                    if (UIDataManager.Instance.roleChargeRecordConfig.IsGainFirstChargeReward)
                    {
                        NGUITools.SetActive(firstRecharge, false);
                        upshow();
                    }
                    else
                    {
                        NGUITools.SetActive(firstRecharge, true);
                        upshow();
                    }
                }, null);
			}

			//重置简单福利入口是否显示
			Cmds1.IsResetChargeIconShow( (bool data) => {
				// This runs on every Show, so the ActivityNotice button follows the latest server
				// answer each time the panel opens.
				ActivityNotice.SetActive(data);
				upshow();
			},null);

            //七日活动开启
            Cmds1.GetSevenActiveList((List<SevenActivityListConfig> lists) => {
                // The list is stored for NewActivityMediator. Here the Qiri button is only ever
                // hidden, when the first entry's CreateDay is above 7, and never shown again.
                NewActivityMediator.Instance.sevenActivityList = lists;
                if(lists[0].CreateDay > 7){
                    NGUITools.SetActive(qiriActivity, false);
                    upshow();
                }
            }, null);
            
            //大转盘入口显示时间
            DateTime NowDateTime =  new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();

            if(DataReader.tTurntableBacks != null && DataReader.tTurntableBacks.TurntableList != null){
                // Only the first turntable entry is used. From each time string, the part before
                // the first space is split on '/' into year, month and day fields, each parsed as
                // an integer.
                TurntableConfig myList = DataReader.tTurntableBacks.TurntableList[0];
                string StartTime = myList.OpenTime;
                string EndTime = myList.EndTime;
                string[] Stime = StartTime.Split(' ')[0].Split('/');
                string[] NTime = EndTime.Split(' ')[0].Split('/');
                // Checks year, then month, then day. Example: start Y/3/10, end Y/3/20; on day 15
                // of month 3 of year Y all three tests pass and the wheel shows, on day 25 the day
                // test fails and it hides.
                if(Int32.Parse(Stime[0]) <= NowDateTime.Year && NowDateTime.Year <= Int32.Parse(NTime[0])){
                    NGUITools.SetActive(bigWheel, true);
                    // When the current year is before the end year, the wheel stays visible and
                    // Show returns at once, without calling upshow on this path.
                    if(NowDateTime.Year < Int32.Parse(NTime[0]))
                        return;
                    if((Int32.Parse(Stime[0]) < NowDateTime.Year || Int32.Parse(Stime[1]) <= NowDateTime.Month) && NowDateTime.Month <= Int32.Parse(NTime[1])){
                        NGUITools.SetActive(bigWheel, true);
                        // Same early return at month level: a month before the end month leaves
                        // the wheel visible and skips the day test and upshow.
                        if(NowDateTime.Month < Int32.Parse(NTime[1]))
                        return;
                        if((Int32.Parse(Stime[0]) < NowDateTime.Year || Int32.Parse(Stime[1]) < NowDateTime.Month || Int32.Parse(Stime[2]) <= NowDateTime.Day) && NowDateTime.Day <= Int32.Parse(NTime[2])){
                            NGUITools.SetActive(bigWheel, true);
                            upshow();
                        }else{
                            NGUITools.SetActive(bigWheel, false);
                            upshow();
                        }
                    }else{
                        NGUITools.SetActive(bigWheel, false);
                        upshow();
                    }
                }else{
                    NGUITools.SetActive(bigWheel, false);
                    upshow();
                }
            }
		}
	}
	
	/// <summary>
	/// Re-lays out both button grids after a visibility change. Every show or hide above ends with
	/// this call, except the early returns.
	/// </summary>
	public void upshow()
	{
		uiGridOne.Reposition();
		uiGridTwo.Reposition();
	}

}



/// <summary>
/// 体力恢复时间。
/// </summary>
public class StrengthTime : MonoBehaviour
{
	/// <summary>
	/// Minutes needed to recover one strength point. Both the point count and the countdown targets
	/// are multiples of it.
	/// </summary>
	public const int StrengthBackTime = 4;
	
	/// <summary>
	/// Reused for both countdowns in AutoFlashTime; after a tick it holds the time until all
	/// strength recovers.
	/// </summary>
	public  TimeSpan tspan3;
	public  TimeSpan famouTimeSpan1;
	
	private int dist;
	private int dis;
	private DateTime serverTime;
	private DateTime day1, day2; 
	
	/// <summary>
	/// Start writes the tooltip once. While the icon is held down, OnPress repeats AutoFlashTime
	/// every second so the countdown updates, and cancels it on release.
	/// </summary>
	private void Start()
	{
			AutoFlashTime();
	}

	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			InvokeRepeating("AutoFlashTime", 0, 1);
		}
		else
		{
			CancelInvoke("AutoFlashTime");
		}
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	/// <summary>
	/// Counts whole points recovered since RecordFatigueTime using estimated server ticks. Example:
	/// 9 minutes elapsed divided by 4-minute steps gives 2, the remainder dropped.
	/// </summary>
	private int getRebackFatigue(){
		
		long ticksNow = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
		long serverTimestamp = ticksNow + UIDataManager.Instance.serverTicks;


		long recordTime = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime; //最后一次计算体力时间
		long additionTimeSpan = serverTimestamp - recordTime;                     //与服务器的差值
		
		long k3 =additionTimeSpan / TimeSpan.FromMinutes(StrengthBackTime).Ticks;    //每次恢复1点体力。所需时间
		
		int fatigue = (int)k3;
		
		return fatigue;
	}
	
	private void AutoFlashTime()
	{
		
		// The first line uses the device clock, DateTime.Now, not the server-adjusted time used
		// for the countdowns.
		string txt = "当前时间:" + string.Format("{0:00}:{1:00}:{2:00}", DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
		
		// Without a role, the component disables itself and registers no tooltip this tick.
		if(UIDataManager.Instance.role == null) {
			this.enabled = false;
			return;
		}
		
		// Points missing to reach MaxFatigue; zero or less means full, and no countdown is
		// computed.
		int allshengyu = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue();
		if(allshengyu <= 0){
			txt += "\n体力已回满";
		}
		else{
			dist = getRebackFatigue();
			dis = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue();
			
			this.serverTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
			// The next point is due (dist+1) steps after the record time. Example: dist 2 gives 12
			// minutes after the record; if 9 minutes have passed, this shows 00:03:00.
			this.day1 = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((dist+1) * StrengthBackTime);
			this.tspan3 = day1 - serverTime;
			txt += "\n下点体力恢复:" + string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds);
			// Full recovery is due (dist+missing) steps after the record. With dist 2 and 5
			// missing that is 28 minutes, and 19 minutes at 9 minutes elapsed. Only the Hours,
			// Minutes and Seconds parts are printed, so whole days do not appear.
			this.day2 = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((dist+allshengyu) * StrengthBackTime);
			this.tspan3 = day2 - serverTime;
			txt += "\n恢复全部体力:" + string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds);
		}
		
		// Registers the tooltip again on each tick, so the text shown is the latest one, offset
		// (-200, 1, 0) from this object.
		TipsManger.Instance.RegisterTips(gameObject, txt, new Vector3(-200, 1, 0), TipsManger.Layer.NORMAL);
	}
	
	/// <summary>
	/// Get-or-add helper: returns the existing StrengthTime on the object, or attaches a new one.
	/// </summary>
	public static StrengthTime get(GameObject gameObj)
	{
		StrengthTime strengthtime = gameObj.GetComponent<StrengthTime>();
		if (strengthtime == null)
		{
			strengthtime = gameObj.AddComponent<StrengthTime>();
		}
		return strengthtime;
	}
}
