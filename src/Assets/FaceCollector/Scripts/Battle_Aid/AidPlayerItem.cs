/*
 * List row for one helper player in the aid selection list. UpdateItemVO keeps the row's object as
 * a FriendInfo, and Update fills the labels from it, showing the card built from the friend's head
 * hero.
 */
using UnityEngine;

public class AidPlayerItem : BaseItem
{
    UILabel name;
    UILabel skillDetail;
    UILabel cardLevel;
    UILabel level;
    UILabel tips;
    UILabel relation;
    CardGridItem cardGrid;
    FriendInfo vo;

    public AidPlayerItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        cardGrid = new CardGridItem(mTrans.Find("Icon").gameObject, null);
        name = mTrans.Find("Label_Name").GetComponent<UILabel>();
        skillDetail = mTrans.Find("Label_Skill").GetComponent<UILabel>();
        cardLevel = mTrans.Find("Label").GetComponent<UILabel>();
        level = mTrans.Find("Label_Level").GetComponent<UILabel>();
        tips = mTrans.Find("Label_Tips").GetComponent<UILabel>();
        relation = mTrans.Find("Label_Guild").GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // as yields null for anything that is not a FriendInfo, and Update then leaves the labels
        // as they were.
        vo = itemVO as FriendInfo;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            HeroConfig card = vo.HeadHero.GetHeroConfigFromSimple();
            name.text = vo.Nick;
            level.text = "Lv." + vo.Level;
            cardLevel.text = "Lv." + card.Level;
            // A non-zero relation marks a friend, who gives +10 friendship points; strangers give
            // +5. The relation label uses the same test.
            tips.text = Localization.Get("友情点") + "+" + (vo.relation != 0 ? "10" : "5");
            relation.text = vo.relation != 0 ? Localization.Get("好友") : Localization.Get("陌生");
            cardGrid.ResetItemVO(card);
            int quality; int value1; int value2;
            int showValue;
            string desc;
            // Cards without a captain skill get an empty skill line.
            if (card.LvData.SkillCaptain != null)
            {
                quality = card.LvData.SkillCaptain.Quality;
                value1 = card.LvData.SkillCaptain.Value1;
                value2 = card.LvData.SkillCaptain.Value2;
                // The description is a format string. With both values non-zero, both are passed:
                // e.g. 10 and 20 fill {0}=10 and {1}=20. Otherwise the single non-zero value fills
                // {0}, and Value2 is used when Value1 is 0.
                showValue = value1 == 0 ? value2 : value1;
                desc = UITool.GetSkillCaptainDesc(card.Name);
                if (value1 != 0 && value2 != 0)
                    skillDetail.text = string.Format(desc, value1, value2);
                else
                    skillDetail.text = string.Format(desc, showValue);
            }
            else
                skillDetail.text = string.Empty;
        }
    }


}
