/*
 * Wraps a gold-purchase row and activates it on construction, exposing the Label_Gold1 and
 * Label_Gold3 labels as lab1 and lab2.
 */
using UnityEngine;

#region View

public class BuyGoldItem : BaseView
{
    public UILabel lab1;
    public UILabel lab2;

    public BuyGoldItem(GameObject go) : base(go)
    {
        go.SetActive(true);
    }

    protected override void InitStatic()
    {
        lab1 = mTrans.Find("Label_Gold1").GetComponent<UILabel>();
        lab2 = mTrans.Find("Label_Gold3").GetComponent<UILabel>();
    }
}
#endregion
