/*
 * A closable pop-up wrapping one DropRewardItem built from its Item child; opening it hides the
 * finish sprite, and the close button hides the pop-up.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaoDangOneTimeView : BaseView
{
    public DropRewardItem rewardItem;
    public UISprite finishSprite;

    GameObject closeBtn;
    List<DropAwardGrid> awardGridList;

    public SaoDangOneTimeView(GameObject go)
        : base(go)
    { 

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        finishSprite = mTrans.Find("FinishSprite").GetComponent<UISprite>();
        rewardItem = new DropRewardItem(mTrans.Find("Item").gameObject, null);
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
            // The finish mark starts hidden each time the pop-up opens.
            finishSprite.alpha = 0;
        }
        
    }

}
