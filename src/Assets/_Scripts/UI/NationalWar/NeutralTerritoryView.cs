/*
 * Panel listing the neutral mines from DataReader.fiefConfig.NeutralFief, one per slot named
 * "Sections/itemN", with output and owner taken from the cached CountyFiefConfig. Show fills the
 * slots from the cache, or asks the server when nothing is cached. While the panel is visible, a
 * once-a-second timer recomputes each slot's CanGet against server time. Clicking a slot fills and
 * opens neutralMineView, which must be assigned before any click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 中立领土面板：列出中立矿及其占领者，自己占领的矿可定时收获
/// </summary>
public class NeutralTerritoryView : BaseView
{
    /// <summary>
    /// Receives the name of the back button when it is clicked.
    /// </summary>
    public StringDelegate onClickBtn;

    public NeutralMineView neutralMineView;

    private GameObject backBtn;
    private List<TerritoryItem> items = new List<TerritoryItem>();
    private CountyFiefConfig config;

    public NeutralTerritoryView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        backBtn = mTrans.Find("Sections/itemNeutral").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(backBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (!isShow)
        {
            // Hiding the panel also drops the timer, so CanGet stops updating.
            RemoveTimer();
            return;
        }
        if (FengFieldData.Instance.countyFiefConfig == null)
        {
            UITool.ShowLoading(true, true);
            // The reply is only stored here. The slots are not filled in this callback.
            Cmds1.HandleCounryFiefList(data =>
            {
                UITool.ShowLoading(false, true);
                FengFieldData.Instance.setCountyFiefConfig(data);
            });
        }
        else
        {
            setMyInformation(FengFieldData.Instance.countyFiefConfig, FengFieldData.Instance.per);
        }
    }

    /// <summary>
    /// 显示各中立矿的名称、产量和占领者
    /// </summary>
    public void setMyInformation(CountyFiefConfig config, double per)
    {
        if (config == null || DataReader.fiefConfig == null || DataReader.fiefConfig.NeutralFief == null)
            return;
        this.config = config;
        int index = 0;
        foreach (var pair in DataReader.fiefConfig.NeutralFief)
        {
            // Slots are created on first use and bound in dictionary order: the nth mine uses
            // "Sections/item" plus n.
            if (index >= items.Count)
            {
                var itemGO = mTrans.Find("Sections/item" + index).gameObject;
                MouseClickEvent.Get(itemGO).onClick = ItemClick;
                items.Add(new TerritoryItem(itemGO));
            }
            TerritoryItem item = items[index];
            item.Index = pair.Key;
            item.SetVO(pair.Value);
            // Output is rounded up. A base of 100 with per 0.25 gives 100 + 25 = 125, and with per
            // 0.125 gives 100 + Ceiling(12.5) = 113.
            int production = pair.Value.Production + Convert.ToInt32(Math.Ceiling(pair.Value.Production * per));
            CountyFiefInfo info = GetInfo(pair.Key);
            item.levelLab.text = pair.Value.Name + "\n" + production + "/" + Localization.Get("小时") + "\n"
                + (info != null && info.role != null ? info.Name : Localization.Get("无人占领"));
            index++;
        }
        // The timer starts only when the panel is visible.
        if (mGO.activeSelf)
        {
            AddTimer();
        }
    }

    private CountyFiefInfo GetInfo(int which)
    {
        if (config == null || config.CountyFiefInfoDic == null || !config.CountyFiefInfoDic.ContainsKey(which))
            return null;
        return config.CountyFiefInfoDic[which];
    }

    private bool IsMine(CountyFiefInfo info)
    {
        return info != null && info.PlayerId == UIDataManager.Instance.role._id;
    }

    private void ItemClick(GameObject source)
    {
        // Assumes the slot name is "item" followed by the slot number: "item3" gives slot 3.
        int index = int.Parse(source.name.Substring(4));
        TerritoryItem item = items[index];
        // item.Index is the mine's key, not the slot number.
        neutralMineView.SetVO(item.Index, item.neutralFie, GetInfo(item.Index), item.CanGet);
        neutralMineView.Show(true);
    }

    /// <summary>
    /// 自己占领的矿距上次收获满 MyTerritoryView.GetSpan 分钟后可收获
    /// </summary>
    private void GetTimerHander()
    {
        // Moves the local UTC clock by the stored server-minus-local offset, so harvest times are
        // compared in server time.
        DateTime now = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        for (int i = 0; i < items.Count; i++)
        {
            CountyFiefInfo info = GetInfo(items[i].Index);
            // IsMine is checked first, so HarvestTime is never read from a null info.
            items[i].CanGet = IsMine(info) && (now - info.HarvestTime).TotalMinutes >= MyTerritoryView.GetSpan;
        }
    }

    private void AddTimer()
    {
        // Removing the handler first keeps repeated setMyInformation calls from registering it
        // twice.
        RemoveTimer();
        TimerMgr.Instance.AddCallBack(GetTimerHander, TimerMgr.RepeatType.OneSecond);
    }

    public void RemoveTimer()
    {
        TimerMgr.Instance.RemoveCallBack(GetTimerHander, TimerMgr.RepeatType.OneSecond);
    }
}
