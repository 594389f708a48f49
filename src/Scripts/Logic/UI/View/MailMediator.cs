/*
 * Mediates the mail panel for two notifications. OPEN_MAIL shows the mail list, sorted with unread
 * mail first; the list comes from the cache, or from the server when it is missing or refresh is
 * set. OPEN_NOTICE shows queued notices one at a time, taking each from the front of NoticeList.
 * When an unread item's claim button is pressed, the mediator requests the reward, marks the item
 * read, removes it from MailList and moves to the next notice or closes the detail popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class MailMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "MailMediator";
    /// <summary>
    /// Set in the constructor, so it points to the most recently constructed mediator.
    /// </summary>
    public static MailMediator Instance;
    /// <summary>
    /// Forces the next mail-tab open to fetch from the server; the fetch callback clears it.
    /// </summary>
    public bool refresh;
    private MailView view;
    private MailView.Tab currTab;
    
    private NoticeConfig currNotice;

    public MailMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.First;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> IL = new List<string>();
        IL.Add(NotifyDef.OPEN_MAIL);
        IL.Add(NotifyDef.OPEN_NOTICE);
        return IL;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_MAIL:
                currTab = MailView.Tab.Mail;
                OpenView();
                break;
            case NotifyDef.OPEN_NOTICE:
                // With no queued notices the notification is ignored and the panel is not opened.
                if (UIDataManager.Instance.NoticeList.Count <= 0) return;
                currTab = MailView.Tab.Notice;
                OpenView();
                break;
        }
    }


    
    #region -逻辑处理-

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Mail", UITool.PanelType.Center);
        baseView = view = new MailView(go);

        base.Init();
    }
    protected override void Open()
    {
        // MailView.Show switches on currTab, so the tab must be set before the view is shown.
        view.currTab = currTab;

        if (currTab == MailView.Tab.Notice)
        {
            // The notice tab has no list; it pops the first queued notice straight into the detail
            // popup.
            CheckNextNotice();
        }
        else
        {
            if (UIDataManager.Instance.MailList != null && !refresh)
            {
                UIDataManager.Instance.MailList.Sort(SortByRead);
                view.clipView.ScrollValue = 0;
                view.clipView.ResetAllItem(UIDataManager.Instance.MailList);
            }
            else
            {
                // The fetch is asynchronous: base.Open runs right away and the list is filled when
                // the reply arrives.
                Cmds1.GetNoticeList(
                    data =>{
                        refresh = false;
                        UIDataManager.Instance.MailList = data;
                        UIDataManager.Instance.MailList.Sort(SortByRead);
                        view.clipView.ScrollValue = 0;
                        view.clipView.ResetAllItem(UIDataManager.Instance.MailList);
                    });
            }
        }
        base.Open();
    }

    /// <summary>
    /// 已读到队尾
    /// 同未读按时间排序
    /// </summary>
    private int SortByRead(NoticeConfig a, NoticeConfig b)
    {
        // Unread comes before read. Within the same state, later ShowDay comes first, because b's
        // date is compared to a's. If either argument is null the result is 0. An unparsable
        // ShowDay makes DateTime.Parse throw.
        if (a != null && b != null)
        {
            if (a.IsRead == b.IsRead)
            {
                DateTime A = DateTime.Parse(b.ShowDay);
                DateTime B = DateTime.Parse(a.ShowDay);

                int time = A.CompareTo(B);
                if (time ==0)
                {
                    // Equal dates fall back to an ordinal-style string comparison of the raw
                    // ShowDay text, ascending.
                    return a.ShowDay.CompareTo(b.ShowDay);
                }
                return time;
            }
            //如果a是已读,那么返回1,放到队尾
            if (a.IsRead) return 1;
            //如果b是已读,那么返回-1,a放到b前面.
            if (b.IsRead) return -1;
        }
        return 0;
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnCilckBtn;
        view.mailDetailView.onClickBtn = OnCilckMailDetailViewBtn;
        view.clipView.onClickItem = OnClickItem;
    }

    private void OnClickItem(BaseItem source)
    {
        currNotice = source.itemVO as NoticeConfig;
        // Mail opened from the list uses the default type 1.
        view.mailDetailView.SetVO(currNotice);

    }

    private void OnCilckBtn(string btnName)
    {

        // Every main panel button closes the panel, whatever its name.
        Close();
    }

    private void OnCilckMailDetailViewBtn(string btnName)
    {
        switch (btnName)
        {
            case MailDetailView.CLOSE_DETAIL_VIEW:
                CloseMailDetail();
                break;
            case MailDetailView.GET_REWARD:
                if (currNotice.IsRead == false)
                {
                    var reward = UIDataManager.Instance.GetRewardFromString(currNotice.GitSt);
                    // Card rewards abort when the bag cannot take that many cards.
                    if (reward.CardDic.Count > 0 && UITool.CheckBagFull(reward.CardDic.Count)) return;

                    //统计数据
                    StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
                    StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
                    StatisticsManager.Instance.CoinType = (int)CoinType_Enum.Mail;
                    StatisticsManager.Instance.GoldType = (int)GoldType_Enum.Mail;

                    UITool.ShowLoading();
                    // The third argument is null; only the success callback is given.
                    Cmds1.ReadedNotice(
                    currNotice._id,
                        data =>
                        {
                            currNotice.IsRead = true;
                            UIDataManager.Instance.AddRewardData(data);
                            UITool.ShowLoading(false);

                            StatisticsManager.Instance.LogUserCoin();
                            StatisticsManager.Instance.LogUserGold();

                            if (UIDataManager.Instance.MailList != null)
                            {
                                // Claimed mail is removed from the cached list and the list is
                                // rebuilt without it.
                                UIDataManager.Instance.MailList.Remove(currNotice);
                                view.clipView.ResetAllItem(UIDataManager.Instance.MailList);
                            }

                            // On the mail tab this closes the detail popup; on the notice tab it
                            // shows the next notice.
                            CheckNextNotice();  
                        }, 
                        null);

                }
                else
                {
                    CheckNextNotice(); 
                } 
                
                break;
        }
    }

    /// <summary>
    /// On the notice tab there is no list behind the popup, so the whole panel closes; on the mail
    /// tab only the popup hides.
    /// </summary>
    private void CloseMailDetail()
    {
        if (currTab == MailView.Tab.Notice)
        {
            Close();
        }
        else
        {
            view.mailDetailView.Show(false);
        }
    }

    private void CheckNextNotice()
    {
        if (currTab == MailView.Tab.Notice && UIDataManager.Instance.NoticeList.Count>0)
        {
            // Each notice is removed from the queue as it is shown, so it is not shown again.
            currNotice = UIDataManager.Instance.NoticeList[0];
            UIDataManager.Instance.NoticeList.RemoveAt(0);
            view.mailDetailView.SetVO(currNotice,0);
        }
        else
        {
            CloseMailDetail();
        }
    }
    #endregion


}
