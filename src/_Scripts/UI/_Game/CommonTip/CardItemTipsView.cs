/*
 * Fills a card-style tooltip panel from one of five config types: hero, card, fragment, spirit
 * stone or equipment. InitStatic binds the child widgets by path. Each SetVO overload hides the
 * stone object and writes the name, the description and the icon. getWidth and getHeight report
 * the background size, which TipsView reads after filling the panel to place it.
 */
using UnityEngine;
using System.Linq;

public class CardItemTipsView : BaseView
{
    public UISprite sprite_bg;
    public UISprite sprite_Frame;
    public UISprite sprite_Icon;
    public UILabel label_Name;
    public UILabel label_Content;
    public UISprite sprite_mbg;
    public GameObject  stone;
    NoticeConfig vo;
    public CardItemTipsView(GameObject go)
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
        stone = mTrans.Find("stone").gameObject;
    }

    protected override void AddEvent()
    {
        base.AddEvent();
    }

    private void OnBtnClicked(GameObject source)
    {
    }

    public void SetInfo( string spriteName)
    {
        sprite_Icon.spriteName = spriteName;
    }

    public float getHeight()
    {
        // Height of the background sprite, which TipsView reads after SetVO to offset the tooltip
        // from its target.
        return sprite_bg.localSize.y;
    }

    public float getWidth()
    {
        return sprite_bg.localSize.x;
    }

    public void SetVO(HeroConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.EnglishName;
        UITool.SetCardIcon(sprite_Icon, sprite_Frame, value.Name, value.LvData.Quality);

        // When this config has no tips text, the text is taken from the base hero config found by
        // the same Name.
        if (value.BaseData.ShowTips == null)
        {
            label_Content.text = UIDataManager.Instance.GetHeroBaseConfigByName(value.Name).BaseData.ShowTips;
        }
        else
        {
            label_Content.text = value.BaseData.ShowTips;
        }
    }

    public void SetVO(CardsConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.BaseData.EnglishName;
        label_Content.text = value.BaseData.ShowTips;
        // The icon frame uses the highest Quality across all LvData entries; Max throws
        // InvalidOperationException if LvData is empty.
        UITool.SetCardIcon(sprite_Icon, sprite_Frame, value, value.LvData.Max(a => a.Quality)); 
    }

    public void SetVO(FragmentConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.ForeignName;
       // The fragment's Name, with a fixed suffix string removed, gives the name of the hero it
       // belongs to; that hero's base config supplies the icon.
       var cardConfig=  UIDataManager.Instance.GetHeroBaseConfigByName(value.Name.Replace("碎片",string.Empty));
        // The icon is drawn at the lowest quality among the hero's levels.
        int minq = cardConfig.LvData.Min(a => a.Quality);
       var item= cardConfig.GetLvDataByQuality(minq);
        UITool.SetCardIcon(sprite_Icon, sprite_Frame,cardConfig,minq );
        // Counts the role's fragment entries whose Name matches exactly, so the text ends with
        // owned/needed: 3 matching entries and a CombineCount of 10 give "(3/10)".
        var curCount = UIDataManager.Instance.role.Fragments.FindAll(a => a.Name == value.Name);
        label_Content.text = value.ShowTips.Trim() + "(" + curCount.Count + "/" + value.CombineCount + ")";
    }

    public void SetVO(ZhuLingStoneConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.Name + Localization.Get("灵石");
        label_Content.text = value.ShowTips.Trim();
        UITool.SetZhuLingStoneIcon(sprite_Icon, sprite_Frame, value);
    }

    public void SetVO(EquipmentConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.ForeignName;
        // Each semicolon in Desc becomes a line break, so "A;B" shows as two lines.
        label_Content.text = value.Desc.Replace(";", "\n");
        UITool.SetEquipIcon(sprite_Icon, sprite_Frame, value);
    }
}
