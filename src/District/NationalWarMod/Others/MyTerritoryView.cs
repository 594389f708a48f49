/*
 * Main territory panel: lists six fief slots, totals their hourly output, shows science bonuses
 * and a plunder-related timer, and routes slot clicks either to a harvest request or to the
 * ManagementView upgrade panel. The first time Show runs, it fetches the role fief config from the
 * server and caches it in FengFieldData. setMyInformation then stores the config, fills the slots
 * and labels, and starts the timers. Two per-second callbacks run afterwards: one flags slots that
 * are ready to harvest and one ticks the timer label; RemoveTimer detaches both. Clicks on buttons
 * other than slots are forwarded by name through onClickBtn.
 */
using UnityEngine;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;

/// <summary>
/// 我的领土面板
/// </summary>
public class MyTerritoryView:BaseView
{
	/// <summary>
	/// Number of slot objects, looked up as item0 to item5 and matched to dictionary keys 1 to 6.
	/// </summary>
	private const int TotalItem= 6;
	/// <summary>
	/// Minutes that must pass after a slot's HarvestTime before GetTimerHander marks it
	/// harvestable.
	/// </summary>
	public const int GetSpan=5;//可以收获的时间间隔，5分钟
	
	/// <summary>
	/// Receives the clicked button's object name; it is only invoked once roleFiefconfig is set.
	/// </summary>
	public StringDelegate onClickBtn;

	/// <summary>
	/// Assigned from outside. ItemClick calls it, so it must be set before a non-harvestable slot
	/// is clicked.
	/// </summary>
	public ManagementView managementView;
	// 收入文本
	private UILabel lab1;
	private UILabel lab2;
	// 时间文本
	private UILabel time;
	private GameObject timeObj;
	// 花费文本
	private UILabel CostLab;
	public UILabel fightLab;
	public UILabel technologyContent1;
	public UILabel technologyContent2;
	public UILabel technologyContent3;
	public UILabel technologyContent4;
	public UILabel technologyContent5;
	public UISprite spriteName;

	/// <summary>
	/// Index i holds the view for slot i+1.
	/// </summary>
	private List<TerritoryItem> items = new List<TerritoryItem>();

	private GameObject item6;
	private UILabel lab_1;
	private UILabel lab_2;
	private UILabel labNum;
	//规则
	private GameObject ruleGO;
	private GameObject ruleCloseBtn;

	private GameObject ruleBtn;

	//掠夺
	private GameObject plunderBtn;
	//复仇
	private GameObject revencgeBtn;

	/// <summary>
	/// Set only by setMyInformation; the click handlers ignore input while it is null.
	/// </summary>
	private RoleFiefConfig roleFiefconfig;
	private ShopConfig bagGridProp;
	public DefendCardItemView defendView;

	private GameObject ScienceLvSp;
	private UISprite ScienceLvSprite;


	private ScienceView scienceView;
	public MyTerritoryView(GameObject go):base(go)
	{
		// Shop entry whose GetCostByTimes, applied to the config's Num, supplies the cost label.
		bagGridProp = DataReader.GetShopConfig(BuyShopItemType.FiefCostCoin.ToString());
	}
	
	protected override void InitStatic()
	{
		lab1 = mTrans.Find("Yield/Label_1").GetComponent<UILabel>();
		lab2 = mTrans.Find("Yield/Label_2").GetComponent<UILabel>();
		time = mTrans.Find("Time/Label").GetComponent<UILabel>();
		timeObj = mTrans.Find("Time").gameObject;
		CostLab = mTrans.Find("CostLab/Cost").GetComponent<UILabel>();
		for(int i = 0; i < TotalItem;i++)
		{
			TerritoryItem item = new TerritoryItem(mTrans.Find("Sections/item" + i).gameObject);
			MouseClickEvent.Get(item.cachedGO).onClick=ItemClick;
			items.Add(item);
		}
		ScienceLvSp=mTrans.Find("ScienceLvSp").gameObject;
		ScienceLvSprite=mTrans.Find("ScienceLvSp").GetComponent<UISprite>();

		fightLab=mTrans.Find("TechnologyContent/Label_1").GetComponent<UILabel>();
		technologyContent1=mTrans.Find("TechnologyContent/Label_2").GetComponent<UILabel>();
		technologyContent2=mTrans.Find("TechnologyContent/Label_3").GetComponent<UILabel>();
		technologyContent3=mTrans.Find("TechnologyContent/Label_4").GetComponent<UILabel>();
		technologyContent4=mTrans.Find("TechnologyContent/Label_5").GetComponent<UILabel>();
		technologyContent5=mTrans.Find("TechnologyContent/Label_6").GetComponent<UILabel>();
		spriteName=mTrans.Find("TechnologyContent/SpriteName/spriteName").GetComponent<UISprite>();
		lab_1 = mTrans.Find("Yield/Label_1").GetComponent<UILabel>();
		lab_2 = mTrans.Find("Yield/Label_2").GetComponent<UILabel>();
		item6 = mTrans.Find("Sections/itemMy").gameObject;
		
		plunderBtn = mTrans.Find("Button_Plunder").gameObject;
		
		revencgeBtn = mTrans.Find("Button_Revencge").gameObject;
		ruleBtn = mTrans.Find("Button_Rule").gameObject;
		ruleGO = mTrans.Find("Rule").gameObject;
		ruleCloseBtn = mTrans.Find("Rule/Btn_Close").gameObject;
		scienceView=new ScienceView(mTrans.Find("ScienceContent").gameObject);
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(item6).onClick = OnBtnClicked;
		MouseClickEvent.Get(plunderBtn).onClick=OnBtnClicked;
		MouseClickEvent.Get(ScienceLvSp).onClick=ClickShowScience;
		
		MouseClickEvent.Get(revencgeBtn).onClick=OnBtnClicked;

		MouseClickEvent.Get(ruleBtn).onClick=ClickShowRule;
		MouseClickEvent.Get(ruleCloseBtn).onClick=ClickRuleClose;
	}
	private void ClickShowRule(GameObject source)
	{
		NGUITools.SetActiveSelf(ruleGO,true);
	}
	
	private void ClickRuleClose(GameObject source)
	{
		NGUITools.SetActiveSelf(ruleGO,false);
	}
	private void  ClickShowScience(GameObject source)
	{
		scienceView.Show(true);
	}
	/// <summary>
	/// Forwards the name of the item6, plunder or revenge object to the listener.
	/// </summary>
	private void OnBtnClicked(GameObject source)
	{
		if(roleFiefconfig==null)
			return;
		if(onClickBtn!=null)
		{
			onClickBtn(source.name);
		}
	}

	/// <summary>
	/// Looks up a sociaty science entry by name, reads the player's level for it using the entry's
	/// id, and returns that level's Per. Returns 0 when the player has no sociaty config or the
	/// entry is not found.
	/// </summary>
	private double getPer()
	{
		double per=0;
		if(UIDataManager.Instance.sociatyConfig!=null&&UIDataManager.Instance.sociatyConfig.SociatyScience!=null)
		{
			SociatyScienceConfig sociatyscienceconfig=DataReader.SociatyScienceConfigs.Find((a)=>{return a.Name=="精耕细作";});
			if(sociatyscienceconfig!=null)
			{
				int level=UIDataManager.Instance.sociatyConfig.SociatyScience[sociatyscienceconfig._id];
				per=sociatyscienceconfig.SociatyParame[level].Per;
			} 
		}
		return per;
	}

	private void ItemClick(GameObject souce)
	{
		if(roleFiefconfig==null)
			return;
		// Slot names are "item" plus a digit, so dropping four characters gives the list index:
		// "item2" gives index 2, which is slot 3.
		int index=int.Parse(souce.name.Substring(4));
		TerritoryItem item=items[index];
		int which=index+1;
		// Slots numbered above FiefOpen are locked.
		if(which>FengFieldData.Instance.myRoleFiefConfig.NextFiefScience.FiefOpen)
		{
			UITool.ShowFloatMsg(Localization.Get("封地等级不足"), 2f);
			return;
		}
		RoleFiefInfo roleFiefInfo= roleFiefconfig.RoleFiefInfoDic[which];
		// GetTimerHander keeps CanGet current. When the slot is not harvestable, the click opens
		// the upgrade panel instead.
		if(item.CanGet)
		{
			
			UITool.ShowLoading(true, true);
			Cmds1.HandleRoleFiefHarvest(which, (data) =>
			{
				UITool.ShowLoading(false, true);
				// The server's new HarvestTime restarts this slot's five-minute wait.
				item.CanGet=false;
				roleFiefInfo.HarvestTime=data.CurRoleFiefInfo.HarvestTime;
				// Only the first positive reward among coin, diamond and animal material is added
				// locally and announced.
				if(data.HarvestCoin>0)
				{
					UIDataManager.Instance.role.RoleInfo.Coin+=data.HarvestCoin;
					UITool.ShowFloatMsg(string.Format(Localization.Get("收获了{0}金币"),data.HarvestCoin), 2f);
				}
				else if(data.HarvestDiamond>0)
				{
					UIDataManager.Instance.role.RoleInfo.Diamond+=data.HarvestDiamond;
					UITool.ShowFloatMsg(string.Format(Localization.Get("收获了{0}元宝"),data.HarvestDiamond), 2f);
				}
				else if(data.HarvestAnimal>0)
				{
					UIDataManager.Instance.role.RoleInfo.AnimalMaterial+=data.HarvestAnimal;
					UITool.ShowFloatMsg("收获了"+data.HarvestAnimal+"个神兽材料", 2f);
				}
				Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
			});
		}
		else
		{
			managementView.showConfig(roleFiefInfo,(index+1));
		}
	}
	/// <summary>
	/// per is a fractional bonus applied to both totals after they are summed.
	/// </summary>
	public void setMyInformation(RoleFiefConfig config,double per)
	{
		if(config==null)
			return;
		roleFiefconfig=config;
		int val=0; int val1 = 0;
		int Cost=0;
		for(int i = 0; i < TotalItem;i++)
		{
			int lv=0;int index=i+1;
			double min =0;
			// Slots missing from the dictionary keep their previous display.
			if(config.RoleFiefInfoDic!=null&&config.RoleFiefInfoDic.ContainsKey(index))
			{
				RoleFiefInfo roleFiefInfo=roleFiefconfig.RoleFiefInfoDic[index];
				lv=roleFiefInfo.Leve;
			
				PrivateFiefInfo privateFiefInfo= DataReader.fiefConfig.PrivateFief[index][lv];

				// Server-adjusted current time, computed the same way the timers compute it.
				DateTime now = new DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
				TimeSpan ts= now - roleFiefInfo.HarvestTime;
				min=ts.TotalMinutes;
				// Type 0 counts toward the coin total, and types 1 and 2 toward the other total.
				// Each slot contributes its Production capped at ProductionLimit; other types add
				// nothing.
				switch (privateFiefInfo.Type)
				{
					case 0:
						int productionCoin = privateFiefInfo.Production;
						if(productionCoin > privateFiefInfo.ProductionLimit)
						{
							productionCoin = privateFiefInfo.ProductionLimit; 
						}
						val += productionCoin;
						break;
					case 1:
					case 2:
						int productionGold = privateFiefInfo.Production;
						if(productionGold > privateFiefInfo.ProductionLimit)
						{
							productionGold = privateFiefInfo.ProductionLimit; 
						}
						val1 += productionGold;
						break;
				}


				TerritoryItem tItem=items[i];
				tItem.level=lv;
				tItem.Index=i+1;
				tItem.SetVO(privateFiefInfo);									
			}						

		}
		CostLab.text = bagGridProp.GetCostByTimes(roleFiefconfig.Num).ToString();
					
		fightLab.text=Localization.Get("图鉴总战力")+":"+FengFieldData.Instance.myRoleFiefConfig.TJFightNum;
		technologyContent1.text=Localization.Get("勤劳：产量")+"[800080]"+ FengFieldData.Instance.myRoleFiefConfig.FiefScience.Income+"%[-]";
		technologyContent2.text=Localization.Get("效率：时间")+"[800080]"+FengFieldData.Instance.myRoleFiefConfig.FiefScience.IncomeByTime+"%[-]";
		technologyContent3.text=Localization.Get("勇武：攻击")+"[800080]"+FengFieldData.Instance.myRoleFiefConfig.FiefScience.AddAttack+"%[-]";
		technologyContent4.text=Localization.Get("固守：防守")+"[800080]"+FengFieldData.Instance.myRoleFiefConfig.FiefScience.AddDefend+"%[-]";
		technologyContent5.text=Localization.Get("下级战力")+"："+FengFieldData.Instance.myRoleFiefConfig.FiefScience.NextFightNum +" ([4169e1]" +(Math.Round(FengFieldData.Instance.myRoleFiefConfig.TJFightNum/FengFieldData.Instance.myRoleFiefConfig.FiefScience.NextFightNum,3)*100)+"%[-])";

		// Both sprite names end in the science entry's _id, so each atlas needs one sprite per id.
		ScienceLvSprite.spriteName="nationwarS"+FengFieldData.Instance.myRoleFiefConfig.FiefScience._id;
		ScienceLvSprite.MakePixelPerfect();
		ScienceLvSprite.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		spriteName.spriteName="NationalWarLevel"+FengFieldData.Instance.myRoleFiefConfig.FiefScience._id;
		spriteName.MakePixelPerfect();


		// The bonus is rounded up: val 100 with per 0.15 becomes 115.
		val = val + Convert.ToInt32(System.Math.Ceiling((val * per)));

		int income=FengFieldData.Instance.myRoleFiefConfig.FiefScience.Income;
		int time=FengFieldData.Instance.myRoleFiefConfig.FiefScience.IncomeByTime;
		// The coin total then gets the science percentages using integer division: 115 with Income
		// 10 and IncomeByTime 5 shows 115+11+5=131. The second total gets only per.
		lab_1.text = (val+val*income/100+val*time/100).ToString()+"/"+Localization.Get("小时");


		val1 = val1 + Convert.ToInt32(System.Math.Ceiling((val1 * per)));
		lab_2.text = val1.ToString() + "/" +Localization.Get("小时");
		//解决偶尔不加载初始化的问题
		scienceView.InitData();
		AddTimer();
	}
	
	/// <summary>
	/// Shows the time elapsed since LastPlunder. ts.Hours is only the hour component, so spans
	/// longer than a day wrap. Once the current time is no longer after LastPlunder, the callback
	/// unregisters itself and hides the timer.
	/// </summary>
	private void timerHander()
	{
		DateTime now = new DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
		TimeSpan ts = now - FengFieldData.Instance.myRoleFiefConfig.LastPlunder;
		time.text = string.Format("{0:00}:{1:00}:{2:00}",ts.Hours,ts.Minutes,ts.Seconds);
		if(ts.TotalSeconds<=0)
		{
			TimerMgr.Instance.RemoveCallBack(timerHander, TimerMgr.RepeatType.OneSecond);
		}
        timeObj.SetActive(ts.TotalSeconds > 0);


	}

	/// <summary>
	/// Each second, sets CanGet on every slot in the dictionary: true only if its level is above 0
	/// and at least GetSpan minutes have passed since its HarvestTime. Keys must lie between 1 and
	/// 6, because key-1 indexes items. roleFiefconfig must already be set, which setMyInformation
	/// does before calling AddTimer.
	/// </summary>
	private void GetTimerHander()
	{
		DateTime now = new DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
		int index=0;TerritoryItem tItem;TimeSpan ts;
		foreach(KeyValuePair<int,RoleFiefInfo> data in roleFiefconfig.RoleFiefInfoDic)
		{
			index=data.Key;
			tItem=items[index-1];
			ts = now - data.Value.HarvestTime;
			tItem.CanGet=tItem.level>0&&ts.TotalMinutes>=GetSpan?true:false;
		}
	}
	/// <summary>
	/// The timer label counts only while the config is protected; otherwise it is zeroed and
	/// hidden. The harvest check is registered in both cases.
	/// </summary>
	public void AddTimer()
	{
		if(roleFiefconfig != null && roleFiefconfig.IsProtect)
	    {
	    	TimerMgr.Instance.AddCallBack(timerHander, TimerMgr.RepeatType.OneSecond);
	    }
	    else
	    {
	    	time.text = string.Format("{0:00}:{1:00}:{2:00}",0,0,0);
            timeObj.SetActive(false);
	    }
	    TimerMgr.Instance.AddCallBack(GetTimerHander, TimerMgr.RepeatType.OneSecond);
	}

	/// <summary>
	/// Detaches both per-second callbacks. timerHander has to be removed here too, because it only
	/// removes itself once its span is no longer positive.
	/// </summary>
	public void RemoveTimer()
	{
	    TimerMgr.Instance.RemoveCallBack(GetTimerHander, TimerMgr.RepeatType.OneSecond);
		TimerMgr.Instance.RemoveCallBack(timerHander, TimerMgr.RepeatType.OneSecond);

	}

	/// <summary>
	/// Data is fetched only when no config is cached yet; with a cached config, this call only
	/// toggles visibility.
	/// </summary>
	public override void Show (bool isShow)
	{
		base.Show (isShow);
		if(isShow&& FengFieldData.Instance.myRoleFiefConfig==null)
		{
			UITool.ShowLoading(true, true);
			Cmds1.HandleRoleFiefList((RoleFiefConfig data) =>
			{
				UITool.ShowLoading(false, true);
				FengFieldData.Instance.myRoleFiefConfig=data;
				setMyInformation(data,FengFieldData.Instance.per);
				// defendView must be assigned before the first fetch completes.
				defendView.Show(true);
				defendView.SetDefendCards(FengFieldData.Instance.GetFieldZhen());
			});
		}
	}
}
