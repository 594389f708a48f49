/*
 * Drives a stage-details panel: when shown, it fills the title, stars, enemy grids, reward
 * preview, fatigue cost and remaining-attempt labels according to
 * SceneControl.Instance.battleType. Its buttons start a battle, run a single sweep or a multi
 * sweep, or report the close button's name through onClickBtn. Each sweep click first fetches the
 * stage's star count asynchronously, then either sweeps at once, warns, or opens a MsgBox whose
 * callback (saoDanOneTips, saoDanTenTips, BuyFatigue) carries the request on. Sweeps and stage
 * counts read DataSource.CurrentEnemyZhen, which MainShow replaces when stage info arrives. The
 * sweep callbacks depend on Onewininfo and tenCount, so each must run after its click handler has
 * set that field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MapMessageView : BasePanel
{
	/// <summary>
	/// Called by OnBtnClicked with the clicked GameObject's name; left null, clicks do nothing.
	/// </summary>
	public StringDelegate onClickBtn;
	
	/// <summary>
	/// Holds six grids built in InitStatic; SetEnemy shows one per hero and hides the rest.
	/// </summary>
	private List<EnemyGrid> enemyGridList;
	
	private SaoDangRewardView saoDangReward;
	
	private DropRewardItem rewardItem;
	
	private List<UISprite> starList;
	
	private GameObject tiliGO;
	private GameObject saoDangGO;
	private GameObject starGO;
	
	private GameObject closeBtn;
	
	private GameObject saoDangOneBtn;
	private GameObject saoDangTenBtn;
	
	private GameObject enterBtn;
	private UISprite enterBtnBg;
	private UISprite enterBtnText;
	
	private UITexture bossIcon;
	
	private UILabel saoDangTimesLeftLabel;
	private UILabel titleLabel;
	private UILabel tiliLabel;
	private UILabel dupLeftTimeLabel;
	private UILabel saoDangLeftTimeLabel;
	private UILabel descLabel;
	private UILabel fightAmountLabel;
	
	
	private GameObject hardDoubleTips;
	
	/// <summary>
	/// Stage's remaining attempts as read by the last multi-sweep click, before the per-chapter cap
	/// is applied.
	/// </summary>
	private int times;
	
	
	/// <summary>
	/// Sum of HeroFightNum over the shown enemies, rebuilt by SetEnemy and scaled by 1.6 for the
	/// label.
	/// </summary>
	private double fightAmount;
	
	/// <summary>
	/// Single-sweep request built on click and sent later by saoDanOneTips, possibly after a MsgBox
	/// confirmation.
	/// </summary>
	private WinInfo Onewininfo;
	/// <summary>
	/// Capped sweep count chosen by OnSaoDangTenTimeClicked and reused by saoDanTenTips to build
	/// its request.
	/// </summary>
	private int tenCount;
	/// <summary>
	/// Per-sweep cap: 10 for chapters up to 50 and 3 above, reset on each multi-sweep click.
	/// </summary>
	private int maxSaodanTenTime =10;
	public MapMessageView(GameObject go) : base(go){}
	
	/// <summary>
	/// Finds every widget under the panel's transform by path, so renaming a child in the prefab
	/// breaks the lookup here.
	/// </summary>
	protected override void InitStatic ()
	{
		titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
		
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		
		enterBtn = mTrans.Find("EnterBtn").gameObject;
		enterBtnBg = mTrans.Find("EnterBtn/Background").GetComponent<UISprite>();
		enterBtnText = mTrans.Find("EnterBtn/Sprite").GetComponent<UISprite>();
		
		saoDangReward = new SaoDangRewardView(mTrans.Find("SaoDangReward").gameObject);
		
		rewardItem = new DropRewardItem( mTrans.Find("Detial/Reward/Item").gameObject, null);
		hardDoubleTips = mTrans.Find("Detial/Reward/DoubleTips").gameObject;
		
		starGO = mTrans.Find("Detial/Star").gameObject;
		fightAmountLabel = starGO.transform.Find("FightAmount").GetComponent<UILabel>();
		
		
		starList = new List<UISprite>();
		
		// Expects exactly three star sprites named Item0 to Item2 under Detial/Star.
		for(int i=0;i<3;i++){
			starList.Add( starGO.transform.Find("Item"+i).GetComponent<UISprite>() );
		}
		
		enemyGridList = new List<EnemyGrid>();
		
		EnemyGrid grid = null;
		
		GameObject gridGO = null;
		
		Vector3 origPos = Vector3.zero;
		
		// Reuses the prefab's single Enemy child as grid 0 and clones it five times into the same
		// parent, each shifted i*100 units right of the original; for example i=3 lands at
		// origPos+(300,0,0).
		for(int i=0;i<6;i++){
			if(gridGO==null){
				gridGO = mTrans.Find("Detial/Enemys/Enemy").gameObject;
				grid = new EnemyGrid(gridGO);
				origPos = gridGO.transform.localPosition ;
			}else{
				GameObject go = GameObject.Instantiate(gridGO) as GameObject;
				UITool.AddChild(go,gridGO.transform.parent.gameObject);
				go.transform.localPosition =  origPos + new Vector3(i*100,0,0) ;
				grid = new EnemyGrid(go);
			}
			
			enemyGridList.Add(grid);
		}
		
		saoDangGO = mTrans.Find("Detial/SaoDang").gameObject;
		saoDangTimesLeftLabel = mTrans.Find("Detial/SaoDang/TenTimesBtn/Times").GetComponent<UILabel>();
		saoDangLeftTimeLabel = mTrans.Find("Detial/SaoDang/Detials/SaoDangLeftTime").GetComponent<UILabel>();
		saoDangOneBtn = mTrans.Find("Detial/SaoDang/OneTimesBtn").gameObject;
		saoDangTenBtn = mTrans.Find("Detial/SaoDang/TenTimesBtn").gameObject;
		dupLeftTimeLabel = mTrans.Find("Detial/SaoDang/Detials/DupLeftTime").GetComponent<UILabel>();
		descLabel = mTrans.Find("Detial/DescLabel").GetComponent<UILabel>();
		
		tiliGO = mTrans.Find("Detial/Tili").gameObject;
		tiliLabel = tiliGO.transform.Find("Count").GetComponent<UILabel>();
		
		bossIcon = mTrans.Find("Detial/Boss/Icon").GetComponent<UITexture>();
	}
	
	/// <summary>
	/// Routes each button through MouseClickEvent; must run after InitStatic has found the button
	/// objects.
	/// </summary>
	protected override void AddEvent ()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(saoDangOneBtn).onClick = OnSaoDangOneTimeClicked;
		MouseClickEvent.Get(saoDangTenBtn).onClick = OnSaoDangTenTimeClicked;
		
		MouseClickEvent.Get(enterBtn).onClick = OnEnterBtnClicked;
	}
	/// <summary>
	/// Opens the VIP view only when the MsgBox reports true.
	/// </summary>
	private void GoToVip(bool is_Click)
	{
		if(is_Click)
		{
			Facade.Instance.SendNotification ("OPEN_VIP_VIEW",VipView.VipType.TWO);
			
		}
	}
	//单次扫荡
	private void OnSaoDangOneTimeClicked(GameObject ob)
	{
		// Chapter and stage come from CurrentEnemyZhen, while the star and attempt lookups below
		// use the selected chapter and section, so both must refer to the same stage.
		int chapter = DataSource.CurrentEnemyZhen .Chapter ;
		int stage = DataSource.CurrentEnemyZhen.Stage ;
		
		Onewininfo = new WinInfo ();
		Onewininfo.Chapter = DataSource.CurrentEnemyZhen.Chapter;
		Onewininfo.Stage = DataSource.CurrentEnemyZhen.Stage; 
		Onewininfo.Count = 1;
		
		// All checks run inside the star callback because the star count arrives asynchronously.
		UIDataManager.Instance.GetLevelStar(
			UIDataManager.Instance.chapterSelected,
			UIDataManager.Instance.sectionSelected,
			delegate(int starAmount) { 
				int leftTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
				int maxTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
				int needFatigue = DataSource.CurrentEnemyZhen.Fatigue;
				int currFatigue = FatigueTimer.GetCurrFatigue();
				int lastTime = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected,UIDataManager.Instance.sectionSelected);
				// Direct sweep needs remaining attempts, three stars, enough fatigue, more than
				// two free bag slots and a positive daily sweep count.
				if(lastTime > 0 &&  starAmount == 3 && currFatigue >= needFatigue && currFatigue > 0 &&  UIDataManager.Instance.GetBagRemainNum() > 2 && leftTimes > 0)
				{
					// Stage 8 of a chapter sweeps directly only while its own attempt count is
					// non-zero; every other stage passes this check.
					if (stage!=8 || stage==8 && UIDataManager.Instance.GetLevelLastTimes(chapter,stage)!=0)
					{
						saoDanOneTips(true);
						return;
					}
				}
			 
				// The fallbacks run in order, so only the first failing condition produces a
				// message; if none of them match, the click does nothing.
				if (starAmount < 3)
				{
					UITool.ShowFloatMsg (Localization.Get ("三星通关后才可以扫荡"), 2f);
					return;
				}
			 
				if (UITool.CheckBagFull (10))
				{
					return;
				}

				if(currFatigue < needFatigue || currFatigue <=0)
				{
					ShopConfig config = DataReader.GetShopConfig(BuyShopItemType.BuyFatigue.ToString());
					int needGold = config.currPrice;
					int FatigueAmount = config.effectValue;
					MsgBox.Instance.Show(BuyFatigue,string.Empty,string.Format(Localization.Get("体力不足，是否花费{0}点元宝购买{1}点体力?"),needGold,FatigueAmount),Localization.Get("返回"),Localization.Get("购买体力"),false);
					return;
				}
				// With no daily sweeps left, the MsgBox offers a paid sweep and passes its answer
				// to saoDanOneTips.
				if(leftTimes <= 0)
				{
					ShopConfig scfig = DataReader.GetShopConfig (BuyShopItemType.DiamondSaoDan.ToString());
					MsgBox.Instance.Show (saoDanOneTips, Localization.Get("提示"), Localization.Get("确定花费")+scfig  .currPrice +Localization.Get("元宝进行扫荡"), Localization.Get("确定"), Localization.Get("取消"), true);
					return ;
				}
		});
	}
	
	/// <summary>
	/// Used as the callback of the fatigue MsgBoxes: a true result returns without buying, false
	/// goes on to the purchase.
	/// </summary>
	private void BuyFatigue(bool state)
	{
		if(state)
		{
			return ;
		}
		
		UITool.ShowLoading(true,true,string.Empty);
		int leftBuyFatigueNum = UIDataManager.Instance.role.RoleInfo.LeftBuyFatigueNum;
		int maxBuyFatigueNum = UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;
		// Purchases already made today, shown in the limit message; e.g. max 5 with 0 left gives
		// 5.
		int haveBuyFatigueNum = maxBuyFatigueNum - leftBuyFatigueNum;
		
		if(leftBuyFatigueNum <= 0)
		{
			UITool.ShowLoading(false,true,string.Empty);
			MsgBox.Instance.Show(GoToVip,Localization.Get("提示"),string.Format(Localization.Get("今天已购买体力{0}次,购买体力次数不足，提升vip等级可以获得更多次数"),haveBuyFatigueNum),Localization.Get("查看特权"),Localization.Get("取消"),true);
			return ;
		}
		
		ShopConfig scfig = DataReader.GetShopConfig (BuyShopItemType.BuyFatigue.ToString());
		
		BuyData bdata = new BuyData()
			{
				BuyShopItemType = scfig._id,
			};
		// The loading indicator stays up until the purchase callback adds the rewards and hides
		// it.
		Cmds1.BuyShopItem(bdata,delegate(RewardConfig param) 
		{ 
			UIDataManager.Instance.AddRewardData(param, false,true);
			UITool.ShowLoading(false,true,string.Empty);
			UITool.ShowFloatMsg(Localization.Get("购买成功"),2f);
		},
		null);
	}
	
	//扫荡
	private void saoDanOneTips(bool value)
	{
		//扫荡押镇
		if(value)
		{
			// Sends Onewininfo, set by the latest single-sweep click, through the same WinTenTime
			// call the multi sweep uses.
			int maxleftTimes=UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
			UITool.ShowLoading(true,true,string.Empty);
			StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond ;
			StatisticsManager.Instance.GoldType = 53;
			// Keeps the pre-sweep RoleInfo so a level change in the reward can trigger the
			// level-up animation.
			RoleInfo rInfo = UIDataManager.Instance.role.RoleInfo;//记录战前等级信息
			Cmds1.WinTenTime(Onewininfo,delegate(GetShaoDanReward1Config param) { 
				UITool.ShowLoading(false,true,string.Empty);
				UIDataManager.Instance.AddRewardData(param.Rewards, false,true);
			
				saoDangReward.Show(true);
				saoDangReward.ShowReward(param.rewadlist);
				
				saoDangLeftTimeLabel.text = string.Format("{0}/{1}",UIDataManager.Instance.role.RoleInfo.LeftDateTime,maxleftTimes);
				
				//扫荡要-1次
				UIDataManager.Instance.ReduceLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter,DataSource.CurrentEnemyZhen.Stage,1);
				TimeShow(DataSource.CurrentEnemyZhen.Chapter,DataSource.CurrentEnemyZhen.Stage);
				
				StatisticsManager.Instance.LogUserGold();
				// The level-up animation runs only when the reward carries role info whose level
				// differs from the saved one.
				if(param.Rewards.roleInfo != null && param.Rewards.roleInfo.Level != rInfo.Level) {
					UITool.shengJi.AnitionGo(rInfo.Level,param.Rewards.roleInfo.Level, rInfo.Leadership,param.Rewards.roleInfo.Leadership);
				}
			}, null);
		}
	}
	
	/// <summary>
	/// Caps the sweep count at the stage's remaining attempts and the chapter cap: chapter 30 with
	/// 7 attempts gives 7; chapter 60 with 5 gives 3.
	/// </summary>
	private void OnSaoDangTenTimeClicked(GameObject ob)
	{
		
		int chapter = DataSource.CurrentEnemyZhen.Chapter ;
		int stage = DataSource.CurrentEnemyZhen.Stage;
		times =  UIDataManager.Instance.GetLevelLastTimes(chapter,stage);
		int acount = times;
		Log.Cly(chapter+" "+ stage+" "+times,"");
		if(chapter <= 50)
		{
			maxSaodanTenTime = 10;
		}
		else
		{
			maxSaodanTenTime = 3;
		}
		if (acount > maxSaodanTenTime)
		{
			acount = maxSaodanTenTime;
		}
		
		Log.Cly(acount + " -----","");
		// Zero remaining attempts stops here, before the server is asked for stars.
		if (acount == 0)
		{
			MsgBox.Instance.Show (null, string.Empty, Localization.Get ("该副本挑战次数不足"), Localization.Get ("确定"));
			return;
		}
		
		if (acount < maxSaodanTenTime)
		{
			tenCount = acount;
		}
		else
		{
			tenCount = maxSaodanTenTime;
		}
		
		// Built from the selected chapter and section, with Count set to the capped tenCount.
		WinInfo wininfo = new WinInfo ();
		wininfo.Chapter = UIDataManager.Instance.chapterSelected;
		wininfo.Stage = UIDataManager.Instance.sectionSelected;
		wininfo.Count = tenCount;
		
		UIDataManager.Instance.GetLevelStar(
			UIDataManager.Instance.chapterSelected,
			UIDataManager.Instance.sectionSelected,
			delegate(int starAmount) { 
				Log.Cly("444 :" +wininfo.Count);
				int leftTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
				int maxTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
				int needFatigue = DataSource.CurrentEnemyZhen.Fatigue;
				int currFatigue = FatigueTimer.GetCurrFatigue();
				
				// Direct multi sweep needs three stars, fatigue of needFatigue times count, one
				// free bag slot per sweep and at least count daily sweeps left.
				if( wininfo.Count > 0 &&  starAmount == 3 && currFatigue >= needFatigue*wininfo.Count && UIDataManager.Instance.GetBagRemainNum() >=  1*wininfo.Count && leftTimes >=wininfo.Count )
				{
					saoDanTenTips(true);
					return;
				}
			 
				if (starAmount < 3)
				{
					MsgBox.Instance.Show (null,string.Empty, "三星通关后才可扫荡" , Localization.Get ("确定"));
					return;
				}
			 
				if (UITool.CheckBagFull (10))
				{
					return;
				}
				// Fatigue is checked against acount, which equals tenCount; e.g. a fatigue cost of
				// 6 and 3 sweeps needs 18.
				if(currFatigue < needFatigue * acount || currFatigue <=0)
				{
					ShopConfig config = DataReader.GetShopConfig(BuyShopItemType.BuyFatigue.ToString());
					int needGold = config.currPrice;
					int FatigueAmount = config.effectValue;
					MsgBox.Instance.Show(BuyFatigue,string.Empty,string.Format("体力不足，是否花费{0}点元宝购买{1}点体力?",needGold,FatigueAmount),Localization.Get("返回"),Localization.Get("购买体力"),false);
					return;
				}
				// Prices only the shortfall: with tenCount 7, leftTimes 4 and a unit price of 20,
				// the prompt asks for 60.
				if (leftTimes < maxSaodanTenTime)
				{
					ShopConfig scfig = DataReader.GetShopConfig (BuyShopItemType.DiamondSaoDan.ToString());
					MsgBox.Instance.Show (saoDanTenTips, Localization.Get("提示"),  Localization.Get("确定花费")+(tenCount-leftTimes)*scfig  .currPrice +Localization.Get("元宝进行扫荡"), Localization.Get("确定"), Localization.Get("取消"), true);
					return ;
				}
			 
				if (wininfo.Count < 1)
				{
					MsgBox.Instance.Show (null, string.Empty, Localization.Get ("扫荡次数不足"), Localization.Get ("确定"));
					return;
				}
			 
			 
		});
	}
	
	
	/// <summary>
	/// Rebuilds the request from tenCount, so OnSaoDangTenTimeClicked must have run first.
	/// </summary>
	private void saoDanTenTips(bool value)
	{
		//扫荡多次
		if(value)
		{
			
			WinInfo wininfo = new WinInfo ();
			wininfo.Chapter = UIDataManager.Instance.chapterSelected;
			wininfo.Stage = UIDataManager.Instance.sectionSelected;
			wininfo.Count =tenCount ;
		
			StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond ;
			StatisticsManager.Instance.GoldType = 53;
			RoleInfo rInfo = UIDataManager.Instance.role.RoleInfo;//记录战前等级信息
			UITool.ShowLoading(true,true,string.Empty);
			Cmds1.WinTenTime(wininfo,delegate(GetShaoDanReward1Config param) { 
				UITool.ShowLoading(false,true,string.Empty);
				UIDataManager.Instance.AddRewardData(param.Rewards, false,true);
				
				StatisticsManager.Instance.LogUserGold();
				saoDangReward.Show(true);
				saoDangReward.ShowReward(param.rewadlist);
				
				//十连扫荡要-X次
				UIDataManager.Instance.ReduceLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter,DataSource.CurrentEnemyZhen.Stage,wininfo.Count);
				TimeShow(DataSource.CurrentEnemyZhen.Chapter,DataSource.CurrentEnemyZhen.Stage);
			
				saoDangLeftTimeLabel.text = string.Format("{0}/{1}",UIDataManager.Instance.role.RoleInfo.LeftDateTime,UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime);
				
				int lastTime = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected,UIDataManager.Instance.sectionSelected);
				// Above chapter 50, running out of attempts switches the enter button to its
				// buy-attempts sprites; lower chapters keep the battle sprites.
				if(UIDataManager.Instance.chapterSelected > 50)
				{
					enterBtnText.spriteName = lastTime <= 0? "购买次数" : "进入战斗";
					enterBtnBg.spriteName =lastTime <= 0 ? "button1_green" : "button1_red";
				}
				else
				{
					enterBtnBg.spriteName ="button1_red";
					enterBtnText.spriteName ="进入战斗";
				}
				if(param.Rewards.roleInfo != null && param.Rewards.roleInfo.Level != rInfo.Level) {
					UITool.shengJi.AnitionGo(rInfo.Level,param.Rewards.roleInfo.Level, rInfo.Leadership,param.Rewards.roleInfo.Leadership);
				}
			}, null);
		}
	}
	
	/// <summary>
	/// Forwards the clicked object's name, letting the owner tell buttons apart.
	/// </summary>
	private void OnBtnClicked(GameObject source)
	{
		if(onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}
	
	/// <summary>
	/// Fatigue cost is 0 when no stage is loaded, so the fatigue check passes in that case.
	/// </summary>
	private void OnEnterBtnClicked(GameObject source)
	{
		int needFatigue = 0;
		if (DataSource.CurrentEnemyZhen != null)
		{
			needFatigue = DataSource.CurrentEnemyZhen.Fatigue;
		}
		
		int lastTime = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected,UIDataManager.Instance.sectionSelected);
		
		switch (SceneControl.Instance.battleType)
		{
		case SceneControl.BattleType.Level:
			// Level battles need at least one attempt; above chapter 50 an empty count buys more
			// instead, below it shows a message.
			if(lastTime >= 1 )
			{
				if(UITool.CheckBagFull(4))
				{
					return;
				}
				if (FatigueTimer.GetCurrFatigue() >= needFatigue)
				{
					// Players with the Helper limit entry go to helper selection first, all others
					// straight to the formation view.
					if (UIDataManager.Instance.role.LimitDic.ContainsKey (LimitIdEum.Helper))
					{
						Facade.Instance.SendNotification ("OPEN_AID_SELECT");
					}
					else
					{
						Facade.Instance.SendNotification ("OPEN_EMBATTLE");
					}
					
				}
				else
				{
					ShopConfig config = DataReader.GetShopConfig(BuyShopItemType.BuyFatigue.ToString());
					int needGold = config.currPrice;
					int FatigueAmount = config.effectValue;
					MsgBox.Instance.Show(BuyFatigue,string.Empty,string.Format("体力不足，是否花费{0}点元宝购买{1}点体力?",needGold,FatigueAmount),Localization.Get("返回"),Localization.Get("购买体力"),false);
				}
			}
			else if(UIDataManager.Instance.chapterSelected > 50)
			{
				buyTime(true);
			}
			else
			{
				MsgBox.Instance.Show(null,string.Empty,Localization.Get("挑战次数已经用完"),Localization.Get("确定"));
			}
			break;
		// Tower battles skip the attempt and fatigue checks and only need bag space.
		case SceneControl.BattleType.PaTaDup:
			if(UITool.CheckBagFull(4))
			{
				return;
			}
			if (UIDataManager.Instance.role.LimitDic.ContainsKey (LimitIdEum.Helper))
			{
				Facade.Instance.SendNotification ("OPEN_AID_SELECT");
			}
			else
			{
				Facade.Instance.SendNotification ("OPEN_EMBATTLE");
			}
			break;
		case SceneControl.BattleType.TimeLimitDup:
			{
				if(UITool.CheckBagFull(4))
				{
					return;
				}
				int currFatigue1 = FatigueTimer.GetCurrFatigue();
				if(currFatigue1 < needFatigue || currFatigue1 <=0)
				{
					ShopConfig config = DataReader.GetShopConfig(BuyShopItemType.BuyFatigue.ToString());
					int needGold = config.currPrice;
					int FatigueAmount = config.effectValue;
					MsgBox.Instance.Show(BuyFatigue,string.Empty,string.Format("体力不足，是否花费{0}点元宝购买{1}点体力?",needGold,FatigueAmount),Localization.Get("返回"),Localization.Get("购买体力"),false);
					return;
				}
				if (UIDataManager.Instance.role.LimitDic.ContainsKey (LimitIdEum.Helper))
				{
					Facade.Instance.SendNotification ("OPEN_AID_SELECT");
				}
				else
				{
					Facade.Instance.SendNotification ("OPEN_EMBATTLE");
				}
				break;
			}
		// Experience battles start nothing from this button.
		case SceneControl.BattleType.Experience:
			
			break;
			
		}
		
		// Runs after any case that breaks, but early returns on a full bag or missing fatigue skip
		// it.
		NewGuildManager.Instance.removeGuild(cachedGO);
		
	}
	
	/// <summary>
	/// Ignores its argument and starts the hard-stage attempt purchase.
	/// </summary>
	private void buyTime(bool value)
	{
		UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyHardStageNum);
	}
	
	
	/// <summary>
	/// Resets the enter button to its battle sprites and hides the double-reward tip before the
	/// per-type fill may change them.
	/// </summary>
	public override void Show (bool isShow)
	{
		base.Show (isShow);
		
		enterBtnBg.spriteName ="button1_red";
		enterBtnText.spriteName ="进入战斗";
		
		if(isShow)
		{
			hardDoubleTips.SetActive(false);
			switch (SceneControl.Instance.battleType)
			{
			case SceneControl.BattleType.Level:
				MainShow();
				break;
			case SceneControl.BattleType.PaTaDup:
				PaTaDupShow();
				break;
			case SceneControl.BattleType.TimeLimitDup:
				TimeLimitDupShow();
				break;
			case SceneControl.BattleType.Experience:
				ExperienceShow();
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Refreshes the enter button and both attempt labels from the stage's remaining attempts.
	/// </summary>
	public void TimeShow(int chapter,int section)
	{
		int lastTime = UIDataManager.Instance.GetLevelLastTimes(chapter,section);
		
		// Level stages up to chapter 50 always show the battle sprites; other cases switch to buy
		// sprites once attempts reach zero.
		if(SceneControl.Instance.battleType == SceneControl.BattleType.Level && UIDataManager.Instance.chapterSelected <= 50)
		{
			enterBtnText.spriteName = "进入战斗";
			enterBtnBg.spriteName = "button1_red";
		}
		else
		{
			enterBtnText.spriteName = lastTime <= 0? "购买次数" : "进入战斗";
			enterBtnBg.spriteName = lastTime <= 0 ? "button1_green" : "button1_red";
		}
		dupLeftTimeLabel.text = Localization.Get("今日剩余副本次数:") +  lastTime.ToString();
		// Multi-sweep label caps at 10, e.g. 14 attempts shows 10 and 4 shows 4.
		if(lastTime <= 10)
		{
			saoDangTimesLeftLabel.text = lastTime.ToString();
		}
		else
		{
			saoDangTimesLeftLabel.text = "10";
		}
		
		
	}
	/// <summary>
	/// Refreshes the counts for CurrentEnemyZhen, i.e. the stage stored by the last stage-info
	/// load.
	/// </summary>
	public void UpdataStageRecod()
	{
		TimeShow(DataSource.CurrentEnemyZhen.Chapter,DataSource.CurrentEnemyZhen.Stage);
	}
	
	/// <summary>
	/// Shows the loading indicator, which stays up until the stage-info callback hides it.
	/// </summary>
	private void MainShow()
	{
		saoDangGO.SetActive(true);
		starGO.SetActive(true);
		StarShow();
		int chapter = UIDataManager.Instance.chapterSelected;
		int stageIdx2 = UIDataManager.Instance.sectionSelected;
		
		TimeShow(chapter,stageIdx2);
		saoDangLeftTimeLabel.text = string.Format("{0}/{1}",UIDataManager.Instance.role.RoleInfo.LeftDateTime,UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime);
		
		
		UITool.ShowLoading(true,true,string.Empty);
		//判断是否显示双倍提示
		if (chapter > 50)
		{
			// hardDouble is cached: above 0 shows the tip, 0 hides it, and below 0 queries the
			// server and stores 1 or 0 from the answer.
			hardDoubleTips.SetActive(  UIDataManager.Instance.hardDouble>0);
			if(UIDataManager.Instance.hardDouble < 0)
			{
				Cmds1.IsShowWeekendDouble(delegate(bool rusult) { 
					UIDataManager.Instance.hardDouble = rusult ?1:0;
					hardDoubleTips.SetActive(   rusult );
				},null);
			}
		}
		UIDataManager.Instance.GetStageInfo(chapter,stageIdx2,delegate(ZhenConfig param) { 
				UITool.ShowLoading(false,true,string.Empty);
				bossIcon.alpha = 1f;
				TextureManager.Instance.cardHero.SetTexture(param.NPCid,bossIcon);
				bossIcon.MakePixelPerfect();
				titleLabel.text = param.Name.ToString();
				
				tiliGO.SetActive(true);
				tiliLabel.text = param.Fatigue.ToString();
				descLabel.text = param.Describest;
				
				// Stores the loaded stage so the sweep and enter handlers read this stage's
				// fatigue, chapter and stage.
				DataSource.CurrentEnemyZhen = param;
				
				SetReward(param.Drop.DropStForShow);
				
				SetEnemy(param.GetListHero());
				// Read after SetEnemy has summed the heroes, e.g. a total of 1000 displays as
				// 1600.
				fightAmountLabel.text = ((int)( fightAmount * 1.6)).ToString();
		});
	}
	
	private void StarShow()
	{
		UIDataManager.Instance.GetLevelStar(
			UIDataManager.Instance.chapterSelected,
			UIDataManager.Instance.sectionSelected,
			delegate(int starNum) { SetStar(starNum); });
	}
	
	
	
	
	/// <summary>
	/// Shows the first starNum stars and hides the rest: 2 stars makes Item0 and Item1 visible and
	/// Item2 hidden.
	/// </summary>
	private void SetStar(int starNum)
	{
		for (int i = 0,cnt = starList.Count; i < cnt; i++)
		{
			starList[i].alpha = i>=starNum?0:1;
		}
	}
	
	
	
	
	/// <summary>
	/// Tower view: enemies come from the first tower config and rewards from the last one's
	/// AllDropStr.
	/// </summary>
	private void PaTaDupShow()
	{
		saoDangGO.SetActive(false);
		
		tiliGO.SetActive(false);
		
		 starGO.SetActive(false);
		
		titleLabel.text = Localization.Get("爬塔");
		descLabel.text = Localization.Get("神塔艰难无比");

		SetEnemy(DataSource.PaTaZhenConfigs[0].GetListHero());
		
		SetReward(DataSource.PaTaZhenConfigs[DataSource.PaTaZhenConfigs.Count-1].AllDropStr.DropStForShow);
	}
	
	private void TimeLimitDupShow()
	{
		saoDangGO.SetActive(false);
		
		starGO.SetActive(true);
		
		// Stars come from the stored stage's Star value, not from the server lookup used for level
		// stages.
		int starAmount = DataSource.CurrentEnemyZhen.Star;
		
		SetStar(starAmount);
		
		fightAmount = 0f;
		
		bossIcon.alpha = 1f;
		TextureManager.Instance.cardHero.SetTexture(DataSource.CurrentEnemyZhen.NPCid,bossIcon);
		bossIcon.MakePixelPerfect();
		
		titleLabel.text = DataSource.CurrentEnemyZhen.Name.ToString();
		
		tiliLabel.text = DataSource.CurrentEnemyZhen.Fatigue.ToString();
		
		descLabel.text = DataSource.CurrentEnemyZhen.Describest.ToString();
		
		List<KeyValuePair<string, int>> itemDropList = new List<KeyValuePair<string, int>>();
		List<string> cardDropList = new List<string>();
		
		// Enemies and rewards wait for the stage-info load; the header fields above are set at
		// once from the stored stage.
		UIDataManager.Instance.GetStageInfo(DataSource.CurrentEnemyZhen.Chapter,DataSource.CurrentEnemyZhen.Stage,
		                                    delegate(ZhenConfig param) { 
			
			SetReward(param.Drop.DropStForShow);
			SetEnemy(param.GetListHero());
			fightAmountLabel.text = ((int)( fightAmount *1.6f)).ToString();
		});
	}
	
	private void ExperienceShow()
	{
		saoDangGO.SetActive(false);
		
		tiliGO.SetActive(false);

		starGO.SetActive(false);
	}
	
	private void HeroResLoaded(ResLoader data)
	{}
	
	private void SetReward(string data)
	{
		rewardItem.ResetItemVO(data);
	}
	
	/// <summary>
	/// A null list counts as empty and hides every grid; only the first six heroes are shown and
	/// added to the fight total.
	/// </summary>
	private void SetEnemy(List<HeroConfig> heroList)
	{
		int heroListCount = heroList == null ? 0 : heroList.Count;
		fightAmount = 0f;
		
		for (int i = 0,cnt = enemyGridList.Count;i < cnt; i++)
		{
			EnemyGrid grid = enemyGridList[i];
			
			if(i < heroListCount)
			{
				HeroConfig heroInfo = heroList[i];
				double curFightAmount = heroInfo.HeroFightNum();
				fightAmount  += curFightAmount;
				grid.Show(true);
				grid.SetVO(heroInfo);
			}
			else 
			{
				grid.Show(false);
			}
		}
	}
	
	/// <summary>
	/// One enemy slot: shows a hero's card icon and quality background, registers its tip, and
	/// toggles the boss tag.
	/// </summary>
	public class EnemyGrid : BaseView
	{
		private UISprite iconSprite;
		private UISprite iconBg;
		
		private UISprite bossTag;
		
		public EnemyGrid(GameObject go) : base (go){}
		
		protected override void InitStatic ()
		{
			iconSprite =mTrans.GetComponent<UISprite>();
			
			iconBg = mTrans.Find("Bg").GetComponent<UISprite>();
			
			bossTag = mTrans.Find("BossTag").GetComponent<UISprite>();
		}
		
		public void SetVO( HeroConfig vo)
		{
			TipsManger.Instance.RegisterTips(cachedGO, vo);
			
			UITool.SetCardIcon(iconSprite,iconBg,vo.Name,vo.LvData.Quality);
			// The boss tag is visible only for hero ids whose first character is "2".
			if (vo._id.Substring (0, 1) == "2")
			{
				bossTag.alpha =1;
			}
			else
			{
				bossTag.alpha =0;
			}
		}
	}
}
