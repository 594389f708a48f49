/*
 * Shows the detail panel for a milestone stage's enemy lineup. The header holds name, level, stage
 * count and portrait, and up to five hero slots show level, stars, an HP bar and a death marker.
 * InitStatic caches the widgets by child path. setInfo fills them from DataSource.CurrentEnemyZhen
 * and the per-stage HP records in DataSource.LilianCardInfoConfig. The Go button closes the view
 * and sends OPEN_EMBATTLE, but only if the bag has room.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Linq;

public class NewExperienceDetailView : BaseView
{
	//里程碑参加关
	private const int maxStage = 15;
	
	private GameObject  closeBtn;
	
	private GameObject goBtn;
	

	
	public UILabel nameLab,LvLab,numLab,gonghuiLab;
	
	public NewExperienceDetailView(GameObject go) : base(go)
	{
	}
	
	protected override void InitStatic()
	{
		
		closeBtn = mTrans.Find("Button_Close").gameObject;
		goBtn = mTrans.Find("GoBtn").gameObject;

		nameLab = mTrans.Find("Info/rightInfo/NameLab").GetComponent<UILabel>();
		LvLab = mTrans.Find("Info/rightInfo/LvLab").GetComponent<UILabel>();
		numLab = mTrans.Find("Info/rightInfo/NumLab").GetComponent<UILabel>();
		gonghuiLab = mTrans.Find("Info/rightInfo/ContryLab").GetComponent<UILabel>();
		Icon = mTrans.Find("Info/Icon/FrameIcon/Icon").GetComponent<UITexture>();

		itemLvLabs = new List<UILabel>();
		gridIcons = new List<CardGridItem>();
		ItemStarts = new List<List<UISprite>>();
		itemGamObject = new List<GameObject>();
		ItemHps = new List<UISprite>();
		DieGamObject = new List<GameObject>();
		// i runs 1 to 5 to match children Item1..Item5, so every slot list holds five entries at
		// indexes 0–4, each with stars Star0..Star4.
		for(int i = 1; i < 6; i ++)
		{
			itemGamObject.Add(mTrans.Find("Panel/Item" + i).gameObject);
			itemLvLabs.Add(mTrans.Find("Panel/Item" + i + "/LvLab").GetComponent<UILabel>());
			gridIcons.Add(new CardGridItem(mTrans.Find("Panel/Item" + i + "/Icon").gameObject,null));
			ItemHps.Add(mTrans.Find("Panel/Item" + i + "/Hp/Hp").GetComponent<UISprite>());
			DieGamObject.Add(mTrans.Find("Panel/Item" + i + "/Die").gameObject);
			
			List<UISprite> sprites = new List<UISprite>();
			
			for(int j =0; j < 5; j ++)
			{
				sprites.Add(mTrans.Find("Panel/Item" + i + "/Item2/Star" + j).GetComponent<UISprite>());
				
			}
			ItemStarts.Add(sprites);
		}

	}
	
	
	protected override void AddEvent()
	{
		
		
		MouseClickEvent.Get(closeBtn).onClick = btnsHander;
		MouseClickEvent.Get(goBtn).onClick = btnsHander;
	}
	private void btnsHander(GameObject source)
	{
		
		switch (source.name) {
		case "Button_Close":
			this.Show(false);
			break;
			
		case "GoBtn":
			// Fewer than two free bag slots shows a message and leaves the view open without
			// sending the notification.
			if(UIDataManager.Instance.GetBagRemainNum() < 2)
			{
				UITool.ShowFloatMsg(Localization.Get("你的武将存放位置不足请强化武将"), 2f);
				return;
			}
			this.Show(false);
			Facade.Instance.SendNotification("OPEN_EMBATTLE");
			break;
		default:
			break;
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if(isShow)
		{
		}
	}
	
	//轮廓图标
	public UITexture Icon;
	private List<UILabel> itemLvLabs;
	private List<CardGridItem> gridIcons;
	private List<List<UISprite>> ItemStarts;
	private List<UISprite> ItemHps;
	private List<GameObject> itemGamObject;
	private List<GameObject> DieGamObject;
	public static ZhenConfig curCofing;
	public GameObject dieObj;
	public void setInfo(int stage)
	{

		Show(true);
		// Go is shown only for the stage right after the role's MaxLiLian; for example, MaxLiLian
		// 4 enables it only when stage is 5.
		NGUITools.SetActive(goBtn,stage-1 == UIDataManager.Instance.role.RoleInfo.MaxLiLian);
		
		//轮廓图片
		ZhenConfig zhenConfig = DataSource.CurrentEnemyZhen; 
		// The stage argument only feeds numLab and the Go button; all lineup data comes from
		// CurrentEnemyZhen, whose MoreInfos holds the name at 0, the level at 1, a
		// Base64-serialized HeroSimpleConfig at 2 and the guild label text at 3.
		nameLab.text = zhenConfig.MoreInfos[0];
		LvLab.text = "LV." + zhenConfig.MoreInfos[1];
		numLab.text = stage.ToString() + "/" + maxStage.ToString();
		gonghuiLab.text = zhenConfig.MoreInfos[3];
		HeroSimpleConfig simpleInfo = ConvertHelper1.DeserializeFromBase64String<HeroSimpleConfig>(zhenConfig.MoreInfos[2]);
		HeroConfig profiles = simpleInfo.GetHeroConfigFromSimple();
		string texName = "C"+profiles.CardId;
		Log.Fenritia("iconName:"+texName,string.Empty);
		if(tex!=null){
			tex=null;
		}
		tex = Resources.Load("FightHeroIcon/" + texName) as Texture2D;
		Icon.mainTexture =(Texture) tex;
		
		List<HeroConfig> herolist = DataSource.CurrentEnemyZhen.GetListHero();
		for(int i = 0; i < itemGamObject.Count; i++)
		{
			// Slots past the lineup's hero count are hidden, so a three-hero lineup shows
			// Item1..Item3 only.
			if(i < herolist.Count)
			{
				NGUITools.SetActive(itemGamObject[i],true);
				itemLvLabs[i].text = herolist[i].Level.ToString();	
				
				int lvQua = herolist[i].LvData.Quality;
				
				gridIcons[i].ResetItemVO( herolist[i]);
				
				int qua = herolist[i].LvData.Quality;

				// Slot 0 is always a full star; slot j from 1 to 4 is full when j < star, "star0"
				// when j == star and quality is even, otherwise blank. Quality 4 gives star 2:
				// slots 0–1 full, slot 2 star0, 3–4 blank; quality 3 also gives star 2 but slot 2
				// blank.
				int star = (qua+1) / 2;
				
				List<UISprite> item1 = ItemStarts[i];
				
				if(item1!= null)
				{
					item1[0].spriteName = "star1";
					item1[0].alpha = 1f;
					for(int j =1; j <5; j ++)
					{
						item1[j].alpha = 1f;			
						
					if(j<star)
					{
						item1[j].spriteName = "star1";
					}
					else if(j == star && qua % 2 ==0)
					{
						item1[j].spriteName = "star0";

					}
					else
					{
						item1[j].spriteName = string.Empty;
					}
				}
				
				}
				
				// Saved HP is used only when the record collection has more than one entry; the
				// list is chosen by the enemy formation's Stage and the hero matched by _id.
				if(DataSource.LilianCardInfoConfig.Count > 1)
				{
					List<LiLianCardInfoConfig> cardList = DataSource.LilianCardInfoConfig[DataSource.CurrentEnemyZhen.Stage];
					LiLianCardInfoConfig config = cardList.Find(a => a._id == herolist[i]._id);
					if(config != null)
					{
						// Negative HP clamps the bar to 0; otherwise the bar is current over max
						// HP, e.g. 300 of 1200 gives 0.25. The death marker shows at HP 0 or
						// below.
						ItemHps[i].fillAmount = (float)config.HP < 0 ? 0 : (float)config.HP / (float)herolist[i].GetHpData();
						DieGamObject[i].SetActive(config.HP <= 0);
					}
					else
					{
						ItemHps[i].fillAmount = 1f;
						DieGamObject[i].SetActive(false);
					}
				}
				else
				{
					ItemHps[i].fillAmount = 1f;
					DieGamObject[i].SetActive(false);
				}
				
				
				
				
				
			}else{
				NGUITools.SetActive(itemGamObject[i],false);
				
				
			}
		}
		
	}
	
	Texture2D tex;
}
