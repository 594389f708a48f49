/*
 * Drives the shop's refresh labels and purchase confirmations. While enabled, it writes the next
 * refresh hour into four labels every second, using server-adjusted time. Each button opens a
 * MsgBox whose result goes to a matching callback. A confirmed item purchase sends
 * UPDATE_ROLE_INFO.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Patterns;


public class Shopmanager : MonoBehaviour {
	public UILabel Gold_ReflashLabel;
	public UILabel Lilian_ReflashLabel;
	public UILabel Win_ReflashLabel;
	public UILabel Friend_Label;
	
	private GameObject shopMain;
	private GameObject cangBao;
	
	private int itemCost;
	private int costKind;
	
	/// <summary>
	/// Refresh hours are listed in ascending order, and AutoFlashTime relies on that order to find
	/// the first later hour.
	/// </summary>
	private List<int> flashtimes = new List<int>(){9,12,18,21};
	private List<bool> refresh = new List<bool>(){false,false,false,false};
	
	void Awake(){
		Gold_ReflashLabel.text = string.Empty;
		Lilian_ReflashLabel.text = string.Empty;
		Win_ReflashLabel.text = string.Empty;
		Friend_Label.text = string.Empty;
	}
	
	void OnEnable () {
		// Starts at once and repeats every second. OnDisable cancels it, so re-enabling the object
		// doesn't stack a second repetition.
		InvokeRepeating("AutoFlashTime",0f,1f);
	}
	
	//计时回调
	void AutoFlashTime(){
		// Shifts the device clock by the stored difference between server and local ticks, so the
		// hour follows server time. The result is then converted to local time.
		DateTime localTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        DateTime data = localTime.ToLocalTime();
		
		int _nowtime = data.Hour;
		int _time = flashtimes[0];
		// Picks the first listed hour after the current one; for example, hour 13 gives 18. From
		// 21 onward nothing matches, so the first entry, 9, is used.
		foreach(int time in flashtimes){
			if(_nowtime < time){
				_time = time;
				break;
			}
		}
		Gold_ReflashLabel.text = _time + Localization.Get("点");
		Lilian_ReflashLabel.text = _time + Localization.Get("点");
		Win_ReflashLabel.text = _time + Localization.Get("点");
		Friend_Label.text = _time + Localization.Get("点");
	}
	

	void OnDisable () {
		CancelInvoke("AutoFlashTime");
	}
	
	//购买道具挑战回调
	void Buyitem(bool result){
		if(result==true){
			Facade.Instance.SendNotification( "UPDATE_ROLE_INFO" );
		}
	}
	
	//刷新回调
	void Flashitem(bool result){
		if(result==true){
			Debug.Log("刷新！");
		}
	}
	
	//购买vip专柜回调0
	void Buytobuy_Vip5(bool result){
		if(result == true){
			//判断是否vip5，vip5可以购买专柜，购买专柜后显示vip5组，保存至服务器上
			Debug.Log("判断是否vip5，vip5可以购买专柜，购买专柜后显示vip5组，保存至服务器上");
		}
	}
	
	void Buytobuy_Vip8(bool result){
		if(result == true){
			//判断是否vip8，vip8可以购买专柜，购买专柜后显示vip8组，保存至服务器上
			Debug.Log("判断是否vip8，vip8可以购买专柜，购买专柜后显示vip8组，保存至服务器上");
		}
	}
	
	
	
	//调用刷新
	public void FlashBtn(){
		MsgBox.Instance.Show(Flashitem,"刷新" , "刷新需要100元宝，是否刷新？","刷新","关闭",true);
	}
	
	//调用购买道具
	public void BuyitemBtn(){
		MsgBox.Instance.Show(Buyitem,"购买道具", "是否确定购买？","购买","关闭",true);
	}
	
	//调用购买vip专柜
	public void BuytobuyBtn1(){
		MsgBox.Instance.Show(Buytobuy_Vip5,"购买VIP5专柜", "是否确定购买？","购买","关闭",true);
	}
	
	//调用购买vip专柜
	public void BuytobuyBtn2(){
		MsgBox.Instance.Show(Buytobuy_Vip8,"购买VIP8专柜", "是否确定购买？","购买","关闭",true);
	}
	
	/// <summary>
	/// Stores the cost and kind for later use and does not change any label.
	/// </summary>
	public void SetItemCost(int cost ,int kind){
		itemCost = cost;
		costKind = kind;
	}
}
