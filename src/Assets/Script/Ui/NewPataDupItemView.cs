/*
 * Card for one tower group of floor configs. Assigning VO classifies the group as FINISH, OK or
 * NOT by comparing its position in NewPataDupView.pataAllData with the role's MaxFloorNum, both
 * counted in blocks of five, and tints the background. The select setter then shows or hides the
 * title, the Changed mark and the challenge button according to that state. The challenge button
 * stores the group in DataSource.PaTaZhenConfigs, sets the battle type, and opens helper selection
 * or the embattle screen by notification.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class NewPataDupItemView : BaseView
{
    /// <summary>
    /// 已完成
    /// 可开启
    /// 未开启
    /// </summary>
    public enum ChannelTab { FINISH, OK, NOT };

    public delegate void OnClick(NewPataDupItemView param);

    private List<ZhenConfig> vo;

    private ChannelTab changeType = ChannelTab.NOT;

    public GameObject changelBtn;

    public UILabel btnLab;

    public UITexture bg;

    public GameObject bgObj;

    public GameObject title;

    public OnClick onClick;

    public UISprite changed;

    public NewPataDupItemView(GameObject go)
        : base(go)
    {
        vo = new List<ZhenConfig>();
    }

    protected override void InitStatic()
    {

        changelBtn = mTrans.Find("Btn").gameObject;
        // The button, title and Changed mark start hidden; only the select setter reveals them.
        changelBtn.SetActive(false);
        title = mTrans.Find("title").gameObject;
        title.SetActive(false);
        bg = mTrans.Find("Bg").GetComponent<UITexture>();
        bgObj = mTrans.Find("Bg").gameObject;
        changed = mTrans.Find("Changed").GetComponent<UISprite>();
        changed.alpha = 0;
        changeState();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(changelBtn).onClick = btnsHander;
        MouseClickEvent.Get(bgObj).onClick = bgClickHander;
    }

    void bgClickHander(GameObject source)
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "Btn":
                // A finished group ignores the click without a message.
                if (state == ChannelTab.FINISH)
                {
                    return;
                }
                if (vo[0].LastNum == 0)
                {
                    UITool.ShowFloatMsg(Localization.Get("挑战次数不足"), 2);
                    return;
                }

                // The battle type and configs are set before the bag check, so they stay set even
                // when the bag is too full.
                SceneControl.Instance.battleType = SceneControl.BattleType.PaTaDup;
                DataSource.PaTaZhenConfigs = vo;
                if (DataSource.PaTaZhenConfigs[0].LastNum > 0)
                {
                    // More than four free bag slots are required, that is, at least five.
                    if (UIDataManager.Instance.GetBagRemainNum() > 4)
                    {
                        // A Helper entry in the role's limit dictionary routes through helper
                        // selection first; otherwise the embattle screen opens directly.
                        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Helper))
                        {
                            Facade.Instance.SendNotification("OPEN_AID_SELECT");
                        }
                        else
                        {
                            Facade.Instance.SendNotification("OPEN_EMBATTLE");
                        }
                    }
                    else
                    {
                        UITool.ShowFloatMsg(Localization.Get("你的武将存放位置不足请强化武将"), 2);
                    }

                }
                else
                {
                    MsgBox.Instance.Show(null, string.Empty, Localization.Get("挑战次数已经用完"), Localization.Get("确定"));
                }
                break;
        }
    }


    private void BuyPaTaTime(bool isbuy)
    {
        if (isbuy)
        {
            BuyData data = new BuyData();
            data.BuyShopItemType = DataReader.GetShopConfig(BuyShopItemType.BuyFloorNum.ToString())._id;
            Cmds1.BuyShopItem(data, delegate (RewardConfig param) {
            }, null);
        }
        else
        {
            return;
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
        set { }
    }

    public void changeState()
    {
        if (vo == null)
        {
            changeType = ChannelTab.NOT;
        }
        else
        {
            // Both sides are block numbers of five floors. MaxFloorNum 12 gives block 2, and a
            // group whose first config sits at index 5 of pataAllData is block 1. A config missing
            // from pataAllData gives IndexOf -1, which integer division turns into block 0.
            int rp = (UIDataManager.Instance.role.RoleInfo.MaxFloorNum / 5);
            int config = (NewPataDupView.pataAllData.IndexOf(vo[0]) / 5);
            // Stays true only when every config has attempts left; a single config with LastNum 0
            // makes it false.
            bool isAllCleap = true;
            foreach (var m in vo)
            {
                if (m.LastNum == 0)
                {
                    isAllCleap = false;
                }
            }
            // An earlier block is FINISH only when some config is out of attempts; an earlier
            // block with all attempts left, and the current block, are OK. Later blocks are NOT.
            // In the example above, block 1 is FINISH if any LastNum is 0, otherwise OK.
            if (config < rp && !isAllCleap)
            {
                changeType = ChannelTab.FINISH;
            }
            else if (config > rp)
            {
                changeType = ChannelTab.NOT;
            }
            else
            {
                changeType = ChannelTab.OK;
            }
        }
        // Only NOT grays the background.
        bg.color = (changeType != ChannelTab.NOT) ? Color.white : Color.gray;
    }

    public bool select
    {
        set
        {
            // FINISH shows the Changed mark and the title without the button, OK shows the title
            // and the button, and NOT hides all three. Deselecting also hides all three.
            if (value)
            {
                if (changeType == ChannelTab.FINISH)
                {
                    changed.alpha = 1;
                    title.SetActive(true);
                    NGUITools.SetActive(changelBtn, false);
                }
                else if (changeType == ChannelTab.OK)
                {
                    title.SetActive(true);
                    NGUITools.SetActive(changelBtn, true);
                    changed.alpha = 0;
                }
                else if (changeType == ChannelTab.NOT)
                {
                    changelBtn.SetActive(false);
                    title.SetActive(false);
                    changed.alpha = 0;
                }
            }
            else
            {
                changelBtn.SetActive(false);
                title.SetActive(false);
                changed.alpha = 0;
            }
        }
    }
}
