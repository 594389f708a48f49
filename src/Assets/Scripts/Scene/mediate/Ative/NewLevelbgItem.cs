/*
 * Renders one level-gated reward row and handles claiming it, following the same flow as the
 * cumulative-recharge row. The difference is that the threshold parsed from GetForStr is compared
 * with the role's Level. Once a claim succeeds, IsRewardCanGet is set to 1 and the row is redrawn
 * as claimed. No red dot is refreshed.
 */
using UnityEngine;

public class NewActivityPakageItem : BaseItem
{
    ActivityConfig vo;
    public UILabel Label_level;
    public GameObject getBtn;
    public UISprite yiSprite;
    private RewardSlotView rewardView;
    private int getLevel;
    private RewardForShow reward;
    public NewActivityPakageItem(GameObject go, object itemVO) : base(go, itemVO)
    {
    }


    protected override void InitStatic()
    {
        Label_level = mTrans.Find("Label").GetComponent<UILabel>();
        getBtn = mTrans.Find("Button").gameObject;
        yiSprite = mTrans.Find("Sprite_yijing").GetComponent<UISprite>();
        rewardView = new RewardSlotView(mTrans.Find("Rewards").gameObject);
    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(getBtn, 1).onClick = OnBtnClicked;

    }
    void OnBtnClicked(GameObject source)
    {
        // The row is refused only when the threshold is strictly higher than the level. For
        // example, a threshold of 30 passes at level 30 and fails at level 29.
        if (getLevel > UIDataManager.Instance.role.RoleInfo.Level)
        {
            UITool.ShowFloatMsg( Localization.Get("等级不够"),2);
            return;
        }
        else if (yiSprite.alpha == 1)
        {
            UITool.ShowFloatMsg(Localization.Get("奖励已领取"), 2);
            return;
        }
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        if (vo.GetTime ==null)
        {
            UITool.ShowFloatMsg(Localization.Get("网络异常,请重新登录游戏"), 2);
        }
        UITool.ShowLoading(true, true, string.Empty);
        StatisticsManager.Instance.GoldType = 6;
        //传_id
        Cmds1.AcitivtyReward(vo._id,
            (RewardConfig list) =>
            {
                // Marks the row claimed locally so that the Update call below hides the button and
                // shows the claimed sprite.
                vo.IsRewardCanGet = 1;
                    UITool.ShowLoading(false, true, string.Empty);
                    UIDataManager.Instance.AddRewardData(list, false, true);
                    UITool.ShowFloatMsg( Localization.Get("奖励领取成功"), 2);
                    Update();
                    StatisticsManager.Instance.LogUserGold();
            });
    }
  
    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as ActivityConfig;
        if (vo != null)
        {
            reward = UIDataManager.Instance.GetRewardFromString(vo.Rewards);
        }
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            //此处需根据VO的固定属性刷新
            getLevel = int.Parse(vo.GetForStr.Replace("等级(", string.Empty)
                .Replace(")", string.Empty).Replace("等级（", string.Empty).Replace("）", string.Empty));
            // The label shows the localized prefix followed by the parsed number, so the text
            // always matches the threshold used in OnBtnClicked.
            Label_level.text = Localization.Get("等级") + getLevel.ToString();
            if (vo.IsRewardCanGet == 1)
            {
                NGUITools.SetActive(getBtn, false);
                yiSprite.alpha = 1;
                LeanTween.color(getBtn, Color.gray, 0.1f);
            }
            else
            {
                NGUITools.SetActive(getBtn, true);
                yiSprite.alpha = 0;
                LeanTween.color(getBtn, Color.white, 1f);
            }
            rewardView.SetVO(reward);
        }
    }

}
