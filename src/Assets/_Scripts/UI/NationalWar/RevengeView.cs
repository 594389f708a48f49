/*
 * Revenge panel that asks the server for its list each time it opens and shows each entry as a
 * RevengeItem in a one-column ClipView. An error closes the loading indicator and shows the
 * message.
 */
using UnityEngine;

/// <summary>
/// 复仇面板：列出掠夺过自己封地的玩家，可对其发起复仇
/// </summary>
public class RevengeView : BaseView
{
    private GameObject closeBtn;
    private ClipView clipView;

    public RevengeView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        // One item per row.
        clipView.MaxPerLine = 1;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        return new RevengeItem(itemGO, itemVO);
    }

    private void OnBtnClicked(GameObject source)
    {
        Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            UITool.ShowLoading(true, true);
            Cmds1.HandleFiefRevengeList(list =>
            {
                UITool.ShowLoading(false, true);
                // The scroll is reset before the new list is shown, so it starts from the top.
                clipView.ScrollValue = 0;
                clipView.ResetAllItem(list);
            }, error =>
            {
                UITool.ShowLoading(false, true);
                UITool.ShowFloatMsg(error, 2);
            });
        }
    }
}
