/*
 * Shows the cumulative-recharge rewards as a one-column scroll list, with one NewLeiJiItem per
 * ActivityConfig. SetVOList replaces every row at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewLeiJi : BaseView
{
    public StringDelegate onClickBtn;
    public ClipView clipView;

    private UILabel Lab;
    public NewLeiJi(GameObject go) : base(go)
    {
       
    }
    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        Lab = mTrans.Find("Sprite/Sprite/Label").GetComponent<UILabel>();
        // The banner text is set once, from localization, when the view is built.
        Lab.text = Localization.Get("充值送好礼，充值越多，好礼越多！");

        clipView.MaxPerLine = 1;
    }


  

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        NewLeiJiItem clipItem = new NewLeiJiItem(itemGO, itemVO);
        return clipItem;
    }

    public void SetVOList(List<ActivityConfig> data)
    {
        clipView.ResetAllItem(data);
    }
}
