/*
 * Card for one limited-dungeon channel that holds the channel's list of ZhenConfig. Assigning VO
 * recomputes, from the first config only, whether the channel is open today and still has
 * attempts. When it is not, the card grays the button and disables its UIButton. Clicks on the Btn
 * and Question children are routed by GameObject name to onChannelClick and onQustionClick, which
 * the parent view supplies.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NewLitmitDupItemView : BaseView
{


    public GameObject changelBtn;

    private ChannelTab changeType;

    private List<ZhenConfig> vo = new List<ZhenConfig>();

    public UILabel nameLab;
    public UILabel timeLab;
    public UISprite Logo;

    public GameObject qustionObj;

    public UISprite changelBtnBg;

    public delegate void OnClick(NewLitmitDupItemView param);
    public OnClick onChannelClick;

    public OnClick onQustionClick;

    public enum ChannelTab
    {
        OK,
        NOT
    }

    public NewLitmitDupItemView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {

        changelBtn = mTrans.Find("Btn").gameObject;
        nameLab = mTrans.Find("NameLabel").GetComponent<UILabel>();
        timeLab = mTrans.Find("TimeLabel").GetComponent<UILabel>();
        Logo = mTrans.Find("Logo").GetComponent<UISprite>();
        qustionObj = mTrans.Find("Question").gameObject;
        changelBtnBg = mTrans.Find("Btn/Background").GetComponent<UISprite>();

        changeState();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(changelBtn).onClick = btnsHander;
        MouseClickEvent.Get(qustionObj).onClick = btnsHander;
    }

    /// <summary>
    /// Both children share this handler and are told apart only by their scene object names.
    /// </summary>
    void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "Btn":
                if (onChannelClick != null)
                {
                    onChannelClick(this);
                }
                break;
            case "Question":
                if (onQustionClick != null)
                {
                    onQustionClick(this);
                }
                break;
        }
    }

    public List<ZhenConfig> VO
    {
        get
        {
            return vo;
        }
        set
        {
            vo = value;
            changeState();
        }
    }

    public ChannelTab state
    {
        get
        {
            return changeType;
        }
        set { changeState(); }
    }

    public void changeState()
    {
        // An empty list keeps the previous state and tint.
        if (vo.Count == 0)
            return;
        var date = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
        // DayOfWeek numbers Sunday as 0; it is mapped to 7, so Monday to Sunday become 1 to 7.
        string dayStr = Convert.ToInt32(date.DayOfWeek).ToString();
        dayStr = dayStr == "0" ? "7" : dayStr;
        ZhenConfig zCfg = vo[0];
        // A Cyclest of "0" means every day. Otherwise the day digit must appear in Cyclest, so
        // "135" opens on Monday, Wednesday and Friday.
        bool isOpenTime = (zCfg.Cyclest == "0" || zCfg.Cyclest == dayStr || zCfg.Cyclest.Contains(dayStr)) ? true : false;
        // The ZhouA to ZhouD types count as open on any day.
        if(zCfg.ZhenType==ZhenType.ZhouA || zCfg.ZhenType == ZhenType.ZhouB || zCfg.ZhenType == ZhenType.ZhouC|| zCfg.ZhenType == ZhenType.ZhouD)
        {
            isOpenTime=true;
        }

        changeType = (isOpenTime) ? ChannelTab.OK : ChannelTab.NOT;
        if (changeType == ChannelTab.OK)
        {
            // An open channel still turns NOT when its first config has no attempts left.
            changeType = (vo[0].LastNum != 0 ? ChannelTab.OK : ChannelTab.NOT);
        }
        changelBtnBg.color = (changeType != ChannelTab.NOT) ? Color.white : Color.gray;
        changelBtn.GetComponent<UIButton>().enabled=(changeType != ChannelTab.NOT);
        changelBtn.transform.Find("Sprite").GetComponent<UISprite>().color = (changeType != ChannelTab.NOT) ? Color.white : Color.gray;
    }

}
