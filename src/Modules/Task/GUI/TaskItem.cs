/*
 * Binds one task row to its task data and turns clicks into navigation or reward claims.
 * UpdateItemVO takes the player's simple task record and looks up the full task config. Update
 * then fills in the name, progress bar, reward entries and which of the go-to button, claim button
 * or completed mark is shown. The go-to button routes by the task's PermitType to a screen through
 * Facade notifications. The claim button checks bag space, requests the reward with
 * Cmds1.GainTaskReward and applies the reply. InitStatic must run before Update, because Update
 * uses the child widgets that InitStatic caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Sdk.Protocol;
/// <summary>
/// 任务的单元
/// </summary>
public class TaskItem : BaseItem
{
    /// <summary>
    /// Full task config resolved in UpdateItemVO; while it is null, Update returns at once and
    /// leaves the row as it was.
    /// </summary>
    public TaskTableConfig vo;
    /// <summary>
    /// Per-player task state; Update reads CurrentCount for progress and IsFinish for the button
    /// and mark states.
    /// </summary>
    public TaskSimpleConfig simpleVO;
    /// <summary>
    /// 去做任务的按钮
    /// </summary>
    public GameObject GoToBtn;
    /// <summary>
    /// Copied from vo.Taskpermit on every Update, so OnClickGoToBtn acts on the task that was last
    /// rendered.
    /// </summary>
    public PermitType MyPermitType;
	GameObject getBtn;
	UILabel nameLabel,progressLabel;
	UISlider taskBar;
	UISprite iconSprite,stateSprite;

	/// <summary>
	/// Each wraps one child under "Reward" that has its own count label; Update shows or hides each
	/// one by reward type.
	/// </summary>
	TaskRewardView goldReward,coinReward,cardReward,expReward,tiliReward,lingshiReward;

	/// <summary>
	/// Set to reposition after the reward entries are toggled, so hidden entries leave no gaps.
	/// </summary>
	UIGrid grid;

	public TaskItem(GameObject go, object itemVO)
		: base(go, itemVO)
	{
        
	}

	protected override void InitStatic()
	{
		base.InitStatic ();

        // The paths are child names in the item prefab; if one is missing, Find returns null and
        // the next call throws during init.
        GoToBtn = mTrans.Find("Goto").gameObject;
		nameLabel = mTrans.Find ("Label_Name").GetComponent<UILabel> ();
		progressLabel = mTrans.Find ("Label_Progress").GetComponent<UILabel> ();
		iconSprite = mTrans.Find ("Icon").GetComponent<UISprite> ();
		stateSprite = mTrans.Find ("Sprite_Complete").GetComponent<UISprite> ();
		taskBar= mTrans.Find ("TaskBar").GetComponent<UISlider>();

		getBtn = mTrans.Find ("Btn_Get").gameObject;

		grid  = mTrans.Find ("Reward").GetComponent<UIGrid>();

		goldReward = new TaskRewardView (mTrans.Find ("Reward/Gold").gameObject);
		coinReward = new TaskRewardView (mTrans.Find ("Reward/Coin").gameObject);
		cardReward = new TaskRewardView (mTrans.Find ("Reward/Card").gameObject);
		expReward = new TaskRewardView (mTrans.Find ("Reward/Exp").gameObject);
		tiliReward = new TaskRewardView (mTrans.Find ("Reward/Tili").gameObject);
		lingshiReward = new TaskRewardView (mTrans.Find ("Reward/Lingshi").gameObject);

		// The click handlers are wired once here, not on each Update.
		MouseClickEvent.Get(getBtn).onClick = OnClickBtn;
        MouseClickEvent.Get(GoToBtn).onClick = OnClickGoToBtn;
        // The fatigue shop config is cached once; the Fatigue go-to branch reads its price and
        // GitSt text to build the purchase prompt.
        bagGridProp = DataReader.GetShopConfig(BuyShopItemType.BuyFatigue.ToString());
	}
    /// <summary>
    /// Each PermitType opens the screen where that task can be progressed; types with no case only
    /// fall through to the guide removal at the end.
    /// </summary>
    private void OnClickGoToBtn(GameObject ob)
    {
        switch (MyPermitType)
        {
            case PermitType.UpgradeCard:
                OpenEvolve_Level();
                break;
            case PermitType.Evolve:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            case PermitType.Win:
                UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
                Log.Wsy("关卡任务：" + vo.Premisest);
                //当前关卡
                int currLv = vo.Premisest.IndexOf('（');
                if (currLv == -1)
                {
                    currLv = vo.Premisest.IndexOf('(');
                }
                string[] str = vo.Premisest.Substring(currLv + 1).Split(',');
                int mapId = int.Parse(str[0]);
                int id = int.Parse(str[1]);
                UITool.ToLevelMap(mapId, id);
                break;
            case PermitType.AllWin:
                UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
                Facade.Instance.SendNotification("OPEN_BATTLE");
                break;
            case PermitType.GetNewCard:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.Charge:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.OneCharge:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.Fatigue:
                // Drops the first three characters and the last one of GitSt, and the middle part
                // becomes the amount. For example, a six-character "abc50d" leaves "50", which is
                // passed as the second format argument after the price.
                value = bagGridProp.GitSt.Remove(0, 3);
                value = value.Remove(value.Length - 1,1);
                // MsgBox passes the player's choice to BuyTili; only a confirm sends the purchase
                // request.
                MsgBox.Instance.Show(BuyTili, string.Empty,
                    string.Format(Localization.Get("确定花费元宝购买体力"), bagGridProp.currPrice,value), Localization.Get("确定"),
                    Localization.Get("取消"));
                break;
            case PermitType.WinCycle:
                Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                break;
            case PermitType.WinEnemy:
                // The SetLimitOpen callback stores its result in B_Qiangdi, and that field then
                // decides between opening the boss screen and showing a float message.
                Cmds1.SetLimitOpen(LimitIdEum.StrongeEnemy,B=>{B_Qiangdi=B;});
                if (B_Qiangdi)
                {
                    Facade.Instance.SendNotification("Open_Boss");
                }
                else
                {
                    UITool.ShowFloatMsg(Localization.Get("尚未发现强敌"), 2);
                }
                break;
            case PermitType.WinToFloor:
                Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                break;
            case PermitType.SkillUpdate:
                OpenEvolve_Skill();
                break;
            case PermitType.Combin:
                Facade.Instance.SendNotification("OPEN_Compound");
                break;
            case PermitType.Jjc:
                Facade.Instance.SendNotification("OPEN_CHALLENGE");
                break;
            case PermitType.SkillUpdateTimes:
                Facade.Instance.SendNotification("OPEN_CHARACTAR");
                break;
            case PermitType.Friend:
                Facade.Instance.SendNotification("OPEN_FRIEND", FriendView.Tab.FriendFind);
                break;
            case PermitType.Level:
                Facade.Instance.SendNotification("OPEN_BATTLE");
                break;

            case PermitType.GetHero:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;

            case PermitType.Sociaty: 
                Facade.Instance.SendNotification("OPEN_GUID");
                break;

                case PermitType.zhuling:
                Facade.Instance.SendNotification("OPEN_NOTELING_VIEW", UIDataManager.Instance.HeadCard);
                break;
                
                case PermitType.Lilian:
                Facade.Instance.SendNotification("OPEN_EXPERICENCE_VIEW");
                break;
                
                case PermitType.Talent:
                Facade.Instance.SendNotification ("OPEN_NEWVALENT");
                break;
        }
        // Runs after every branch, including unmatched types, removing the guide overlay on the
        // task panel.
        NewGuildManager.Instance.removeGuild(TaskView.Instance.cachedGO, true);

    }

    /// <summary>
    /// 直接打开卡牌技能面板
    /// </summary>
    private void OpenEvolve_Skill()
    {
        Facade.Instance.SendNotification("OPEN_CARD_SKILL", UIDataManager.Instance.HeadCard);
    }
    /// <summary>
    /// 打开卡牌升级面板
    /// </summary>
    private void OpenEvolve_Level()
    {
        Facade.Instance.SendNotification("OPEN_UPGRADE", UIDataManager.Instance.HeadCard);
    }

	/// <summary>
	/// Claims the reward of a finished task; it is wired to the claim button, which Update shows
	/// only for NewFinish and Finish.
	/// </summary>
	void OnClickBtn(GameObject source)
	{
		//领取的奖励是否存放得下
        RewardForShow reward = UIDataManager.Instance.GetRewardFromString(vo.Reward);
        
        if (reward.CardDic.Count > 0)
        {
            if (UITool.CheckBagFull(reward.CardDic.Count))
            {
                return;
            }
        }

		// The coin and diamond balances and the type codes are stored before the request, so the
		// logging calls in the reply callback report against pre-claim values.
		StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin; ;
		StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
		StatisticsManager.Instance.CoinType = 6;
		StatisticsManager.Instance.GoldType = 1;

		// The loading overlay is hidden again inside the reply callback.
		UITool.ShowLoading (true, true);

		Cmds1.GainTaskReward (vo._id, (RewardConfig data) => {
            
			UITool.ShowLoading (false, true);
			// The old RoleInfo is captured before AddRewardData applies the reply. This lets the
			// level comparison show the level-up animation with old and new level and leadership.
			RoleInfo oldRoleInfo = UIDataManager.Instance.role.RoleInfo;
			UIDataManager.Instance.AddRewardData(data,false,true);

			if(data.roleInfo!=null && data.roleInfo.Level!=oldRoleInfo.Level)
			{
                UITool.shengJi.AnitionGo(oldRoleInfo.Level, data.roleInfo.Level, oldRoleInfo.Leadership, data.roleInfo.Leadership);
			}

            UITool.ShowFloatMsg(Localization.Get("任务领取成功"), 2);
       			StatisticsManager.Instance.task_id = vo._id;
			StatisticsManager.Instance.LogTask();
			StatisticsManager.Instance.LogUserCoin();
			StatisticsManager.Instance.LogUserGold();
		});
        // Runs right after the request is sent, without waiting for the reply.
        NewGuildManager.Instance.removeGuild(TaskView.Instance.cachedGO, true);
	}
    /// <summary>
    /// 体力
    /// </summary>
    ShopConfig bagGridProp;
    /// <summary>
    /// Written by the SetLimitOpen callback in the WinEnemy go-to branch.
    /// </summary>
    public bool B_Qiangdi=false;
    /// <summary>
    /// Fatigue amount text cut from the shop config's GitSt in the Fatigue go-to branch.
    /// </summary>
    public string value;
    /// <summary>
    /// MsgBox callback for the fatigue prompt: false does nothing, and true re-reads the fatigue
    /// shop config and buys by its _id. The reply is applied with AddRewardData in non-battle mode.
    /// </summary>
    public void BuyTili(bool Buy)
    {
        if(Buy)
        {
            UITool.ShowLoading(true,true);
            ShopConfig Config = DataReader.GetShopConfig(
                BuyShopItemType.BuyFatigue.ToString());
                BuyData buy = new BuyData() { BuyShopItemType = Config._id};
                Cmds1.BuyShopItem(buy, (data) =>
                        {
                            UIDataManager.Instance.AddRewardData(data, false, true);//false为非战斗(底部ui界面)true战斗(战斗中flog界面)
                            UITool.ShowLoading(false, true);
                            UITool.ShowFloatMsg(Localization.Get("购买成功"), 2);
                        });                

        }
    
    
    }

    /// <summary>
    /// vo is resolved before base.UpdateItemVO runs, so anything the base does afterwards sees the
    /// new config.
    /// </summary>
    protected override void UpdateItemVO(object itemVO)
    {
        simpleVO = itemVO as TaskSimpleConfig;
        vo = DataReader.GetTaskTableConfig(simpleVO);
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        
        if (vo == null)
            return;
        GoToBtn.SetActive(false);
        MyPermitType = vo.Taskpermit.PermitType;
		nameLabel.text = string.Format ("{0}:{1}", vo.Name,vo.Describe);
		// Progress is CurrentCount / TargetNum, with a divisor of 1 when the target is 0 or below.
		// For example, 3 of 5 gives 0.6; the value is not clamped, so 7 of 5 gives 1.4.
		taskBar.value = (float)simpleVO.CurrentCount / ((float)(vo.Taskpermit.TargetNum>0 ? vo.Taskpermit.TargetNum : 1));
        // For JjcRank the ratio is inverted to TargetNum / CurrentCount, with a current of 0
        // treated as 1. For example, target 100 and current 200 gives 0.5. The label shows the raw
        // current value.
        if (vo.Taskpermit.PermitType == PermitType.JjcRank)
        {
            progressLabel.text=string.Format("{0}/{1}", simpleVO.CurrentCount, vo.Taskpermit.TargetNum);
            taskBar.value = (float)vo.Taskpermit.TargetNum / ((float)(simpleVO.CurrentCount>0?simpleVO.CurrentCount:1));

        }
        else
        {
            // For other types, the label caps the current count at the target, so 7 of 5 shows
            // "5/5".
            progressLabel.text = string.Format("{0}/{1}", simpleVO.CurrentCount <= vo.Taskpermit.TargetNum ? simpleVO.CurrentCount : vo.Taskpermit.TargetNum, vo.Taskpermit.TargetNum);
		}
        // RewardIcon values 0 to 5 choose a sprite; any other value leaves the sprite name from
        // this item's previous data.
        switch (vo.RewardIcon)
        {
            case 0:
                iconSprite.spriteName = "task_debris";      //武将碎片
                break;
            case 1:
                iconSprite.spriteName = "task_Jinbi";       //金币
                break;
            case 2:
                iconSprite.spriteName = "task_doubleGold";      //双倍金币
                break;
            case 3:
                iconSprite.spriteName = "task_tiLi";        //体力
                break;
            case 4:
                iconSprite.spriteName = "task_card";            //卡牌
                break;
            case 5:
                iconSprite.spriteName = "task_wujiang";     //武将
                break;

            default:
                break;
        }

		// An empty Reward string leaves every reward entry as it was last set.
		if (!string.IsNullOrEmpty (vo.Reward)) {
            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(vo.Reward);
            // The lingshi count is the sum of all values in ZhuLingStoneList.
            lingshiReward.Show(reward.ZhuLingStoneList != null && reward.ZhuLingStoneList.Count> 0);
            if (reward.ZhuLingStoneList != null && reward.ZhuLingStoneList.Count > 0)
            {
                lingshiReward.SetCount(reward.ZhuLingStoneList.Values.Sum());
            }

            goldReward.Show (reward.Diamond > 0);
			goldReward.SetCount (reward.Diamond);
			coinReward.Show (reward.Coin > 0);
			coinReward.SetCount (reward.Coin);
			expReward.Show (reward.Exp > 0);
			expReward.SetCount (reward.Exp);
			tiliReward.Show (reward.Fatigue > 0);
			tiliReward.SetCount (reward.Fatigue);
			// The card entry only toggles visibility; it never gets a count.
			cardReward.Show (reward.CardDic!=null && reward.CardDic.Count > 0);
        }

		grid.repositionNow = true;

		// Normal shows go-to, NewFinish and Finish show claim, and Rewarded shows the completed
		// mark. The claim states do not touch the mark, so it keeps its previous visibility.
		switch (simpleVO.IsFinish) {
		case TaskTypeEnuem.Normal: 
			stateSprite.cachedGameObject.SetActive (false); 
            GoToBtn.SetActive(true);
            getBtn.SetActive(false);
			break;
		case TaskTypeEnuem.NewFinish:
		case TaskTypeEnuem.Finish:
			getBtn.SetActive(true);
			GoToBtn.SetActive(false);
			break;
		case TaskTypeEnuem.Rewarded:
			stateSprite.cachedGameObject.SetActive (true);
			getBtn.SetActive (false);
            GoToBtn.SetActive(false);
			break;
		}
        
	}

	/// <summary>
	/// Wraps one reward entry and formats its count label.
	/// </summary>
	class TaskRewardView : BaseView
	{
		UILabel countLabel;
		public TaskRewardView(GameObject go)
			: base(go)
		{

		}

		protected override void InitStatic ()
		{
			countLabel = mTrans.Find ("Label_Count").GetComponent<UILabel>();
		}

		public void SetCount(int count)
		{
			// Counts below 10000 show as "x{count}". Larger counts use integer division: thousands
			// with K in English, and ten-thousands with 万 otherwise. For example, 25000 gives
			// "x25K" or "x2万".
			if(count<10000)
			{
				countLabel.text=string.Format("x{0}",count);
			}
			else
			{
                countLabel.text = Localization.language == "English" ? string.Format("x{0}K", (count / 1000)) : string.Format("x{0}万", (count / 10000));
			}

		}
	}
   
}
