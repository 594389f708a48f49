/*
 * Shows the single-recharge rewards as a one-column list and writes the event period into a header
 * label. The period is taken from the first config only.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewSingView : BaseView
{
    public StringDelegate onClickBtn;
    public ClipView clipView;
    private UILabel labTime;
    public NewSingView(GameObject go)
        : base(go)
    {
       
    }
    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        labTime = mTrans.Find("Sprite/Sprite/Label").GetComponent<UILabel>();
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        NewSingViewItem clipItem = new NewSingViewItem(itemGO, itemVO);
        return clipItem;
    }

    public void SetVOList(List<ActivityConfig> data)
    {
        clipView.ResetAllItem(data);

        // The start is the first entry's OpenTime parsed by Convert.ToDateTime, and the end is
        // that start plus EffectiveDay days. Both are written as year/month/day without zero
        // padding, and the text closes with NGUI's [-] colour end tag.
        System.DateTime time1T1 = System.Convert.ToDateTime(data[0].OpenTime);
        System.DateTime dt = time1T1.AddDays(data[0].EffectiveDay);

        labTime.text = Localization.Get("单笔充值送好礼") + time1T1.Year + "/" + time1T1.Month + "/" + time1T1.Day
             + "-" + dt.Year + "/" + dt.Month + "/" + dt.Day + "[-]";
   

    }
}
