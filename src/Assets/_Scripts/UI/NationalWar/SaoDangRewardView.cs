/*
 * Shows a list of reward strings one row at a time in a single-column scroll view, each row a
 * DropRewardItem. ShowReward copies the strings into a queue and registers a half-second timer.
 * Each tick moves the first string into the view; once the queue is empty the finish sprite
 * appears and the timer is removed. Hiding the view empties the queue and removes the timer, so no
 * rows are added after it closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaoDangRewardView : BaseView {

    ClipView clipView;
    GameObject closeBtn;
    UISprite finishSprite;
    /// <summary>
    /// Queue of rewards still waiting to be added; it is a separate copy, so the caller's list is
    /// left untouched.
    /// </summary>
    List<string> rewardList = new List<string>();

    public SaoDangRewardView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5f, 5f);
        clipView.MaxPerLine = 1;

        finishSprite = mTrans.Find("FinishSprite").GetComponent<UISprite>();
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        DropRewardItem item = new DropRewardItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        Show(false);
    }


    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.ScrollValue = 1;
        }
        else
        {
            rewardList.Clear();
            TimerMgr.Instance.RemoveCallBack(AddRewardToEnd, TimerMgr.RepeatType.HalfSecond);
        }
    }

    public void ShowReward(List<string> rewardList)
    {
        finishSprite.alpha = 0;

        clipView.Clear();
        this.rewardList.Clear();
        this.rewardList.AddRange(rewardList);
        
         TimerMgr.Instance.AddCallBack(AddRewardToEnd, TimerMgr.RepeatType.HalfSecond);
    }



    void AddRewardToEnd()
    {
        if (rewardList.Count > 0)
        {
            // GetRange(0, 1) passes a one-element list, so each tick adds exactly one row.
            clipView.AddItem(rewardList.GetRange(0, 1));
            rewardList.RemoveAt(0);
        }
        else
        {
            finishSprite.alpha = 1;
            TimerMgr.Instance.RemoveCallBack(AddRewardToEnd, TimerMgr.RepeatType.HalfSecond);
        }
    }


}
