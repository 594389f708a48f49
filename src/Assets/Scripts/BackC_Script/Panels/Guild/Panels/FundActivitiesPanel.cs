/*
 * Shows six fund reward slots that the player claims after buying the fund and reaching each
 * slot's level. InitStatic collects six of each slot element into parallel lists. initView draws
 * them from the shared DataReader.RoleFundConfig. A slot click passes a slot id from "1" to "6" to
 * sendFund, which checks purchase, claimed state and level before asking the server for the
 * reward. Close and buy clicks are only forwarded by name through onClickBtn. uplevel re-fetches
 * the config at certain levels and redraws.
 */
using System;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class FundActivitiesPanel : BasePanel
{
	public StringDelegate onClickBtn;
	
	private GameObject closeBtn;
	public GameObject buyBtn;
	
	
	/// <summary>
	/// Parallel lists: index i holds the element of slot i+1, so slot id "3" maps to index 2 in
	/// every list.
	/// </summary>
	private List<UILabel> spriteListLab;//标签
	private List<GameObject> spriteList;
	private List<GameObject> ReceiveList;
	private List<GameObject> EffectList;
	private List<GameObject> btnList;

	public UIButton buyColor;
	private UISprite buyColorSprite;
	private GameObject yigoumai;
	public FundActivitiesPanel(GameObject go) : base(go)
	{
		
	}
	
	protected override void InitStatic()
	{
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		buyBtn = mTrans.Find("FundBtn").gameObject;
		buyColor = mTrans.Find ("FundBtn").GetComponent<UIButton> ();
		buyColorSprite = mTrans.Find ("FundBtn/Sprite").GetComponent<UISprite> ();
		yigoumai = mTrans.Find ("yigoumai").gameObject;
		spriteListLab = new List<UILabel> ();
		// Child names run from 1 to 6, so Label_1 lands at index 0 and Label_6 at index 5.
		for (int i = 1; i < 7; i++) {
			spriteListLab.Add(mTrans.Find("Sprite_Label/Label_"+i).GetComponent<UILabel>());
		}
		
		spriteList = new List<GameObject> ();
		for (int i = 1; i < 7; i++) {
			spriteList.Add(mTrans.Find("Sprite_sprite/Sprite_"+i).gameObject);
		}
		ReceiveList = new List<GameObject> ();
		for (int i = 1; i < 7; i++) {
			ReceiveList.Add(mTrans.Find("Sprite_Receive/Receive_"+i).gameObject);
		}
		
		EffectList = new List<GameObject>();
		for (int i = 1; i < 7; i++) {
			EffectList.Add(mTrans.Find("Sprite_effect/AutoEfs_"+i).gameObject);
		}
		btnList = new List<GameObject> ();
		for (int i = 1; i < 7; i++) {
			btnList.Add(mTrans.Find("Sprite_btn/Btn_"+i).gameObject);
		}
	}
	
	protected override void AddEvent()
	{
		// Close and buy share one handler, so whoever sets onClickBtn tells them apart by
		// GameObject name ("Btn_Close" or "FundBtn").
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		
		//购买
		MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
		
		// All six slot buttons share OnClicked, which tells them apart by their names Btn_1 to
		// Btn_6.
		MouseClickEvent.Get(btnList[0]).onClick = OnClicked;
		MouseClickEvent.Get(btnList[1]).onClick = OnClicked;
		MouseClickEvent.Get(btnList[2]).onClick = OnClicked;
		MouseClickEvent.Get(btnList[3]).onClick = OnClicked;
		MouseClickEvent.Get(btnList[4]).onClick = OnClicked;
		MouseClickEvent.Get(btnList[5]).onClick = OnClicked;
	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}
	private void OnClicked(GameObject source)
	{
		// Names outside Btn_1 to Btn_6 match no case and do nothing.
		switch (source.name) 
		{
		case "Btn_1":
			sendFund("1");
			break;
		case "Btn_2":
			sendFund("2");
			break;
		case "Btn_3":
			sendFund("3");
			break;
		case "Btn_4":
			sendFund("4");
			break;
		case "Btn_5":
			sendFund("5");
			break;
		case "Btn_6":
			sendFund("6");
			break;
		}
	}
	//领取
	private void sendFund(string id){
		// IsGetFundList is keyed by the id string, while FundList and the UI lists use id minus
		// one. The purchase check comes first so that an unbought fund always gets this message,
		// whatever the level.
		if (!(UIDataManager.Instance.role.IsBuyFund)) {
			UITool.ShowFloatMsg(Localization.Get("请先购买基金,然后达到等级才可以领取!"),2.0f);
			return;
		}
	    if(UIDataManager.Instance.role.IsBuyFund)
		{
			// Claims only when the slot is unclaimed and RewardLevel, parsed as an int, is at most
			// the role level. For example, id "3" with RewardLevel "45" at level 50 sends the
			// request, and at level 40 falls to the level message.
			if(DataReader.RoleFundConfig.IsGetFundList[int.Parse(id).ToString()] == false && int.Parse(DataReader.RoleFundConfig.FundList[int.Parse(id)-1].RewardLevel) <= UIDataManager.Instance.role.RoleInfo.Level)
			{
				// The loading overlay covers the request and is hidden again as the first step of
				// the callback.
				UITool.ShowLoading(true,true,string.Empty);
				Cmds1.GetFundReward(id,delegate(RewardConfig data) {
					UITool.ShowLoading(false,true,string.Empty);
				
					// Marks the slot as received and hides both its icon and its claimable effect.
					ReceiveList[int.Parse(id) - 1].SetActive(true);
					spriteList[int.Parse(id) - 1].SetActive(false);
					EffectList[int.Parse(id) - 1].SetActive(false);
					UITool.ShowFloatMsg(Localization.Get("领取成功"),2.0f);
					// Takes the diamond count from the response, then broadcasts UPDATE_ROLE_INFO
					// so other listeners redraw it.
					UIDataManager.Instance.role.RoleInfo.Diamond = data.roleInfo.Diamond;
					Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
				});
			}else if(DataReader.RoleFundConfig.IsGetFundList[int.Parse(id).ToString()] == true)
			{
				UITool.ShowFloatMsg(Localization.Get("已领取!"),2.0f);
			}else
			{
				UITool.ShowFloatMsg(Localization.Get("请达到相应的等级才可以领取!"),2.0f);
			}
		}
	}
	
	//初始化
	public void initView()
	{
		// First pass resets every slot's effect and received marker and writes its reward amount,
		// before purchase state is applied.
		for (int i = 0; i < 6; i++) {
			//初始化领取图片
			EffectList [i].SetActive (false);
			ReceiveList [i].SetActive (false);
			// Removes the currency word and both half-width and full-width parentheses, keeping
			// only the amount. "元宝(100)" becomes "100", shown as "x100".
			string temp = DataReader.RoleFundConfig.FundList[i].Reward.Replace("元宝",string.Empty).Replace("(",string.Empty).Replace(")",string.Empty)
				.Replace("（",string.Empty).Replace("）",string.Empty);
			spriteListLab[i].text = "x" + temp;
		}
		
		// A bought fund swaps the buy button for the yigoumai marker. Otherwise the button is
		// greyed below VIP 4 and white from VIP 4 up; only its colour changes and its click stays
		// wired.
		if (UIDataManager.Instance.role.IsBuyFund) {
			buyBtn.SetActive(false);
			yigoumai.SetActive(true);
		}else{
			if(UIDataManager.Instance.role.RoleInfo.VIP < 4){
				buyBtn.SetActive(true);
				buyColor.defaultColor = Color.gray;
				buyColorSprite.color = Color.gray;
				yigoumai.SetActive(false);
			}else{
				buyBtn.SetActive(true);
				buyColor.defaultColor = Color.white;
				buyColorSprite.color = Color.white;
				yigoumai.SetActive(false);
			}
		}
		
		// Claimable slots get the effect, and claimed slots show the received marker without the
		// icon. Slots still under their level keep the reset state from the first pass.
		if (UIDataManager.Instance.role.IsBuyFund) {
			for (int i = 0; i < 6; i++)
			{
				if (DataReader.RoleFundConfig.IsGetFundList [(i + 1).ToString ()] == false && int.Parse(DataReader.RoleFundConfig.FundList [i].RewardLevel) <= UIDataManager.Instance.role.RoleInfo.Level) {
					//激活特效
					ReceiveList [i].SetActive (false);
					EffectList [i].SetActive (true);
				}else if(DataReader.RoleFundConfig.IsGetFundList[(i + 1).ToString ()] == true){
					ReceiveList [i].SetActive (true);
					EffectList [i].SetActive (false);
					spriteList[i].SetActive(false);
				}
			}
		}
		
	}
	public void uplevel()
	{
		// Only the exact levels 25, 35, 45, 55, 60 and 65 re-fetch. The response replaces the
		// shared config that sendFund also reads, and then the view is redrawn.
		int level = UIDataManager.Instance.role.RoleInfo.Level;
		switch (level) {
		case 25:
			//拉查數據
			Cmds1.GetRoleFund((data)=>{
				DataReader.RoleFundConfig = data;
				initView();
			});
			break;
		case 35:
			Cmds1.GetRoleFund((data)=>{
				DataReader.RoleFundConfig = data;
				initView();
			});
			break;
		case 45:
			Cmds1.GetRoleFund((data)=>{
				DataReader.RoleFundConfig = data;
				initView();
			});
			break;
		case 55:
			Cmds1.GetRoleFund((data)=>{
				DataReader.RoleFundConfig = data;
				initView();
			});
			break;
		case 60:
			Cmds1.GetRoleFund((data)=>{
				DataReader.RoleFundConfig = data;
				initView();
			});
			break;
		case 65:
			Cmds1.GetRoleFund((data)=>{
				DataReader.RoleFundConfig = data;
				initView();
			});
			break;
		}
	}
}
