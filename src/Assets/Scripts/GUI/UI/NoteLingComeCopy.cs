/*
 * Fills a small panel with one stone. InitStatic binds the icon, background, name and tips widgets
 * by child name, and ShowCardChange then sets the icon from the stone id, the name from the stone
 * level, and the tips from the ZhuLing config for that level.
 */
using UnityEngine;

/// <summary>
/// 灵石来源：显示下一次注灵所需的灵石及其获取途径
/// </summary>
public class NoteLingComeCopy : BaseView
{
    private UISprite iconSprite;
    private UISprite iconBg;
    private UILabel nameLabel;
    private UILabel tipsLabel;

    public NoteLingComeCopy(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        iconBg = mTrans.Find("IconBg").GetComponent<UISprite>();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        tipsLabel = mTrans.Find("Tips").GetComponent<UILabel>();
    }

    /// <summary>
    /// 切换显示的灵石
    /// </summary>
    /// <param name="id">灵石id</param>
    /// <param name="type">灵石等级</param>
    public void ShowCardChange(string id, int type)
    {
        UITool.SetZhuLingStoneIcon(iconSprite, iconBg, id);
        nameLabel.text = string.Format(Localization.Get("{0}级灵石"), type);
        // The config key is the level followed by "级", so level 3 looks up "3级"; with no such
        // config the tips label is emptied rather than keeping the previous stone's text.
        var config = UIDataManager.Instance.GetZhuLingConfig(type + "级");
        tipsLabel.text = config != null ? config.ShowTips : string.Empty;
    }
}
