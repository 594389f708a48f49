/*
 * Grid cell for a card fragment, used both in the fragment list and in the obtain popup.
 * InitStatic looks up optional child widgets and leaves any missing ones null, so each prefab can
 * carry only some of them. Update finds the hero config for the fragment's quality, then fills in
 * the name, icon, sort tag, job icon, count, progress, combine hint and stars. With no data it
 * blanks the icon and the labels. The check button opens PartCardView's shared obtain popup.
 */
using System.Collections.Generic;

using UnityEngine;

public class DebrisGridItem:BaseItem
{
	private UISprite iconSprite;
	public UISprite iconBg;
	private UISprite labelBg;
	private UILabel level;
	private UILabel count;
	private UILabel name;
	private UISprite jobSprite;
	private UISprite zhulingBg;
	private UISprite CombieTips;
	private UISlider countProgressbar;
	private List<UISprite> starList;
	private GameObject CheckBtn;
	public DebrisGridItem(GameObject go,object itemVO):base(go,itemVO)
	{

	}
	protected override  void InitStatic ()
	{
		base.InitStatic ();
		iconSprite=mTrans.Find("Icon").GetComponent<UISprite>();
		var uTrans=mTrans.Find("Count");
		if(uTrans!=null) count=uTrans.GetComponent<UILabel>();
		uTrans=mTrans.Find("LabelBg");
		if(uTrans!=null) labelBg=uTrans.GetComponent<UISprite>();
		uTrans=mTrans.Find("Level");
		if(uTrans!=null) level=uTrans.GetComponent<UILabel>();
		uTrans = mTrans.Find("Sprite_Job");
		if (uTrans != null) jobSprite = uTrans.GetComponent<UISprite>();
		uTrans = mTrans.Find("ZhulingBg");
		if(uTrans!=null) zhulingBg=uTrans.GetComponent<UISprite>();
		uTrans = mTrans.Find("IconBg");
		if(uTrans!=null) iconBg=uTrans.GetComponent<UISprite>();
		uTrans = mTrans.Find("Name");
		if(uTrans!=null) name=uTrans.GetComponent<UILabel>();
		uTrans=mTrans.Find("Stars");
		if(uTrans!=null)
		{
			starList=new List<UISprite>();
			// Exactly five children, Star0 to Star4, are expected under Stars.
			for(int i=0;i<5;i++)
			{
				starList.Add(uTrans.Find("Star"+i.ToString()).GetComponent<UISprite>());
			}
		}
		uTrans=mTrans.Find("ProgressBar");
		if(uTrans!=null) countProgressbar=uTrans.GetComponent<UISlider>();
		uTrans=mTrans.Find("CheckBtn");
		if(uTrans!=null)
		{
			CheckBtn=uTrans.gameObject;
			MouseClickEvent.Get(CheckBtn,1).onClick=ChekHander;
		}
		uTrans=mTrans.Find("CombieTips");
		if(uTrans!=null) CombieTips=uTrans.GetComponent<UISprite>();
	}
	void ChekHander(GameObject source)
	{
		// This is skipped for the fragment named 万能碎片, the same entry PartCardView pins first.
		if(vo.Name!="万能碎片")
		{
			PartCardView.partGetFrom.ShowGet(vo);
		}
	}

	FragmentConfig vo;
	protected override void UpdateItemVO (object itemVO)
	{
		vo=itemVO as FragmentConfig;
		base.UpdateItemVO (itemVO);
	}
	public override void Update ()
	{
		if(vo!=null)
		{
			if(zhulingBg!=null)
				zhulingBg.alpha=1;
			var hcc=UIDataManager.Instance.GetHeroBaseConfigByName(vo.CardsName);
			// The config built from the base one is given the level data for the fragment's
			// quality before anything reads it, so the stars and icon follow that quality.
			var hc=hcc.CardsToSimple().GetHeroConfigFromSimple(true,0);
			hc.LvData=hcc.GetLvDataByQuality(vo.Quality);
			name.text=hc.BaseData.EnglishName;
			UITool.SetCardIcon(iconSprite,iconBg,hcc,hc.LvData.Quality);
			if(level!=null)
			{
				switch(vo.sortType)
				{
				case DebrisCardSortType.Career:
					// Clamp keeps an out-of-range job or country index on the first or last sign
					// instead of throwing. Country is read as 1-based, since 1 is subtracted
					// before clamping.
					level.text=global::Language.JobSign[Mathf.Clamp(hc.BaseData.Character,0,global::Language.JobSign.Length-1)];
					break;
				case DebrisCardSortType.Country:
					level.text=global::Language.CountrySign[Mathf.Clamp(hc.BaseData.Country-1,0,global::Language.CountrySign.Length-1)];
					break;
				default:
					level.text=string.Empty;
					break;
				}

				if(labelBg!=null)
					labelBg.alpha=(string.IsNullOrEmpty(level.text))?0:1;
			}
			if (jobSprite != null) {
				jobSprite.alpha = 1;
				jobSprite.spriteName = "jobShort" + hc.BaseData.Character;
			}

			if (count != null)
				count.text = vo.count.ToString()+ "/" + vo.CombineCount.ToString();
			if(countProgressbar!=null)
			{
				// Example: 3 held out of a CombineCount of 10 gives a bar value of 0.3.
				float val=(float)vo.count/(float)vo.CombineCount;
				countProgressbar.value=val;
			}

			if(CombieTips!=null)
			{
				// The hint appears once count reaches CombineCount.
				CombieTips.alpha=vo.count < vo.CombineCount ? 0 : 1;
			}

			int quality=hc.LvData.Quality;
			if(vo.Name=="万能碎片")
			{
				// This forces five full stars: (9+1)/2 is 5, and 9 is odd, so no half star
				// appears.
				quality=9;
			}
			// Each star covers two quality steps, and index 0 is always a full star. Quality 5
			// gives three full stars at indices 0 to 2. Quality 6 also fills indices 0 to 2, and
			// index 3 becomes star0 because 6 is even. Remaining slots below (MaxQuality+1)/2 are
			// greyed out, and the rest are hidden.
			int starMaxNum=(quality+1)/2;
			int starAllNum=(hc.MaxQuality+1)/2;
			if(starList!=null)
			{
				starList[0].spriteName="star1";
				starList[0].alpha=1;
				for(int i=1;i<5;i++)
				{
					starList[i].alpha=1;
					if(i<starMaxNum)
					{
						starList[i].spriteName="star1";
					}
					else if(i==starMaxNum && quality%2==0)
					{
						starList[i].spriteName="star0";
					}
					else if (i < starAllNum)
					{
						starList[i].spriteName="stardesat";
					}
					else
					{
						starList[i].alpha=0;
					}

				}
			}

			// This replaces the count/CombineCount text set above with the plain count and keeps
			// the combine hint hidden.
			if(vo.Name=="万能碎片")
			{
				count.text = vo.count.ToString();
				if(CombieTips!=null) CombieTips.alpha=0;
			}

		}
		else
		{
			iconSprite.alpha=0;
			if(iconBg!=null) iconBg.spriteName="kuang1";
			if(level!=null)
			{
				level.text=string.Empty;
				if(labelBg!=null) labelBg.alpha=0;
			}
			if(jobSprite!=null) jobSprite.alpha=0;
			if(zhulingBg!=null) zhulingBg.alpha=0;
		}
	}
}
