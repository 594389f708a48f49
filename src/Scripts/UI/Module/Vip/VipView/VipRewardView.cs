/*
 * Builds the VIP reward popup's five RewardGrid slots from its children Item1 to Item5.
 * VipSpecialPlatForm holds a callback that VipRechargeView fills with a list refresh.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// VIP奖励弹出页
/// </summary>
public class VipRewardView : RewardSlotView
{
    private int gridNum = 5;

    public VipRewardView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        RewardGrid addItem = null;
        GameObject rewardItem = null;
        gridList = new RewardGrid[gridNum];
        for (int i = 0; i < gridNum; ++i)
        {
            // Transform.Find returns null for a missing child, so every ItemN from 1 to gridNum
            // must exist or .gameObject throws.
            rewardItem = mTrans.Find("Item" + (i + 1)).gameObject;
            addItem = new RewardGrid(rewardItem);
            gridList[i] = addItem;
        }
    }
}


public class VipSpecialPlatForm : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set by VipRechargeView.InitStatic to refresh its ClipView.
    /// </summary>
    public System.Action CallBack = null;

    void OnApplicationFocus()
    {
    }
}
