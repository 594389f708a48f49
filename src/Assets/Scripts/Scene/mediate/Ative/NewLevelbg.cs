/*
 * Shows the level reward rows as a one-column scroll list, building one NewActivityPakageItem per
 * ActivityConfig. SetVOList replaces every row at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewLevelbg : BaseView
{
    public StringDelegate onClickBtn;
    public ClipView clipView;
    public NewLevelbg(GameObject go) : base(go)
    {
       
    }
    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }


  

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        NewActivityPakageItem clipItem = new NewActivityPakageItem(itemGO, itemVO);
        return clipItem;
    }

    public void SetVOList(List<ActivityConfig> data)
    {
        clipView.ResetAllItem(data);
    }
}
