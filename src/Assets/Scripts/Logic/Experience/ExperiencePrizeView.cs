/*
 * Shows the rewards won in Experience. Each Show(true) reloads DataSource.RewardForShow into a
 * RewardSlotView, and the "Button" click hides the view. The constructor stores the instance in
 * Instace, which BoxMoveAnimator uses to open the view.
 */
using UnityEngine;
using PureMVC.Patterns;

public class ExperiencePrizeView : BaseView
{
    public static ExperiencePrizeView Instace;

    private GameObject takeBtn;
    public UILabel titleLab;

    public static ZhenConfig curCofing;

    RewardSlotView rewardView;

    public ExperiencePrizeView(GameObject go) : base(go)
    {
        Instace = this;
    }

    protected override void InitStatic()
    {
        takeBtn = mTrans.Find("Button").gameObject;
        titleLab = mTrans.Find("Gos/Label_Title").GetComponent<UILabel>();
        rewardView = new RewardSlotView(mTrans.Find("Rewards").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(takeBtn).onClick = btnsHander;
    }

    void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "Button":
                Show(false);
                break;

        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            setPrize();
        }
    }




    /// <summary>
    /// Reads the shared reward data at call time, so DataSource.RewardForShow must be filled before
    /// the view is shown.
    /// </summary>
    public void setPrize()
    {
        rewardView.SetVO(DataSource.RewardForShow);
    }
}
