/*
 * Shows up to three linked-skill entries for a hero, each in a CardSkillItem built from a fixed
 * child path. setLianXieSkillConfig hides every entry when the list is null. Otherwise it fills
 * one entry per config in order and hides the rest, and configs after the third are ignored. Each
 * entry builds three texts: an unlock line from the hero's quality, a line naming the partner hero
 * looked up by name, and the effect text with its numeric placeholders filled in.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class CardLianxieSkillView : BaseView
{
    public List<CardSkillItem> items = new List<CardSkillItem>();
    public CardLianxieSkillView(GameObject go) : base(go){

    }
		protected override void InitStatic()
		{
			items.Add(new CardSkillItem (mTrans.Find ("Panel/Lainxue1").gameObject));
			items.Add(new CardSkillItem (mTrans.Find ("Panel/Lainxue2").gameObject));
			items.Add(new CardSkillItem (mTrans.Find ("Panel/Lainxue3").gameObject));
		}
		protected override void AddEvent()
		{
		}
		public void setLianXieSkillConfig(List<LianXieSkillConfig> parame,HeroConfig heroConfig)
	    {
		if (parame == null) {
			foreach(CardSkillItem a in items){
				a.Show (false);
			}
			return;
		}
			int count = parame.Count;
			for (int i = 0; i < 3; i++) {
			if (i < count) {
					items[i].Show (true);
					items[i].setLianXieSkillItemConfig (parame[i], heroConfig);
				} else {
					items[i].Show (false);
				}
			}
		}
}

public class CardSkillItem:BaseView
{
    public UILabel nameLab;
    public UILabel getLab;
    public UILabel desLab;
    public UILabel HPLab;
    public UILabel AttackLab;
    public GameObject NumSprite;
    string effectStr;
    string openStr;
    int openQuality;
    public CardSkillItem(GameObject go) : base(go)
    {
        nameLab = mTrans.Find("Namelab").GetComponent<UILabel>();
        getLab = mTrans.Find("GetLab").GetComponent<UILabel>();
        desLab = mTrans.Find("GetLab2").GetComponent<UILabel>();
        HPLab = mTrans.Find("HPLab").GetComponent<UILabel>();
        AttackLab = mTrans.Find("AttackLab").GetComponent<UILabel>();
        NumSprite = mTrans.Find("NumSprite").gameObject;
        AttackLab.text = string.Empty;
    }
        protected override void InitStatic()
        {
        }
        protected override void AddEvent()
        {
        }
        public void setLianXieSkillItemConfig(LianXieSkillConfig parama, HeroConfig heroConfig)
        {
		
		CardsQualityDataConfig LvData = heroConfig.LvData;
		// Quality is halved with integer division, rounding up: Quality 5 gives 3 and Quality 4
		// gives 2. Below openQuality the entry gets the red locked tag; otherwise it gets the
		// green unlocked tag.
		int quality = (LvData.Quality + 1) / 2;
			if (quality < openQuality)
		{
			openStr = "[FF6A6A](" + Localization.Get("未解锁") + ")[-]";
			}
			else
			{
			openStr = "[32CD32](" + Localization.Get("已解锁") + ")[-]";
			}
			// In English, the name label and number sprite are hidden instead of showing the name.
			if (Localization.language == "English")
			{
			nameLab.gameObject.SetActive(false);
				NumSprite.gameObject.SetActive(false);
			}
			else
			{
			nameLab.text = parama.SkillName;
			}
			getLab.color = Color.white;
			getLab.text = string.Format("[D15FEE]{0}星时解锁{1}[-]", heroConfig.EnglishName + openQuality.ToString(), openStr);
			// The target hero name must be a key in heroBaseConfigNameDic, or the indexer throws
			// KeyNotFoundException.
			CardsConfig HeroData = DataReader.heroBaseConfigNameDic[parama.TargetHeroNameSt];
			desLab.text = string.Format(Localization.Get("与武将[FF6A6A]{0}[-]同队时,获得"), HeroData.BaseData.EnglishName);
			effectStr = parama.Desc;
			int index = 0;
			// Each {i} in Desc is replaced by the i-th value in green. For example, Desc "+{0} HP"
			// with Values [30] becomes "+[32CD32]30[-] HP".
			foreach (int value in parama.Values)
			{
				effectStr = effectStr.Replace("{" + index + "}", "[32CD32]" + value + "[-]");
				index++;
			}
			HPLab.text = effectStr;
        }
}
