/*
 * Renders one task row of the seven-day activity and handles claiming its reward. The day shown
 * comes from UIDataManager.qiRiDay, which NewQiRi sets, rather than from the row's own data.
 * Update compares that day with the role's SevenTask.TaskDay to show the row as claimable, claimed
 * or expired. A click checks bag space, the calendar day since role creation and the task's finish
 * state before sending the claim. A successful claim refreshes the seven-day red dot and marks the
 * row claimed.
 */
using System;
using UnityEngine;

public class NewSevenItem : BaseItem
{

    /// <summary>
    /// This is overwritten from qiRiDay in both Update and OnBtnClicked, so any value assigned from
    /// outside does not last.
    /// </summary>
    public int day;
    SevenActivity vo;
    public string _id;
    public UILabel Label_level;
    GameObject getBtn;
    UISprite yiSprite;
    UISprite gqSprite;
    private RewardSlotView rewardView;
    private RewardForShow reward;

   
    public NewSevenItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        Label_level = mTrans.Find("Label").GetComponent<UILabel>();
        getBtn = mTrans.Find("Button").gameObject;
        yiSprite = mTrans.Find("sp_yijing").GetComponent<UISprite>();
        gqSprite = mTrans.Find("sp_yiguoqi").GetComponent<UISprite>();
        rewardView = new RewardSlotView(mTrans.Find("Rewards").gameObject);
    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(getBtn, 1).onClick = OnBtnClicked;

    }
    void OnBtnClicked(GameObject source)
    {
        if (UITool.CheckBagFull(2))
        { 
            //不可接取
            return;
        }
        DateTime t, tCreat;
        DateTime dateNow = DateTime.UtcNow;
        // Shifts the device's UTC time by the recorded gap between the server and local tick
        // counts, giving an estimate of server time. It is then converted to local time, as the
        // creation date is.
        dateNow = new DateTime(dateNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        t = dateNow.ToLocalTime();
        DateTime date = new DateTime(UIDataManager.Instance.role.CreateDate);
        tCreat = date.ToLocalTime();
        // Only calendar dates are compared, so the time of day is ignored. Creating the role late
        // one evening still makes the next morning a distance of 1.
        TimeSpan distance = t.Date - tCreat.Date;

        day = UIDataManager.Instance.qiRiDay;

        // Together with the next check, this allows a claim only on the date that is day-1 days
        // after creation. For example, with day 3, a distance of 2 passes, 3 is expired, and 1 is
        // too early.
        if (distance.Days > day - 1)
        {
            UITool.ShowFloatMsg( Localization.Get("任务已过期"), 2);
            return;
        }
        else if (t.Date < (tCreat.AddDays(day - 1)).Date)
        {
            UITool.ShowFloatMsg( Localization.Get("未到领取时间"),2);
            return;
        }

        // The task is looked up by the row's Index in SevenTask. A finish state other than
        // UnFinish is allowed through to the claim.
        TaskSimpleConfig task = UIDataManager.Instance.role.SevenTask.GetTaskByIndex(vo.Index);

        if (task.IsFinish == TaskTypeEnuem.UnFinish)
        {
            UITool.ShowFloatMsg(Localization.Get("任务未完成"), 2);
            return;
        }
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 6;
        UITool.ShowLoading(true, true, string.Empty);
        Log.Fatlin(string.Format("qiri:  day:{0},index:{1}",day,vo.Index));
        Cmds1.GetSevenAcitivtyReward(day,
                vo.Index,
                (RewardConfig list) =>
                {
                    UITool.ShowLoading(false, true, string.Empty);
                    UIDataManager.Instance.AddRewardData(list, false, true);
                    UITool.ShowFloatMsg(Localization.Get("奖励领取成功"), 2);

                    // HasNews[35] decides whether the seven-day tab's red dot stays lit after this
                    // claim.
                    if (MainSceneManager.HasNews[35])
                    {
                        NewActivityMediator.Instance.view.sprite_redQiri.SetActive(true);
                    }
                    else
                    {
                        NewActivityMediator.Instance.view.sprite_redQiri.SetActive(false);
                    }
                    // The row is switched to claimed directly here, without calling Update.
                    NGUITools.SetActive(getBtn, false);
                    yiSprite.alpha = 1;
                    StatisticsManager.Instance.LogUserGold();
                });
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as SevenActivity;
        if (vo != null)
        {
            reward = UIDataManager.Instance.GetRewardFromString(vo.rewardStr);
        }
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            //此处需根据VO的固定属性刷新
            Label_level.text = vo.Title;

            rewardView.SetVO(reward);

            // The selected day is read fresh on each refresh, so rows redrawn after a day switch
            // follow the new day.
            day = UIDataManager.Instance.qiRiDay;

            // On the role's current day, the task state decides the display: Rewarded shows the
            // claimed sprite, while Finish, NewFinish and UnFinish keep the button visible. Any
            // other state leaves the sprites as they were.
            if(UIDataManager.Instance.role.SevenTask.TaskDay == day)
            {
                TaskTypeEnuem taskTypeEnum = UIDataManager.Instance.role.SevenTask.GetTaskByIndex(vo.Index).IsFinish;
                if (taskTypeEnum == TaskTypeEnuem.Rewarded)
                {
                    NGUITools.SetActive(getBtn, false);
                    yiSprite.alpha = 1;
                    gqSprite.alpha = 0;
                }
                else if (taskTypeEnum == TaskTypeEnuem.Finish || taskTypeEnum == TaskTypeEnuem.NewFinish || taskTypeEnum == TaskTypeEnuem.UnFinish)
                {
                    NGUITools.SetActive(getBtn, true);
                    yiSprite.alpha = 0;
                    gqSprite.alpha = 0;
                }


            }
            else if (UIDataManager.Instance.role.SevenTask.TaskDay > day)
            {
                gqSprite.alpha = 1;
                
                NGUITools.SetActive(getBtn, false);
                yiSprite.alpha = 0;
            }
            else
            {
                gqSprite.alpha = 0;

                NGUITools.SetActive(getBtn, true);
                yiSprite.alpha = 0;
            }
        }
    }
}
