/*
 * Difficulty picker for one limited-dungeon group. It fills four slot views from
 * DataSource.SelectLitmitDup sorted by LevelLimit, shows the remaining attempts, and runs a
 * once-per-second countdown of the group's challenge cooldown while open. A slot click passes
 * level, cooldown and attempts checks, then stores the choice in DataSource.CurrentEnemyZhen,
 * switches to limited-time battle mode and posts OPEN_MAP_MESSAGE. Server time is estimated as
 * current UTC ticks shifted by the gap between UIDataManager's serverTicks and localTicks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class NewLitmitDupChoiceView : BaseView
{
    private const int TotalItem = 4;
    private List<LitmitDupChoiceItemView> items;
    private LitmitDupChoiceItemView lastItem = null;
    private ZhenConfig selectVo;

    public UILabel LeftNum;
    public UILabel LeftTime;
    public GameObject leftGameObj;

    private GameObject closeBtn;
    private DateTime serverTime;
    private DateTime day1;
    TimeSpan tspan3;

    private DateTime serverTime2;
    private DateTime day2;


    public NewLitmitDupChoiceView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Button_Close").gameObject;
        items = new List<LitmitDupChoiceItemView>();
        // Slots are found by name item1 to item4 under Panel, so list index i maps to child
        // item(i+1).
        for (int i = 1; i < TotalItem + 1; i++)
        {
            LitmitDupChoiceItemView item = new LitmitDupChoiceItemView(mTrans.Find("Panel/item" + i).gameObject);
            item.onClick = itemClik;
            items.Add(item);
        }

        LeftNum = mTrans.Find("LeftNum/valueLab").GetComponent<UILabel>();
        LeftTime = mTrans.Find("LeftTime/valueLab").GetComponent<UILabel>();
        leftGameObj = mTrans.Find("LeftTime").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }
    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Close":
                Show(false);
                break;
            default:
                break;
        }
    }
    private void itemClik(LitmitDupChoiceItemView value)
    {
        if (value.VO != null)
        {

            if (value.VO.LevelLimit > UIDataManager.Instance.role.RoleInfo.Level)
            {
                UITool.ShowFloatMsg(String.Format(Localization.Get("该难度达到{0}级开放"), value.VO.LevelLimit), 2);
                return;
            }
            if (UIDataManager.Instance.role.RoleInfo.FightZhenTiks.ContainsKey(value.VO.ZhenType))
            {
                // Cooldown end is the stored fight ticks for this ZhenType plus ZhenTimeSpan
                // seconds. For example, a fight 100 seconds ago with a 300-second span leaves 200
                // seconds, so the click is refused.
                serverTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
                day1 = new DateTime(UIDataManager.Instance.role.RoleInfo.FightZhenTiks[value.VO.ZhenType]).ToLocalTime().AddSeconds(value.VO.ZhenTimeSpan);
                tspan3 = day1 - serverTime;
                if (tspan3.TotalSeconds > 0)//挑战时间CD中不可战斗
                {
                    UITool.ShowFloatMsg(Localization.Get("挑战时间冷却中，不可挑战"), 2);
                    return;
                }
            }
            // The attempts label and the selection move to this slot before the attempts check, so
            // a slot with zero attempts still becomes the selected one.
            showChoiceDupInfo(value.VO);
            if (lastItem != null)
                lastItem.select = false;
            lastItem = value;
            selectVo = value.VO;
            value.select = true;
            DataSource.CurrentEnemyZhen = value.VO;
            if (DataSource.CurrentEnemyZhen.LastNum == 0)
            {
                UITool.ShowFloatMsg(Localization.Get("挑战次数已经用完"), 2);
                return;
            }

            if (DataSource.CurrentEnemyZhen.LevelLimit <= UIDataManager.Instance.role.RoleInfo.Level)
            {
                Show(false);
                GameManager.GAMEMODE = GameManager.GameMODE.LIMIT;
                SceneControl.Instance.battleType = SceneControl.BattleType.TimeLimitDup;
                Facade.Instance.SendNotification("OPEN_MAP_MESSAGE");

            }
            else
            {
                UITool.ShowFloatMsg(String.Format(Localization.Get("该副本要到{0}级开放"), DataSource.CurrentEnemyZhen.LevelLimit), 2);
            }
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Sorts the shared list in place, ascending by LevelLimit, so slot 0 and checkTime's
            // index 0 refer to the lowest-level config. Pairs with a null entry compare as equal.
            DataSource.SelectLitmitDup.Sort(SortBylevel);
            showItem(DataSource.SelectLitmitDup);

        }
        else
        {
            // Stops the countdown while hidden; Show(true) registers it again through showItem.
            TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
        }
    }
    private void showItem(List<ZhenConfig> value)
    {

        // An empty list leaves the slots with their previous configs and starts no timer.
        if (value.Count == 0)
        {
            return;
        }
        conut = value.Count;
        for (int i = 0; i < conut; i++)
        {
            // With more than four configs the method returns here, before the label and timer
            // below are set up.
            if (i > TotalItem - 1)
            {
                return;
            }
            items[i].VO = value[i];
        }
        // Unused slots get a null VO, which blanks their labels.
        for (int i = conut; i < TotalItem; i++)
            items[i].VO = null;
        config = value[0];

        showChoiceDupInfo(config);
        checkTime();
        TimerMgr.Instance.AddCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
    }
    private static int SortBylevel(ZhenConfig a, ZhenConfig b)
    {
        if (a != null && b != null)
        {
            if (a.LevelLimit < b.LevelLimit)
                return -1;
            if (a.LevelLimit > b.LevelLimit)
                return 1;
        }
        return 0;
    }


    private int conut = 0;
    private ZhenConfig config;
    private void checkTime()
    {
        // Only the first config's cooldown is read; the record is keyed by ZhenType, so it stands
        // for the group.
        ZhenConfig zCfg = DataSource.SelectLitmitDup[0];
        LeftTime.text = "00:00:00";
        leftGameObj.SetActive(false);

        // No recorded fight means no cooldown, so the timer unregisters itself.
        if (!UIDataManager.Instance.role.RoleInfo.FightZhenTiks.ContainsKey(zCfg.ZhenType))
        {

            TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);

        }
        else
        {
            serverTime2 = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
            day2 = new DateTime(UIDataManager.Instance.role.RoleInfo.FightZhenTiks[zCfg.ZhenType]).ToLocalTime().AddSeconds(zCfg.ZhenTimeSpan);
            tspan3 = day2 - serverTime2;

            // Only the Hours, Minutes and Seconds components are shown, so days are dropped; 5400
            // seconds displays as 01:30:00.
            LeftTime.text = string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds);
            leftGameObj.SetActive(true);
            // Once the cooldown has passed, the components turn negative and format with a minus
            // sign, for example -05 seconds. That sign is the expiry test that hides the row and
            // stops the timer.
            if (LeftTime.text.IndexOf("-") != -1)
            {
                leftGameObj.SetActive(false);
                LeftTime.text = "00:00:00";
                TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
            }


        }


    }


    private void showChoiceDupInfo(ZhenConfig config)
    {
        LeftNum.text = config.LastNum.ToString() + Localization.Get("次");
    }
}
