/*
 * One reward entry in a VIP gift list. InitStatic binds whichever icon, name, count and overlay
 * children exist, and hides the overlay by setting its alpha to zero. SetInfo writes the count and
 * the label.
 */
using UnityEngine;

public class VipPrItem : BaseView
{
    public StringDelegate onClickBtn;
    public VIPGiftConfig vo;
    public UISprite iconSprite;
    UILabel name;
    UILabel num;
    public UISprite content1;
    bool isLoading = false;


    public VipPrItem(GameObject go)
        : base(go)
    {
        
    }

    protected override void InitStatic()
    {

        Transform trans = mTrans.Find("Spritebg/icon");
        if (trans != null)
        {
            iconSprite = trans.GetComponent<UISprite>();
        }

        trans = mTrans.Find("Spritebg/Label");
        if (trans != null)
        {
            name = trans.GetComponent<UILabel>();
        }

        trans = mTrans.Find("Spritebg/num");
        if (trans != null)
        {
            num = trans.GetComponent<UILabel>();
        }
        trans = mTrans.Find("Spritebg/Sprite");
        if (trans != null)
        {
            content1 = trans.GetComponent<UISprite>();
            content1.alpha = 0;
        }

    }
    public void SetInfo( int count, string lab)
    {
        // Counts under 10000 are shown in full, and larger ones are truncated: 25000 shows as x25K
        // in English and as x2 with another unit suffix otherwise. SetInfo needs both num and name
        // to have been found.
        if (count < 10000)
        {
            num.text = string.Format("x{0}", (count));
        }
        else
        {
            num.text = Localization.language == "English" ? string.Format("x{0}K", (count / 1000)) : string.Format("x{0}万", (count / 10000));
        }
        name.text = (lab);
    }


}
