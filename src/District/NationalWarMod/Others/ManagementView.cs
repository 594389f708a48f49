/*
 * Shows one fief slot's current level, hourly output and output limit, previews the next level,
 * and upgrades the slot with coin or diamond. showConfig is the entry point: it stores the slot's
 * role data and index and resolves that level's config row. Upgrade later reads that row for its
 * cost check. After a successful server reply, Upgrade adjusts local currency and level and calls
 * showConfig again to redraw. The coin or diamond choice is kept in cost and set by the two toggle
 * buttons.
 */
using UnityEngine;
using PureMVC.Patterns;
using System;
/// <summary>
/// 领地面板
/// </summary>
public class ManagementView : BaseView
{


	/// <summary>
	/// Highest level. showConfig reads the config row at this level to scale the progress bar, and
	/// neither method offers an upgrade once the slot reaches it.
	/// </summary>
	private const int maxLV=10;

	private GameObject closeBtn;//关闭窗口
	private GameObject UpGradeBtn;//升级按钮
	private GameObject CoinBtn;
	private GameObject Goldbtn;
	private UILabel totalGoldlab;
	private UILabel lvLab;
	private UILabel timeLab;
	private UILabel contentLab1;
	private UILabel contentLab2;
	private UILabel contentLab3;
	private UILabel costCoinLab;
	private UILabel costGodlab;
	private UIProgressBar progressBar;
	
	private PrivateFiefInfo privateFiefInfo;
	private PrivateFiefInfo maxFiefInfo;

	private RoleFiefInfo roleFiefInfo;
	/// <summary>
	/// 0 pays in coin and 1 in diamond; it starts at 1, so diamond is chosen until a toggle is
	/// clicked.
	/// </summary>
	private int cost = 1;
	/// <summary>
	/// 1-based slot number used as the key for both the role fief dictionary and the config table;
	/// showConfig sets it.
	/// </summary>
	private int ItemIndex=1;
	public ManagementView(GameObject go) : base(go)
	{
	}

	protected override void InitStatic()
	{
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		UpGradeBtn = mTrans.Find("Button_Upgrade").gameObject;
		CoinBtn=mTrans.Find("Toggle_OFF").gameObject;
		Goldbtn=mTrans.Find("Toggle_ON").gameObject;
		costCoinLab=mTrans.Find("Toggle_OFF/Label").GetComponent<UILabel>();
		costGodlab=mTrans.Find("Toggle_ON/Label").GetComponent<UILabel>();

		lvLab=mTrans.Find("Label_level").GetComponent<UILabel>();
		timeLab=mTrans.Find("TimeLab").GetComponent<UILabel>();
		progressBar=mTrans.Find("TimeLab/Progress").GetComponent<UIProgressBar>();
		totalGoldlab=mTrans.Find("Label_Gold").GetComponent<UILabel>();
		contentLab1=mTrans.Find("Label_1").GetComponent<UILabel>();
		contentLab2=mTrans.Find("Label_2").GetComponent<UILabel>();
		contentLab3=mTrans.Find("Label_3").GetComponent<UILabel>();
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick=OnBtnClicked;
		MouseClickEvent.Get(UpGradeBtn).onClick=OnBtnClicked;
		MouseClickEvent.Get(CoinBtn).onClick=OnBtnClicked;
		MouseClickEvent.Get(Goldbtn).onClick=OnBtnClicked;
	}

	/// <summary>
	/// Dispatches on the clicked object's name, so it depends on the hierarchy names looked up in
	/// InitStatic.
	/// </summary>
	private void OnBtnClicked(GameObject source)
	{
		
		switch (source.name)
		{
			case "Btn_Close":
				Show(false);
				break;
			
			case "Button_Upgrade":
				Upgrade();
				break;
			case "Toggle_OFF":
				cost=0;
				break;
			case "Toggle_ON":
				cost=1;
				break;
		}
	}

	/// <summary>
	/// The level check reads the shared role fief dictionary rather than the stored roleFiefInfo.
	/// The cost comes from privateFiefInfo, the current level's row, so showConfig must already
	/// have run for this slot.
	/// </summary>
	private void Upgrade()
	{
		if(FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[ItemIndex].Leve==maxLV)
		{
			UITool.ShowFloatMsg(Localization.Get("等级已达上限"),2);
			return;
		}
		if(cost==0)
		{
			if(UITool.CheckCoinLack(privateFiefInfo.UpgradeCoin,Localization.Get("额，金币不足？")))
			{
				return;
			}
		}
		else
		{
			if(UITool.CheckGoldLack(privateFiefInfo.UpgradeDiamond,Localization.Get("元宝不足来一发")))
			{
				return;
			}
		}


		RoleFiefUpgrade roleFiefUp = new RoleFiefUpgrade();
		roleFiefUp.CoinOrDiamond = cost;
		roleFiefUp.Which=ItemIndex;

		UITool.ShowLoading(true, true);
		Cmds1.HandleRoleFiefUpgrade(roleFiefUp, (data) =>
		{
			UITool.ShowLoading(false, true);
			if(cost==0)
			{
				UIDataManager.Instance.role.RoleInfo.Coin-=privateFiefInfo.UpgradeCoin;
			}
			else
			{
				UIDataManager.Instance.role.RoleInfo.Diamond-=privateFiefInfo.UpgradeDiamond;
			}
			Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
			// A slot upgraded from level 0 starts its harvest clock now, in server time: local UTC
			// ticks shifted by the server-minus-local tick offset.
			if(roleFiefInfo.Leve==0)
			{
				roleFiefInfo.HarvestTime=new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
			}
			// Level and currency are updated locally instead of being refetched. showConfig
			// redraws with the new level, and the notification lets other views refresh.
			roleFiefInfo.Leve+=1;
			showConfig(roleFiefInfo,ItemIndex);
			Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");
		});

	}
	public void showConfig(RoleFiefInfo roleFiefInfo,int value)
	{
		this.roleFiefInfo=roleFiefInfo;
		ItemIndex=value;
		// A null slot is shown as level 0.
		int lv=roleFiefInfo==null?0:roleFiefInfo.Leve;
		maxFiefInfo=DataReader.fiefConfig.PrivateFief[value][maxLV];
		privateFiefInfo=DataReader.fiefConfig.PrivateFief[value][lv];
		lvLab.text="LV."+lv+" "+privateFiefInfo.Name;
		int income=FengFieldData.Instance.myRoleFiefConfig.FiefScience.Income;
		int time=FengFieldData.Instance.myRoleFiefConfig.FiefScience.IncomeByTime;
		// The hourly rate adds the two science percentages using integer division. For example,
		// Production 200, Income 10 and IncomeByTime 5 give 200+20+10=230.
		timeLab.text="[aaff00]"+(privateFiefInfo.Production+privateFiefInfo.Production*income/100+privateFiefInfo.Production*time/100)+"[-]/"+Localization.Get("小时");
		totalGoldlab.text="[aaff00]"+privateFiefInfo.ProductionLimit.ToString()+"[-]";
		// Fraction of the max level's output; for example, 200 against 1000 fills the bar to 0.2.
		progressBar.value=(float)privateFiefInfo.Production/(float)maxFiefInfo.Production;
		if(lv < maxLV)
		{
			PrivateFiefInfo info=DataReader.fiefConfig.PrivateFief[value][lv+1];
			contentLab1.text="LV."+((lv+1))+" "+info.Name;
			contentLab2.text=Localization.Get("产出效率提升至")+"[aaff00]"+(info.Production+info.Production*income/100+info.Production*time/100)+"[-]/"+Localization.Get("小时");
			contentLab3.text=Localization.Get("产出上限提升至")+"[aaff00]"+info.ProductionLimit+"[-]";
		}
		else
		{
			contentLab1.text=string.Empty;
			contentLab2.text=string.Empty;
			contentLab3.text=string.Empty;
		}
		costCoinLab.text=privateFiefInfo.UpgradeCoin.ToString();
		costGodlab.text=privateFiefInfo.UpgradeDiamond.ToString();
		Show(true);
	}
}
