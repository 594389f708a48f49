/*
 * Runs a per-tick check for the logged-in role, driven by a repeating timer callback registered in
 * Init. On each tick it computes the current time from the server's clock offset and uses it for
 * two jobs: refreshing the shop lists when a refresh hour begins, and, every 60 ticks, reloading
 * the role once a new day has started since the last sign-in. A successful reload replaces the
 * role, clears cached dungeon data and rebuilds the notice lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class HeartChek
{
    public static readonly HeartChek Instance = new HeartChek();
    private int curTime;
    private int staticTime;
    private int lastShopHour = -1;

    public void Init()
    {
        TimerMgr.Instance.AddCallBack(CheckRoleInfoChange, TimerMgr.RepeatType.OneSecond);
    }

    private void CheckRoleInfoChange()
    {
        if (UIDataManager.Instance.role == null)
        {
            return;
        }
        // At 1800 ticks the statistics update runs and the counter restarts, so it fires once per
        // 1800 ticks while a role exists.
        staticTime++;
        if (staticTime == 1800)
        {
            StatisticsManager.Instance.RoelUpate();
            staticTime = 0;
        }

        curTime++;
        // Shifts the current UTC time by the gap between the recorded server and local ticks; if
        // serverTicks is 10 seconds of ticks ahead of localTicks, the result is 10 seconds ahead
        // of the device clock.
        DateTime curDateTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
        // Stays false on the first tick, because lastShopHour starts at -1, so no refresh happens
        // at startup even inside a refresh hour.
        bool hourChanged = lastShopHour != -1 && lastShopHour != curDateTime.Hour;
        lastShopHour = curDateTime.Hour;

        if(curDateTime.Hour == 12 || curDateTime.Hour == 9 || curDateTime.Hour == 18 || curDateTime.Hour == 21)
        {
            if(hourChanged)
            {
                // The same config object backs all four shop views, and each view takes its own
                // item dictionary by type.
                Cmds1.UpdateShopItemListByTime((ShopItemListConfig param) =>
                    {
                        UIDataManager.Instance.ShopItemListConfig = param;
                        UIDataManager.Instance.NewShopItemConfigDictionary = param.ShopItemList[ShopItemType.DiamondNum];
                        UIDataManager.Instance.FriendShopItemListConfig = param;
                        UIDataManager.Instance.FriendnShopItemConfigDictionary = param.ShopItemList[ShopItemType.PointNum];
                        UIDataManager.Instance.LilianShopItemListConfig = param;
                        UIDataManager.Instance.LilianShopItemConfigDictionary = param.ShopItemList[ShopItemType.LilianNum];
                        UIDataManager.Instance.WinShopItemListConfig = param;
                        UIDataManager.Instance.WinShopItemConfigDictionary = param.ShopItemList[ShopItemType.WinNum];
                        Facade.Instance.SendNotification("UPDATE_NEWSHOP");
                    }, 
                    null);
            }
        }
        if (curTime == 60)
		{
			curTime = 0;

            DateTime lastDateTime = curDateTime.Date;
            // These ticks have an unspecified kind, so ToLocalTime treats them as UTC.
            DateTime serverDateTime= new DateTime(UIDataManager.Instance.role.RoleInfo.LastSiginTimeSpam);

            // If the last sign-in was at 23:00 yesterday, today's midnight is later, so the role
            // is fetched again.
            if (lastDateTime > serverDateTime.ToLocalTime())
            {
                Cmds1.GetRoleInfo(UIDataManager.Instance.user._id, GetRoleInfoSuccess, delegate(string error)
                {
                });
            }
        }
    }

    private void GetRoleInfoSuccess(Role role)
    {
        UIDataManager.Instance.role = role;
        Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        LoginAwardMediator.Instance.Destory();
        //清理副本信息
        NewPataDupView.pataAllData = null;
        NewPataDupView.MoveToIndex = true;
        DupMediator.Instance.Destory();
        UIDataManager.Instance.litmitDupList = null;
        UIDataManager.Instance.stageClearRecord = null;
        Cmds1.GetNoticeList(delegate(List<NoticeConfig> noticeList)
        {
            UIDataManager.Instance.MailList = noticeList;
            // MailList keeps every notice, while NoticeList is rebuilt with only unread type-0
            // entries.
            UIDataManager.Instance.NoticeList.Clear();
            foreach (var item in noticeList)
            {
                //已经读过的不再需要读取
                if (item.IsRead ==false && item.Type == 0)
                {
                    UIDataManager.Instance.NoticeList.Add(item);
                }
            }
        }, null);
    }
}
