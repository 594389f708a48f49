/*
 * Top-level limited-dungeon screen with three channel cards, a help popup and the difficulty
 * picker. On first show it loads the activity stage list and fills each config's remaining
 * attempts from the stage clear record. It then splits the list into three groups and caches them
 * in UIDataManager.litmitDupList; later shows reuse that cache. A channel click validates the
 * group and hands it to the picker through DataSource.SelectLitmitDup, while a question click
 * opens the help popup with the group's index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class NewLitmitDupView : BaseView
{
    public ObjectDelegate onClickJoinBtn;
    public NewLitmitDupInfoView infoView;
    public NewLitmitDupChoiceView newLitmitDupChoiceView;
    /// <summary>
    /// Values match ZhenConfig.Chapter: COIN is 150, KuangBao 151, JiangHun 152.
    /// </summary>
    public enum Tab
    {
        COIN = 150,
        KuangBao,
        JiangHun,
    }

    private const int TotalItem = 3;

    private List<NewLitmitDupItemView> items;
    private int selectTap = 0;
    public NewLitmitDupView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        newLitmitDupChoiceView = new NewLitmitDupChoiceView(mTrans.Find("LimitDupLvChoice").gameObject);
        items = new List<NewLitmitDupItemView>();
        for (int i = 1; i < TotalItem + 1; i++)
        {
            NewLitmitDupItemView item = new NewLitmitDupItemView(mTrans.Find("Panel/item" + i).gameObject);
            item.onChannelClick = itemChanelClik;
            item.onQustionClick = itemQustionClik;
            items.Add(item);
        }
        infoView = new NewLitmitDupInfoView(mTrans.Find("LitmitDupInfo").gameObject);
    }


    private void itemChanelClik(NewLitmitDupItemView value)
    {
        selectTap = UIDataManager.Instance.litmitDupList.IndexOf(value.VO);
        // Checks run in order: empty group, then no attempts on the first config, then the card's
        // closed state.
        if (value.VO.Count == 0)
        {
            UITool.ShowFloatMsg(Localization.Get("开放时间未到"), 2);
            return;
        }
        if (value.VO[0].LastNum == 0)
        {
            UITool.ShowFloatMsg(Localization.Get("挑战次数已经用完"), 2);
            return;
        }
        else if (value.state == NewLitmitDupItemView.ChannelTab.NOT)
        {
            UITool.ShowFloatMsg(Localization.Get("开放时间未到"), 2);
            return;
        }
        // The picker sorts this list in place, so the cached group in litmitDupList is reordered
        // too.
        DataSource.SelectLitmitDup = value.VO;

        newLitmitDupChoiceView.Show(true);
    }

    private void itemQustionClik(NewLitmitDupItemView value)
    {
        // IndexOf compares list references. These match because the cards hold the very lists
        // cached in litmitDupList, and the resulting index selects the popup's title and
        // description.
        selectTap = UIDataManager.Instance.litmitDupList.IndexOf(value.VO);
        infoView.Show(true);
        infoView.SetInfo(value.VO, selectTap);
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            infoView.Show(false);
            // A null cache starts the asynchronous load. The callback clears the loading indicator
            // even when the list comes back null.
            if (UIDataManager.Instance.litmitDupList == null)
            {
                UITool.ShowLoading(true, true, string.Empty);
                DataReader.ReadActivityStageInfoList((List<ZhenConfig> list) =>
                {
                    UITool.ShowLoading(false, true, string.Empty);
                    if (list == null)
                        return;

                    for (int i = 0, len = list.Count; i < len; i++)
                    {
                        ZhenConfig a = list[i];
                        StageClearRecordConfig config = UIDataManager.Instance.stageClearRecord;
                        // Remaining attempts are looked up in the stage clear record by chapter
                        // and stage.
                        a.LastNum = config.GetTimesByCS(a.Chapter, a.Stage);
                    }

                    UIDataManager.Instance.activityDupList = list;




                    List<List<ZhenConfig>> dungeonInfos = new List<List<ZhenConfig>>();
                    List<ZhenConfig> coinDupLv = list.FindAll((ZhenConfig aa) => { return aa.Chapter == (int)Tab.COIN; });
                    List<ZhenConfig> kbDupLv = list.FindAll((ZhenConfig aa) => { return aa.Chapter == (int)Tab.KuangBao; });
                    //现实限时副本
                    DateTime serverTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                    // The third group is picked by week of the month from the server-adjusted
                    // date, without ToLocalTime. Days 1–7 match 'a', 8–14 'b', 15–21 'c', and 22
                    // onward 'd', so day 16 selects configs whose Cyclest contains 'c'.
                    List<ZhenConfig> list2 = list.FindAll(delegate(ZhenConfig aa)
                    {
                        return aa.Cyclest.Contains(serverTime.Day <= 7 ? "a" : (serverTime.Day <= 14 ? "b" : (serverTime.Day <= 21 ? "c" : "d")));
                    });

                    dungeonInfos.Add(coinDupLv);
                    dungeonInfos.Add(kbDupLv);
                    dungeonInfos.Add(list2);
                    showItem(dungeonInfos);
                    // Cached after display, so the next Show skips loading and reuses the LastNum
                    // values set above as they are.
                    UIDataManager.Instance.litmitDupList = dungeonInfos;
                });
            }
            else
            {
                showItem(UIDataManager.Instance.litmitDupList);
            }
        }
    }

    /// <summary>
    /// Groups beyond the third are ignored.
    /// </summary>
    private void showItem(List<List<ZhenConfig>> value)
    {
        int count = value.Count;
        for (int i = 0; i < count; i++)
        {
            if (i > TotalItem - 1)
            {
                return;
            }
            items[i].VO = value[i];
        }
    }
}
