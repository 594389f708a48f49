/*
 * Shows one charge-target reward row of the daily activity list and lets the player claim it. The
 * panel's clip view builds each row from a TargetReward, UpdateItemVO parses its reward string,
 * and Update draws the target, the progress and the claim state. The claim state comes from the
 * GetStartReward entry for the day held in UIDataManager.Instance.DJDay, so that day must be set
 * before rows are drawn or clicked. A successful claim writes 1 into that entry, and Update then
 * shows it as claimed.
 */
using UnityEngine;
public class DJItem : BaseItem
{
    TargetReward vo;
    public string _id;

    public UILabel Label_level;
    public UILabel Label_Progress;
    GameObject getBtn;
    UISprite yiSprite;
    UISprite gqSprite;
    RewardSlotView rewardView;
    RewardForShow reward;
    public DJItem(GameObject go, object itemVO) : base(go, itemVO)
    {
    }
    protected override void InitStatic()
    {
        Label_level = mTrans.Find("Label").GetComponent<UILabel>();
        Label_Progress = mTrans.Find("Label_Progress").GetComponent<UILabel>();

        getBtn = mTrans.Find("Button").gameObject;
        yiSprite = mTrans.Find("sp_yijing").GetComponent<UISprite>();
        gqSprite = mTrans.Find("sp_yiguoqi").GetComponent<UISprite>();
        rewardView = new RewardSlotView(mTrans.Find("Rewards").gameObject);
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(getBtn, 1f).onClick = OnBtnClicked;
    }
    /// <summary>
    /// Nothing happens when UITool.CheckBagFull(2) returns true. Otherwise, if the selected day is
    /// past RoleStartSevenConfig.StartDay, a message is shown and no request is sent.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (UITool.CheckBagFull(2))
        {
            return;
        }
        else
        {
            if (UIDataManager.Instance.DJDay > DataReader.RoleStartSevenConfig.StartDay)
            {
                UITool.ShowFloatMsg(Localization.Get("未到领取时间"), 2f);
                return;
            }
            else
            {
                UITool.ShowLoading(true, true);
                // The request body is the selected day and the reward id joined by a comma, e.g.
                // day 3 and id 2 give "3,2".
                var str = UIDataManager.Instance.DJDay.ToString() + "," + vo.Id.ToString();
                Cmds1.GetStartSevenReward(str, (list) =>
                {
                    UITool.ShowLoading(false, true);
                    UIDataManager.Instance.AddRewardData(list, false, true);
                    // Id 1 marks the day's first reward slot as claimed and any other id marks the
                    // second. The local entry is updated so later redraws keep the button hidden
                    // without reloading the list.
                    if (vo.Id == 1)
                    {
                        DataReader.RoleStartSevenConfig.GetStartReward[UIDataManager.Instance.DJDay].RewardOne = 1;
                    }
                    else
                    {
                        DataReader.RoleStartSevenConfig.GetStartReward[UIDataManager.Instance.DJDay].RewardTwo = 1;
                    }
                    UITool.ShowFloatMsg(Localization.Get("奖励领取成功"), 2f);
                    NGUITools.SetActive(getBtn, false);
                    yiSprite.alpha = 1;
                    StatisticsManager.Instance.LogUserGold();
                });
            }
        }

    }
    /// <summary>
    /// The reward string is parsed once, when the row gets its data, rather than on every Update.
    /// </summary>
    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as TargetReward;
        if (vo != null)
        {
            reward = UIDataManager.Instance.GetRewardFromString(vo.Reward);
        }
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            Label_level.text = "[FFF3B5]当日累计充值[-]"
                + "[6666ff]" + vo.Target.ToString() + "[-]" + "[FFF3B5]元宝可获得:[-]";
            rewardView.SetVO(reward);
            // Progress is StartSevenDiamond over the target, e.g. 150 charged against a target of
            // 300 shows "150/300".
            Label_Progress.text = UIDataManager.Instance.role.RoleInfo.StartSevenDiamond + "/" + vo.Target;

            // The row at index 0 reads RewardOne and every other row reads RewardTwo. Status 0
            // shows the claim button, 1 shows yiSprite and 2 shows gqSprite; any other value
            // leaves the widgets as they were.
            if (voIndex == 0)
            {
                switch (DataReader.RoleStartSevenConfig.GetStartReward[UIDataManager.Instance.DJDay].RewardOne)
                {
                    case 0:
                        NGUITools.SetActive(getBtn, true);
                        yiSprite.alpha = 0;
                        gqSprite.alpha = 0;
                        break;
                    case 1:
                        NGUITools.SetActive(getBtn, false);
                        yiSprite.alpha = 1;
                        gqSprite.alpha = 0;
                        break;
                    case 2:
                        gqSprite.alpha = 1;
                        NGUITools.SetActive(getBtn, false);
                        yiSprite.alpha = 0;
                        break;
                }
            }
            else
            {
                switch (DataReader.RoleStartSevenConfig.GetStartReward[UIDataManager.Instance.DJDay].RewardTwo)
                {
                    case 0:
                        NGUITools.SetActive(getBtn, true);
                        yiSprite.alpha = 0;
                        gqSprite.alpha = 0;
                        break;
                    case 1:
                        NGUITools.SetActive(getBtn, false);
                        yiSprite.alpha = 1;
                        gqSprite.alpha = 0;
                        break;
                    case 2:
                        gqSprite.alpha = 1;
                        NGUITools.SetActive(getBtn, false);
                        yiSprite.alpha = 0;
                        break;
                }
            }
        }
    }
}
