/*
 * One holiday task row: it shows the task title and reward, and its button claims the reward for
 * the task's index on the currently selected day. The day comes from UIDataManager.singleDay,
 * which the panel sets when a tab is chosen, and it indexes the role's HolidayTask list one-based.
 * While the first holiday config's time window is open, Update switches between the claim button
 * and the claimed marker based on the task's state. Outside that window it sends SHOW_SINGLE
 * instead. A successful claim adds the rewards, hides the button and logs the gold balance.
 */
using System;
using PureMVC.Patterns;
using UnityEngine;

public class NewSingleItem : BaseItem
{
    /// <summary>
    /// One-based day, refreshed from singleDay on each click and each update.
    /// </summary>
    public int day;
    private HolidayTask vo;
    public UILabel Label_level;
    private GameObject getBtn;
    private UISprite yiSprite;
    private RewardSlotView rewardView;
    private RewardForShow reward;

    public NewSingleItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        Label_level = mTrans.Find("Label").GetComponent<UILabel>();
        getBtn = mTrans.Find("Button").gameObject;
        yiSprite = mTrans.Find("sp_yijing").GetComponent<UISprite>();
        rewardView = new RewardSlotView(mTrans.Find("Rewards").gameObject);
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(getBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        // Stops before any request when the bag check for 2 reports full.
        if(UITool.CheckBagFull(2))
            return;
        DateTime dtCur = new System.DateTime((DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks)).ToLocalTime();
        day = UIDataManager.Instance.singleDay;
        if (UIDataManager.Instance.role.HolidayTask != null)
        {
            // day is one-based, so tab 1 reads HolidayTask[0]; the task is then picked by this
            // row's Index.
            TaskSimpleConfig task = UIDataManager.Instance.role.HolidayTask[day - 1].GetTaskByIndex(vo.Index);
            // Only NotFinish blocks the claim; other states go on to the request, and without a
            // HolidayTask list the check is skipped entirely.
            if (task.IsFinish == TaskTypeEnuem.NotFinish)
            {
                UITool.ShowFloatMsg(Localization.Get("任务未完成"));
                return;
            }
        }
        // Records the diamond balance and the gold source type on the statistics manager before
        // the request; LogUserGold runs only after success.
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 6;//节日获得
        UITool.ShowLoading(true, true, string.Empty);
        Log.Fatlin(string.Format("qiri:  day:{0},index:{1}", day, vo.Index));
        // On success the reward is added locally and the row switches to the claimed state without
        // waiting for the next Update.
        Cmds1.HandleGetHolidayReward(day, vo.Index, delegate(RewardConfig list)
        {
            UITool.ShowLoading(false);
            UIDataManager.Instance.AddRewardData(list);
            UITool.ShowFloatMsg(Localization.Get("奖励领取成功"));
            NGUITools.SetActive(getBtn, false);
            yiSprite.alpha = 1;
            StatisticsManager.Instance.LogUserGold();
        }, null);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as HolidayTask;
        if(vo != null)
        {
            // The reward is parsed once per bound value, not on every Update.
            reward = UIDataManager.Instance.GetRewardFromString(vo.rewardStr);
        }
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            Label_level.text = vo.Title;
            rewardView.SetVO(reward);
            day = UIDataManager.Instance.singleDay;
            DateTime dtCur = new System.DateTime((DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks)).ToLocalTime();
            // The window always comes from the first entry in Data, whichever day tab is shown.
            DateTime OPT = Convert.ToDateTime(SingleMediator.Instance.Data[0].OpenTime);
            DateTime END = Convert.ToDateTime(SingleMediator.Instance.Data[0].EndTime);
            // The open time is inclusive and the end time exclusive.
            if (OPT <= dtCur && dtCur < END)
            {
                if (UIDataManager.Instance.role.HolidayTask != null)
                {
                    TaskTypeEnuem taskType = UIDataManager.Instance.role.HolidayTask[day - 1].GetTaskByIndex(vo.Index).IsFinish;
                    if (taskType == TaskTypeEnuem.Rewarded)
                    {
                        NGUITools.SetActive(getBtn, false);
                        yiSprite.alpha = 1;
                    }
                    else if (taskType == TaskTypeEnuem.Finish || taskType == TaskTypeEnuem.NewFinish || taskType == TaskTypeEnuem.NotFinish)
                    {
                        NGUITools.SetActive(getBtn, true);
                        yiSprite.alpha = 0;
                    }
                }
            }
            else
            {
                // Outside the window, the row sends SHOW_SINGLE on every Update.
                Facade.Instance.SendNotification("SHOW_SINGLE");
            }
        }

    }
}
