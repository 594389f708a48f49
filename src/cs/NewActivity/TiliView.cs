/*
 * Runs the stamina activity panel, which has three timed rows and one shared claim area. SetVO
 * writes each row's time and amount and keeps the amounts in tili1..tili3. It then runs checkedGet
 * at once and registers it with TimerMgr on the one-second repeat. checkedGet turns server time
 * into HHMM and chooses the header window, the claim button's visibility and its white or gray
 * colour, and it stores configNum. Clicking Buttonbg passes configNum to setInfo, which refuses
 * while the button is gray.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NewTili: BaseView
{
	
	public StringDelegate onClickBtn; 
	
	
	
	
	//构造函数
	public NewTili (GameObject go) : base(go)
	{
		
	}
	
	protected override void InitStatic ()
	{
		
		
		spriteNameList = new List<UISprite>();
		for(int i =1;i<4;i++ ){
			spriteNameList.Add(mTrans.Find("Sprite/Sprite/Sprite"+i.ToString()+"/Sprite_name").GetComponent<UISprite>());
		}
		labList = new List<UILabel> ();
		for (int i=1; i<4; i++) {
			labList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i.ToString()+"/Label").GetComponent<UILabel> ());
		}
		btnList = new List<GameObject> ();
		for (int i=1; i<4; i++) {
			btnList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i.ToString()+"/Button"+i.ToString()).gameObject);
		}
		timeList = new List<UILabel>();
		for (int i=1; i<4; i++) {
			timeList.Add(mTrans.Find("Sprite/Sprite/Sprite"+i.ToString()+"/Label_time").GetComponent<UILabel>());
		}
		tiliList = new List<UILabel> ();
		for (int i=1; i<4; i++) {
			tiliList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i.ToString()+"/Label_tili").GetComponent<UILabel> ());
		}
		labelTiliNum =	mTrans.Find ("Sprite/Sprite/SpriteBg/LabelTiliNum").GetComponent<UILabel> ();
		labeltime= mTrans.Find ("Sprite/Sprite/SpriteBg/Label_time").GetComponent<UILabel>();
		buttonbg = mTrans.Find("Sprite/Sprite/SpriteBg/Buttonbg").gameObject;
		buttonSet=mTrans.Find("Sprite/Sprite/SpriteBg/Buttonbg").GetComponent<UIButton>();
		btnSprite=mTrans.Find("Sprite/Sprite/SpriteBg/Buttonbg/Sprite").GetComponent<UISprite>();
		sprite_Linqu =mTrans.Find("Sprite/Sprite/SpriteBg/Sprite_Linqu").GetComponent<UISprite>();
		
	}
	protected override void AddEvent ()
	{
		MouseClickEvent.Get (btnList[0]).onClick = OnBtnClicked; 
		MouseClickEvent.Get (btnList[1]).onClick = OnBtnClicked; 
		MouseClickEvent.Get (btnList[2]).onClick = OnBtnClicked; 
		MouseClickEvent.Get (buttonbg).onClick = OnBtnClicked; 
	}
	
	private string tili1=string.Empty;
	private string tili2=string.Empty;
	private string tili3= string.Empty;
	private void OnBtnClicked(GameObject source)
	{
		var _name = source.name;
		// Only Buttonbg acts; the three row buttons share this handler but fall into the default
		// case.
		switch (_name) {
		case "Buttonbg":
			//发送消息领取奖励
			setInfo(configNum);
			break;
		default:
			break;
		}
	} 
	
	
	private List<UISprite> spriteNameList ;
	private List<UILabel> labList ;
	private List<GameObject> btnList;
	private List<UILabel> timeList;
	private List<UILabel> tiliList;
	private GameObject redTipObj;
	public UILabel labelTiliNum;
	public UILabel labeltime;
	public GameObject buttonbg;
	public UIButton buttonSet;
	public UISprite btnSprite;
	public UISprite sprite_Linqu;
	private List<ActivityConfig> data;
	public void setInfo(ActivityConfig config )
	{
		// The gray default colour set by checkedGet is the only not-claimable signal here.
		if (buttonSet.defaultColor==Color.gray) {
			UITool.ShowFloatMsg(Localization.Get ("未到领取时间"), 2f);
			return;
		} else {
			Cmds1.AcitivtyReward(config._id,
			                     (RewardConfig list) => {
				//奖励领取后days
				config.LastGainRewardTime=UIDataManager.Instance.serverTicks;
				UITool.ShowLoading(false,true, string.Empty);
				UIDataManager.Instance.AddRewardData(list, false,true);
				UITool.ShowFloatMsg(Localization.Get("体力领取成功"), 2.0f);
				//更新新的图标统计
				if(MainSceneManager.HasNews[34])
				{
					NewActivityMediator.Instance.view.sprite_red.SetActive(true);
				}
				else
				{
					NewActivityMediator.Instance.view.sprite_red.SetActive(false);
				}
				sprite_Linqu.alpha=1f;
				buttonbg.SetActive(false);
			},
			                     null
			                     );
		}

	}
	private ActivityConfig configNum;
	//传入数据
	public void SetVO(List<ActivityConfig> configs){
		data=configs;
		
		// configs may hold at most three entries, the row count cached in InitStatic; index i also
		// picks which of tili1..tili3 receives the text.
		for(var i =0;i<configs.Count;i++){
			ActivityConfig config=configs[i];
		timeList[i].text=config.GetTime;
		
				string titlitext=config.Rewards.Replace("体力",string.Empty).Replace("(",string.Empty).Replace(")",string.Empty).Replace("（",string.Empty).Replace("）",string.Empty);
				tiliList[i].text=titlitext;
				if(i==0){
					tili1=tiliList[0].text;

				}else if(i==1){
					tili2=tiliList[1].text;

				}else if(i==2){
					tili3=tiliList[2].text;

				}
				
		
		
		
		
		}
		checkedGet();
		TimerMgr.Instance.AddCallBack (new TimerMgr.OnTimeUp (checkedGet), TimerMgr.RepeatType.OneSecond);
	}

	private int labtimeA;
	private int labtimeB;
	private int cueTime = 60;
	private int cab1;
	private int cab2;
	void checkedGet(){

		// cueTime starts at 60 so the first call evaluates at once; afterwards 60 calls only count
		// up from 0 and the 61st call evaluates again.
		if (cueTime != 60) {
			cueTime +=1;

		} else {

			cueTime=0;
			DateTime starttime= new DateTime(UIDataManager.Instance.serverTicks).ToLocalTime();

			for(int i=0; i<data.Count; i++){
				ActivityConfig config=data[i];
				string[] strs=config.GetTime.Split(new Char[] {'-'});
				string tiliTimeStart=strs[0].Replace(":",string.Empty);
				string tiliTimeEnd=strs[1].Replace(":",string.Empty);
				
				// Time is packed as HHMM, e.g. 17:45 gives 1745.
				int time=starttime.Hour * 100 + starttime.Minute;
				// Header choice: after 19:00 up to 23:00 shows the third amount, after 13:00 up to
				// 19:00 the second, and any other time, including late night and morning, the
				// first.
				if(time>1900&&time<=2300){
					labeltime.text="21:00-23:00";
					labelTiliNum.text=tili3;
					//可领取
					if(config.IsRewardCanGet==2){
						sprite_Linqu.alpha=0f;
						buttonbg.SetActive(true);
					}else if(config.IsRewardCanGet==1){
						sprite_Linqu.alpha=1f;
						buttonbg.SetActive(false);
					}
					
				}else if(time>1300&&time<=1900){
					labeltime.text="17:00-19:00";
					labelTiliNum.text=tili2;
					
				}else {
					labeltime.text="11:00-13:00";					
					labelTiliNum.text=tili1;
				}

				// Only the exact windows 11:00–13:00, 17:00–19:00 and 21:00–23:00 set the claim
				// range and cab1 (1, 2, 3); elsewhere the range is 0–0 and cab1 keeps its last
				// value.
				if (time>=1700&&time<=1900) {
					labtimeA= 1700;
					labtimeB= 1900;
					cab1=2;
				} else if(time>=1100&&time<=1300){
					labtimeA=1100;
					labtimeB=1300 ;
					cab1=1;
				}else if(time>=2100&&time<=2300){
					labtimeA=2100;
					labtimeB=2300;
					cab1=3;
				}else{
					labtimeA= 0;
					labtimeB= 0;
				}
				//判断是否为显示奖励
				if((time>=2100&&time<=2300)||(time>=1700&&time<=1900)||(time>=1100&&time<=1300)){
					
					if(config.IsRewardCanGet==2 || config.IsRewardCanGet==0){
						sprite_Linqu.alpha=0f;
						buttonbg.SetActive(true);
					}else if(config.IsRewardCanGet==1){
						sprite_Linqu.alpha=1f;
						buttonbg.SetActive(false);
					}
				}
				// Inside the window the button turns white only when IsRewardCanGet is 2; values 0
				// and 1 stay gray.
				if(labtimeA<=time&&time <=labtimeB){
					if(config.IsRewardCanGet==2){
						buttonSet.defaultColor=Color.white;
						btnSprite.color=Color.white;
						configNum=data[i];
					}else{
						buttonSet.defaultColor=Color.gray;
						btnSprite.color=Color.gray;
						configNum=data[i];
					}
					
				}else{
					buttonSet.defaultColor=Color.gray;
					btnSprite.color=Color.gray;
					configNum=data[i];
					// Outside every window the loop ends on its first pass, so configNum is always
					// data[0] then.
					return;
				}
				// The loop runs until cab2 reaches cab1, so window k processes entries 0..k-1 and
				// the last one sets configNum and the display; at 17:30, cab1 is 2 and configNum
				// ends as data[1].
				cab2++;
				if (cab2==cab1) {
					cab2 = 0;
					break;
				}
				
				
			}
		}
		
	}
	
	
	//设置提示
	public void  SetTIleTIps(GameObject obj){
		redTipObj = obj;
	}
}
