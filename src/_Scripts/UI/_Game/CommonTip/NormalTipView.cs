/*
 * Plain text tooltip whose background grows with its text; TipsView sets content and then reads
 * getWidth and getHeight to place it.
 */
using UnityEngine;

public class NormalTipView : BaseView
{
    public UISprite sprite_bg;
    public UILabel label_Content;
    public UISprite sprite_mbg;
    public NormalTipView(GameObject go)
        : base(go)
    {
        
    }
    protected override void InitStatic()
    {
        sprite_bg = mTrans.Find("Sprite_bg").GetComponent<UISprite>();
        sprite_mbg = mTrans.Find("Sprite_mbg").GetComponent<UISprite>();
        label_Content = mTrans.Find("Sprite_mbg/Label_Content").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        base.AddEvent();
    }

    public string content
    {
        // The inner background is sized to the label height plus 25, and the outer one to that
        // plus 25: a 40-high label gives heights of 65 and 90, with float heights truncated to
        // int.
        set
        {
            label_Content.text = value;
            sprite_mbg.height = (int)label_Content.localSize.y + 25;
            sprite_bg.height = (int)sprite_mbg.localSize.y + 25;
        }
    }

    public float getHeight()
    {
        return sprite_bg.localSize.y;
    }

    public float getWidth()
    {
        return sprite_bg.localSize.x;
    }
}
