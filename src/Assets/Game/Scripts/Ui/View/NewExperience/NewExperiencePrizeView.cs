/*
 * Reward popup for a trial win: Show(true) refills the reward slots from DataSource.RewardForShow,
 * and its single button hides the popup and asks the mediator to play the map's progress effect.
 * The constructor publishes the instance in Instace, which NewExperienceView.Show uses to open it.
 */
using UnityEngine;
using KXSGCodec;
public class NewExperiencePrizeView : BaseView
{
    public static NewExperiencePrizeView Instace;
    GameObject takeBtn;
    public UILabel titleLab;
    public static ZhenConfig curCofing;
    RewardSlotView rewardView;
    public NewExperiencePrizeView(GameObject go):base(go)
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
        MouseClickEvent.Get(takeBtn,1).onClick = btnsHander; 
    }
    void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "Button":
                // The popup is hidden first, then PlayProgressEffect animates the path toward the
                // next stage.
                Show(false);
                NewExperienceMediator.Instance.PlayProgressEffect();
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
    public void setPrize()
    {
        rewardView.SetVO (DataSource.RewardForShow);
        
    }
}
