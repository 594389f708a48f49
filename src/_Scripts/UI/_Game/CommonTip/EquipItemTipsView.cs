/*
 * Equipment-only tooltip panel. InitStatic binds the background, frame, icon, name and content
 * widgets by path. SetVO fills them from an EquipmentConfig, and getWidth and getHeight expose the
 * background size that TipsView uses to position it. Unlike the card tooltip, it has no stone
 * object to hide.
 */
using UnityEngine;

public class EquipItemTipsView : BaseView
{
    public UISprite sprite_bg;
    public UISprite sprite_Frame;
    public UISprite sprite_Icon;
    public UILabel label_Name;
    public UILabel label_Content;
    public UISprite sprite_mbg;
    NoticeConfig vo;
    public EquipItemTipsView(GameObject go)
        : base(go)
    {

    }
    protected override void InitStatic()
    {
        sprite_bg = mTrans.Find("Sprite_bg").GetComponent<UISprite>();
        sprite_Frame = mTrans.Find("Icon_bg/Sprite_Frame").GetComponent<UISprite>();
        sprite_Icon = mTrans.Find("Icon_bg/Sprite_Icon").GetComponent<UISprite>();
        label_Name = mTrans.Find("Label_Name").GetComponent<UILabel>();
        sprite_mbg = mTrans.Find("Sprite_mbg").GetComponent<UISprite>();
        label_Content = mTrans.Find("Sprite_mbg/Label_Content").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        base.AddEvent();
    }

    private void OnBtnClicked(GameObject source)
    {
    }

    public void SetInfo(string spriteName)
    {
        // Replaces only the icon sprite; the frame and the texts keep their last values.
        sprite_Icon.spriteName = spriteName;
    }

    public float getHeight()
    {
        return sprite_bg.localSize.y;
    }

    public float getWidth()
    {
        return sprite_bg.localSize.x;
    }

    public void SetVO(EquipmentConfig value)
    {
        label_Name.text = value.ForeignName;
        // Each semicolon in Desc becomes a newline, so every segment gets its own line.
        label_Content.text = value.Desc.Replace(";", "\n");
        UITool.SetEquipIcon(sprite_Icon, sprite_Frame, value);
    }
}
