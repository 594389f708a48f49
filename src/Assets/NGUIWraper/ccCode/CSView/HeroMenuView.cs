/*
 * Shows the player's profile panel. Show(true) loads or reuses the hero model for heroItem's card
 * and fills name, level, fighting power, experience, level cap and deployment count from
 * UIDataManager. It also starts a one-second timer that refreshes the fatigue line, and
 * Show(false) stops that timer. timerHander and getRebackFatigue both estimate server time as the
 * current UTC ticks shifted by serverTicks minus localTicks.
 */
using UnityEngine;
using System;
using Game.Data;
using phoenix;


public class HeroMenuView : BaseView {
	
	public CardGridItem heroItem;
	
	public StringDelegate onClickBtn;
	
	GameObject closeBtn;
	UILabel nameLabel,levelLabel,expLabel,maxLvLabel,zhenLabel,tiliLabel,Idlabel;
	GameObject model;
	SkeletonAnimation modelAnim;
	
	
	public int currentExp;
	public int nowExp;
	public string currentExpLba;
	public string nowExpLab;
	
	public int step;
	
	public TimeSpan tspan3;
	
	public HeroMenuView(GameObject go) : base(go) {}
	
	protected override void InitStatic()
	{
		closeBtn = mTrans.Find("Btn/Close").gameObject;
		model = mTrans.Find("Model").gameObject;
		modelAnim = model.GetComponent<SkeletonAnimation>();
		nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();		
		levelLabel = mTrans.Find("Label/Level").GetComponent<UILabel>();
		expLabel = mTrans.Find("Label/Exp").GetComponent<UILabel>();
		maxLvLabel = mTrans.Find("Label/LevelMax").GetComponent<UILabel>();
		zhenLabel = mTrans.Find("Label/ZhenLab").GetComponent<UILabel>();
		tiliLabel = mTrans.Find("Label/Tili").GetComponent<UILabel>();
		Idlabel = mTrans.Find("Label/Id").GetComponent<UILabel>();
	}
	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(mTrans.Find ("Btn/Item0").gameObject).onClick = OnBtnClicked;
		MouseClickEvent.Get(mTrans.Find ("Btn/Item1").gameObject).onClick = OnBtnClicked;
		MouseClickEvent.Get(mTrans.Find ("Btn/Item2").gameObject).onClick = OnBtnClicked;
		MouseClickEvent.Get(mTrans.Find ("Btn/Item3").gameObject).onClick = OnBtnClicked;

	}
	
	void OnBtnClicked(GameObject source)
	{
		if(onClickBtn != null)
			onClickBtn(source.name);
	}
	
	public override void Show(bool isShow)
	{
		
		
		base.Show(isShow);
		if(isShow)
		{
			// Once loaded, the model is renamed to Hero_ plus the card id. A matching name means
			// the right skeleton is already in place and only needs reactivating; otherwise the
			// model stays hidden until HeroResLoaded finishes.
			if(model == null || model.name != "Hero_"+heroItem.vo.CardId)
			{
				model.SetActive(false);
				ResManager.Instance.getHeorRes(heroItem.vo.CardId, HeroResLoaded);
			}
			else
			{
				model.SetActive(true);
			}               
			Idlabel.text=Localization.Get ("战斗力")+"："+"[32CD32] "+UIDataManager.Instance.GetMyFighting()+"[-]";
			nameLabel.text=UIDataManager.Instance.role.Nick;
			levelLabel.text="[32CD32]LV."+UIDataManager.Instance.role.RoleInfo.Level+"[-]";
            // Experience of a million or more is shortened. English divides by 1000 and appends K,
            // and other languages divide by 10000 and append 万. Current experience rounds down, so
            // 2,345,678 becomes 2345K.
            if (UIDataManager.Instance.role.RoleInfo.Exp >= 1000000)
            {
                if(Localization.language == "English")
                {
                    currentExp = (int)Math.Floor(UIDataManager.Instance.role.RoleInfo.Exp / 1000f);
                    currentExpLba = currentExp.ToString() + "K";
                }
                else
                {
                    currentExp = (int)Math.Floor(UIDataManager.Instance.role.RoleInfo.Exp / 10000f);
                    currentExpLba = currentExp.ToString() + "万";
                }
               
                
            }
            else
            {
                currentExpLba = UIDataManager.Instance.role.RoleInfo.Exp.ToString();
            }
            // The level requirement rounds up instead, so 1,234,500 shows as 1235K.
            if (UIDataManager.Instance.role.RoleInfo.LvExp >= 1000000)
            {
                if(Localization.language == "English")
                {
                    nowExp = (int)Math.Ceiling(UIDataManager.Instance.role.RoleInfo.LvExp / 1000f);
                    nowExpLab = nowExp.ToString() + "K";
                }
                else
                {
                    nowExp = (int)Math.Ceiling(UIDataManager.Instance.role.RoleInfo.LvExp / 10000f);
                    nowExpLab = nowExp.ToString() + "万";
                }
              
            }
            else
            {
                nowExpLab = UIDataManager.Instance.role.RoleInfo.LvExp.ToString();
            }
			expLabel.text=Localization.Get ("经验值")+"："+"[32CD32] "+currentExpLba+"/"+nowExpLab+"[-]";
			maxLvLabel.text=Localization.Get ("当前武将等级上限")+":"+"[32CD32] "+UIDataManager.Instance.role.RoleInfo.Level+"[-]";
			zhenLabel.text=Localization.Get ("可上阵人数")+":"+"[32CD32] "+UIDataManager.Instance.role.RoleInfo.MaxPosition.ToString()+"[-]";
			
			// Calling it once before registering fills the fatigue line immediately instead of a
			// second later.
			timerHander();
			TimerMgr.Instance.AddCallBack(timerHander,TimerMgr.RepeatType.OneSecond);
		}
		else
		{
			TimerMgr.Instance.RemoveCallBack(timerHander,TimerMgr.RepeatType.OneSecond);
		}
	}

	//计算当前体力恢复时间
	void timerHander()
	{
		// Unregisters itself when there is no role, so the timer stops on its own.
		if(UIDataManager.Instance.role == null)
		{
			TimerMgr.Instance.RemoveCallBack(timerHander,TimerMgr.RepeatType.OneSecond);
			return;
		}
		
		string tip = string.Empty;
		
		int fatigueMax = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue();
		
		// fatigueMax counts the points still missing; zero or less means full.
		if (fatigueMax <= 0)
		{
			tip += Localization.Get("体力已回满");
		}
		else
		{
			int recordFatigue = getRebackFatigue();
			
			DateTime dtnow = new DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
			
			// Full time is RecordFatigueTime plus four minutes for each point regained since then
			// and each point still missing. With 2 regained and 3 missing, that is 20 minutes
			// after the record time.
			DateTime periodTime = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((recordFatigue + fatigueMax) * 4);
			
			tspan3 = periodTime - dtnow;
			
			// Only the Hours, Minutes and Seconds parts of the span are shown, so whole days are
			// dropped.
			tip += String.Format(Localization.Get("[32CD32]{0:00}:{1:00}:{2:00}[-]后回满"), tspan3.Hours, tspan3.Minutes, tspan3.Seconds);
		}
		
		tiliLabel.text = FatigueTimer.GetCurrFatigue().ToString() + "/" + UIDataManager.Instance.role.RoleInfo.MaxFatigue.ToString() + "   " + tip;
	}
	
	/// <summary>
	/// Counts whole StrengthBackTime-minute periods between RecordFatigueTime and the estimated
	/// server time. Integer division drops the partial period, so 11 minutes with a 4-minute period
	/// gives 2.
	/// </summary>
	int getRebackFatigue()
	{
		long ticks = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
		
		long nowTicks = ticks + UIDataManager.Instance.serverTicks;
		
		long nextTicks = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
		
		//当前增加体力数
		long rebackFatigue = (nowTicks - nextTicks) / TimeSpan.FromMinutes(StrengthTime.StrengthBackTime).Ticks;
		
		return (int)rebackFatigue;
	}
	
	/// <summary>
	/// Callback of getHeorRes. A load error leaves the model hidden.
	/// </summary>
	void HeroResLoaded(ResLoader data)
	{
		if(data.loadError)
			return;
		
		GameObject obj;
		
		//从平台接受数据，需要转换
		if(data.resType == ResLoader.RESTYPE.WWW)
			obj = (GameObject)data.www.assetBundle.mainAsset;
		else
			obj = data.gameObj;
		
		// Takes the skeleton data from the loaded prefab's HeroManager and puts it on the existing
		// model, which is then reset and loops Idle on track 0.
		SkeletonDataAsset dataAsset = obj.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
		modelAnim.skeletonDataAsset = dataAsset;		
		modelAnim.skeletonDataAsset.Clear();
		modelAnim.Reset();
		modelAnim.state.SetAnimation(0, "Idle", true);
		
		model.name = "Hero_"+heroItem.vo.CardId;
		model.SetActive(true);
	}

}
