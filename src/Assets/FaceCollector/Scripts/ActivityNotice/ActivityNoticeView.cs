/*
 * Activity notice panel that finds its close button under the panel root in InitStatic. In
 * AddEvent it forwards clicks to onClickBtn as the button object's name, which the mediator
 * matches on.
 */
using UnityEngine;

public class ActivityNoticeView : BasePanel
{
    public StringDelegate onClickBtn;
    GameObject closeBtn;
  
    public ActivityNoticeView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
        }
    }
}
