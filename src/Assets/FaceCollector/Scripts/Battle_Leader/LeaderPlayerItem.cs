/*
 * List row for one of the player's own heroes in the leader selection list. It fills the same
 * labels as AidPlayerItem but takes a HeroConfig directly, and it leaves the friendship tips and
 * relation labels empty.
 */
using UnityEngine;

public class LeaderPlayerItem : BaseItem
{
    UILabel name;
    UILabel skillDetail;
    UILabel cardLevel;
    UILabel level;
    UILabel tips;
    UILabel relation;
    CardGridItem cardGrid;
    HeroConfig vo;

    public LeaderPlayerItem(GameObject go, object itemVO)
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
        // Anything that is not a HeroConfig becomes null, and Update then leaves the row as it
        // was.
        vo = itemVO as HeroConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            HeroConfig hc = vo;
            // Both level labels show the same level here, since hc and vo are the same object.
            name.text = vo.EnglishName;
            level.text = "Lv." + vo.Level;
            cardLevel.text = "Lv." + hc.Level;
            tips.text = string.Empty;
            relation.text = string.Empty;
            cardGrid.ResetItemVO(hc);
            int quality; int value1; int value2;
            int showValue;
            string desc;
            if (hc.LvData.SkillCaptain != null)
            {
                quality = hc.LvData.SkillCaptain.Quality;
                value1 = hc.LvData.SkillCaptain.Value1;
                value2 = hc.LvData.SkillCaptain.Value2;
                // With both captain values non-zero, both fill the format. Otherwise the single
                // non-zero value fills {0}, using Value2 when Value1 is 0; e.g. 0 and 15 give 15.
                showValue = value1 == 0 ? value2 : value1;
                desc = UITool.GetSkillCaptainDesc(hc.Name);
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
