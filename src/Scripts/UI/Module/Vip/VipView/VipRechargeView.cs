/*
 * Shows the VIP recharge list and runs the purchase flow. Entries come in through dataSource into
 * a two-column ClipView of VipReItem cells. A click stores the chosen entry in focusVO and either
 * shows a notice (monthly card still active, entry "2" already bought) or starts a charge. The
 * charge goes through the SDK when one is present, or else straight through Cmds1.Charge. On
 * success ChagerHander updates the shared charge record and refreshes the list.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// VIP充值页
/// </summary>
public class VipRechargeView : BaseView
{
    //充值次数
    public RoleChargeRecordConfig roleChargeRecordConfig;

    /// <summary>
    /// The list last handed to dataSource; ChagerHander rebuilds the cells from it after the first
    /// charge.
    /// </summary>
    private List<ChargeConfig> mData;

    private List<ChargeConfig> _data;

    //回调
    public StringDelegate onClickBtn;

    public ClipView clipView;
    public VipSpecialPlatForm VipSpecialPlat;

    /// <summary>
    /// Entry picked by the last click; sendCharge, ChageCallBack and ChagerHander all read it, so a
    /// click has to come first.
    /// </summary>
    private ChargeConfig focusVO;

    /// <summary>
    /// Charge record for focusVO's id, taken from the shared dictionary in OnClickItem, or created
    /// by ChagerHander when none is held.
    /// </summary>
    private ChargeRecordConfig hargeRecordConfig;


    public VipRechargeView(GameObject go) : base(go)
    {
    }


    public List<ChargeConfig> dataSource
    {
        set
        {
            // Reference comparison: assigning the same list object again does not rebuild the
            // cells, even if its contents changed.
            if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem(mData);
            }
        }
    }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = this.CreateItem;
        clipView.onClickItem = this.OnClickItem;
        // Optional component on the same object; when present, its CallBack redraws the visible
        // cells.
        VipSpecialPlat = mTrans.GetComponent<VipSpecialPlatForm>();
        if (VipSpecialPlat != null)
        {
            VipSpecialPlat.CallBack = delegate
            {
                clipView.Refresh();
            };
        }

        clipView.Padding = new Vector2(10f, 15f);
        // Cells are laid out two per row with 10 by 15 spacing.
        clipView.MaxPerLine = 2;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        VipReItem result = new VipReItem(itemGO, itemVO);
        return result;
    }

    protected override void AddEvent()
    {
        clipView.onClickItem = this.OnClickItem;
    }

    private void OnClickItem(BaseItem source)
    {
        // An empty slot has no data, so its toggle is reset and nothing is bought.
        if (source.itemVO == null)
        {
            source.toggleValue = false;
            return;
        }

        focusVO = ((VipReItem) source).vo;

        // Diamond balance and gold type 4 are handed to statistics before the charge starts.
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 4;

        // Only ids with an existing record can be blocked; any id without one goes straight to
        // sendCharge.
        if (UIDataManager.Instance.roleChargeRecordConfig.ChargeRecordDic.ContainsKey(focusVO._id))
        {
            hargeRecordConfig = UIDataManager.Instance.roleChargeRecordConfig.ChargeRecordDic[focusVO._id];
            if (focusVO._id == "1" && hargeRecordConfig.RewardCounts > 0)
            {
                UITool.ShowFloatMsg(string.Format(Localization.Get("这个月已购买\n月卡特权剩余[CC0000]{0}[-]天"), hargeRecordConfig.RewardCounts), 2f);
            }
            else if (focusVO._id == "2" && hargeRecordConfig.BuyCounts > 0)
            {
                UITool.ShowFloatMsg(Localization.Get("已购买"), 2f);
            }
            else
            {
                sendCharge();
            }
        }
        else
        {
            sendCharge();
        }
    }

    private void sendCharge()
    {
        if (GameStart.Instance.sdkControl != null)
        {
            // SDK path: logs the request to analytics and opens the platform purchase; nothing
            // here waits for its result.
            TalkingDataFunc.RequestCharge(this.focusVO.Name, this.focusVO.money, this.focusVO.diamond);
            GameStart.Instance.sdkControl.QuasaliaBuyItem(this.focusVO.money, this.focusVO._id, this.focusVO.ItemInfo, this.focusVO.Name,
                this.focusVO.LianXiangId.ToString());
        }
        else
        {
            // Without an SDK the charge command is sent directly; its reward is added and
            // ChagerHander runs in the reply.
            Cmds1.Charge(this.focusVO._id, delegate(RewardConfig param)
            {
                UIDataManager.Instance.AddRewardData(param, false, true);
                ChagerHander();
            }, null);
        }
    }

    //充值回调
    public void ChageCallBack()
    {
        // Success is judged by comparing balances: the diamond count is saved, the role is
        // refetched, and only a rise (e.g. 100 to 160) records the charge and runs ChagerHander;
        // an unchanged balance does nothing.
        int curGold = UIDataManager.Instance.role.RoleInfo.Diamond;
        Cmds1.GetNewRole(delegate(RewardConfig param)
        {
            UIDataManager.Instance.AddRewardData(param, false, true);
            if (UIDataManager.Instance.role.RoleInfo.Diamond > curGold)
            {
                TalkingDataFunc.RecordCharge();
                ChagerHander();
            }
        }, null);
    }

    private void ChagerHander()
    {
        // Tells PureMVC listeners to refresh their charge data before the local record is updated.
        Facade.Instance.SendNotification("REFRESH_CHARGE");
        if (hargeRecordConfig == null)
        {
            hargeRecordConfig = new ChargeRecordConfig();
        }

        // The record object is stored back under focusVO's id, so the dictionary and this field
        // refer to the same instance.
        hargeRecordConfig.BuyCounts++;
        UIDataManager.Instance.roleChargeRecordConfig.ChargeRecordDic[this.focusVO._id] = hargeRecordConfig;

        if (focusVO.Name == "月卡")
        {
            // Set after the dictionary store; because the dictionary holds the same object, cells
            // reading record "1" see the 29.
            hargeRecordConfig.RewardCounts = 29;
            StatisticsManager.Instance.LogUserGold();
            clipView.Refresh();
        }

        if (focusVO.Name == "至尊终身卡")
        {
            clipView.Refresh();
        }

        if (UIDataManager.Instance.roleChargeRecordConfig.IsGainFirstChargeReward == false)
        {
            Facade.Instance.SendNotification("UPDATA_NEWACTIVITY");
        }

        // First charge: flips IsCharge and rebuilds every cell, so each VipReItem swaps FirstDes
        // for ItemInfo.
        if (UIDataManager.Instance.roleChargeRecordConfig.IsCharge == false)
        {
            UIDataManager.Instance.roleChargeRecordConfig.IsCharge = true;
            Facade.Instance.SendNotification("UPDATA_ACTIVITY");
            clipView.ResetAllItem(mData);
        }
    }
}
