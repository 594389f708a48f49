/*
 * Binds one collection card entry to a grid cell in the atlas list. InitStatic looks up the child
 * widgets by path once and leaves null any that are absent, so later steps skip them. UpdateItemVO
 * stores the incoming CardItemConfig. Update expands it into a full HeroConfig and repaints the
 * icon, job, zhuling tier, stars, lock, frame and availability label from that config. The atlas
 * view builds one such cell for each card entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class AtlasGridItem : BaseItem
{
	
	/// <summary>
	/// Card entry bound to this cell; it is null when the item value is not a CardItemConfig, and
	/// then Update paints nothing.
	/// </summary>
	public CardItemConfig vo;
	

	private UILabel name;
	private GameObject detials;
	private UILabel LV;

	private List<UISprite> starList;

	private UISprite iconSprite;
	public UISprite iconBg;
	private UISprite zhulingSprite;
	private UISprite zhulingBg;
	private UISprite jobSprite;
	private UISprite countrySprite;

	private UISprite lockSprite;

	private UILabel label;

	//---新加组件按钮
	public UISprite GetIcon;
	public UILabel label2;
	
	/// <summary>
	/// Full hero config, rebuilt from vo on every Update; it supplies the name, quality data,
	/// zhuling level, lock flag and selection state.
	/// </summary>
	private HeroConfig heroConfig;

	/// <summary>
	/// Effect object, shown only for cards that are seen and have IsCallBack set.
	/// </summary>
	private GameObject autoEfs_2;

	private UISprite sprite_biankuang;
	
	
	public AtlasGridItem (GameObject go, object itemVO) : base(go, itemVO){
		// Atlas cells are display-only; the toggle sync at the end of Update runs only while a
		// toggle exists and is enabled.
		toggleEnabled = false;
	}
	
	protected override void InitStatic ()
	{
		base.InitStatic ();
		// Each widget is optional: a missing child leaves its field null, and Update checks the
		// field before touching it.
		Transform t = mTrans.Find ("Icon");
		if (t != null) {
			iconSprite = t.GetComponent<UISprite> ();
		}
		t = mTrans.Find ("Label");
		if (t != null) {
			label = t.GetComponent<UILabel> ();
		}
		
		t = mTrans.Find ("Sprite_Job");
		if (t != null) {
			jobSprite = t.GetComponent<UISprite> ();
		}
		t = mTrans.Find ("IconBg");
        if (t != null)
        {
            iconBg = t.GetComponent<UISprite>();
        }
		t = mTrans.Find ("Sprite_Zhuling");
		if (t != null) {
			zhulingSprite = t.GetComponent<UISprite> ();
		}
		t = mTrans.Find ("ZhulingBg");
		if (t != null) {
			zhulingBg = t.GetComponent<UISprite> ();
		}
		t = mTrans.Find ("Sprite_Country");
		if (t != null) {
			countrySprite = t.GetComponent<UISprite> ();
		}
		
		t = mTrans.Find ("Sprite_Lock");
		if (t != null) {
			lockSprite = t.GetComponent<UISprite> ();
		}
        t = mTrans.Find("sprite_biankuang");
        if (t != null)
        {
            sprite_biankuang = t.GetComponent<UISprite>();
        }
		
		
		// The prefab must contain AutoEfs_2, because this lookup has no null guard.
		autoEfs_2 = mTrans.Find("AutoEfs_2").gameObject;

		t = mTrans.Find ("Detials/Item1/LV");
		if (t != null) {
			LV = t.GetComponent<UILabel> ();
		}
		t = mTrans.Find ("Detials/Item1/Name");
		if (t != null) {
			name = t.GetComponent<UILabel> ();
		}
		
		t = mTrans.Find ("Detials/Item2");
		if (t != null) {
			starList = new List<UISprite> ();
			// Star0 to Star4 must all exist under Item2; Update indexes exactly these five slots,
			// 0 to 4.
			for (int i = 0; i < 5; ++i) {
				starList.Add (t.Find ("Star" + i.ToString ()).GetComponent<UISprite> ());
			}
		}
		t = mTrans.Find ("Detials");
		if (t != null) {
			detials = mTrans.gameObject;
		}
		t = mTrans.Find ("GetIcon");
		if (t != null) {
            GetIcon = t.GetComponent<UISprite>();
		}
		t = mTrans.Find ("Label2");
		if (t != null) {
			label2 = t.GetComponent<UILabel> ();
		}
	}

	protected override void UpdateItemVO (object itemVO)
    {
		// The as cast leaves vo null for any other type, which turns Update into a no-op.
		vo = itemVO as CardItemConfig;

		base.UpdateItemVO (itemVO);
	}

	public override void Update ()
    {
		if (vo != null) {
            // The entry's own quality and zhuling level override the base hero data before the
            // config is expanded, so the stars and tiers reflect this collection entry.
            CardsConfig listConfig  =  UIDataManager.Instance.GetHeroBaseConfigByName(vo.Name);
            HeroSimpleConfig simpleConfig = listConfig.CardsToSimple();
            simpleConfig.Quality = vo.Quality;
            simpleConfig.ZhuLingLevel = vo.ZhuLingLevel;
            heroConfig = simpleConfig.GetHeroConfigFromSimple(true,0);
          

			if (vo.Quality < 0) {
				vo.Quality = 0;
			}
			
			CardsQualityDataConfig qinfo = 	heroConfig.LvData;
			
			if (name != null) {
				name.text =heroConfig.EnglishName;
			}
			
			// Without quality data the cell stops here after logging, so every widget below keeps
			// whatever the previous binding set.
			if (qinfo == null) {
				Log.Cly(heroConfig.Name + " 的配置出错,找不到品质:" + vo.Quality, string.Empty);
				return;
			}

			UITool.SetCardIcon (iconSprite, iconBg, heroConfig.Name,qinfo.Quality);
			
			if (iconSprite != null) {
                // CardSeen 0 marks a card never obtained. Its icon is tinted grey scaled by 0.9,
                // which also drops alpha to 0.9, and further down the get marker is hidden.
                iconSprite.color = vo.CardSeen==0?((Color.grey*0.9f)):Color.white;
			}

            if (jobSprite != null)
            {
				jobSprite.alpha = 1;
                jobSprite.spriteName = "jobShort"+ heroConfig.Character;
            }


			// The effect shows only when the card has been seen and IsCallBack is nonzero; every
			// other case hides it.
			if (this.autoEfs_2 != null) 
			{
				if (vo.CardSeen != 0) 
				{

					if (vo.IsCallBack == 0) 
					{
						NGUITools.SetActive (this.autoEfs_2, false);
					} 
					else 
					{
						NGUITools.SetActive (this.autoEfs_2, true);
					}
				} 
				else 
				{

					NGUITools.SetActive (this.autoEfs_2, false);
				}
			}

			
			int lingji = heroConfig.ZhuLingLevel;
			
			// Zhuling level maps to six tiers: below 1 is tier 1, 1-2 is tier 2, 3-5 tier 3, 6-9
			// tier 4, 10-14 tier 5 and 15-19 tier 6. For example, level 7 picks zhuling4 with
			// kuang04. Levels above 19 match no branch and leave both sprites as they were.
			if (zhulingSprite != null && zhulingBg != null) {
				if (lingji < 1) {
					zhulingSprite.spriteName = "zhuling1";
					zhulingBg.spriteName = "kuang01";
				} else if (lingji > 0 && lingji <= 2) {
					zhulingSprite.spriteName = "zhuling2";
					zhulingBg.spriteName = "kuang02";
				} else if (lingji > 2 && lingji <= 5) {
					zhulingSprite.spriteName = "zhuling3";
					zhulingBg.spriteName = "kuang03";
				} else if (lingji > 5 && lingji <= 9) {
					zhulingSprite.spriteName = "zhuling4";
					zhulingBg.spriteName = "kuang04";
				} else if (lingji > 9 && lingji <= 14) {
					zhulingSprite.spriteName = "zhuling5";
					zhulingBg.spriteName = "kuang05";
				} else if (lingji > 14 && lingji <= 19) {
					zhulingSprite.spriteName = "zhuling6";
					zhulingBg.spriteName = "kuang06";
			}

			}
			
			int quality = qinfo.Quality;
			// Each star covers two quality points, rounded up, and an even quality adds a star0
			// sprite after the full stars. Quality 5 gives starCount 3: slots 0-2 are star1 and
			// slots 3-4 are blank. Quality 4 gives starCount 2: slots 0-1 are star1 and slot 2 is
			// star0. Slot 0 is always star1, even at quality 0.
			int starCount = (quality+1) / 2;
			if (starList != null) {
				starList[0].spriteName = "star1";
				starList[0].alpha = 1;
				for (int i = 1; i < 5; ++i) {
					starList[i].alpha = 1;
					if (i < starCount) {
						starList[i].spriteName = "star1";
					} else if (i == starCount && quality % 2 == 0) {
						starList[i].spriteName = "star0";
					} else {
						starList[i].spriteName = string.Empty;
					}
				}
			}
			 
			if (label != null) {
				label.text = heroConfig.tips;
			}

			if (lockSprite != null) {
				// The lock overlay follows the rebuilt hero's Locked flag.
				lockSprite.alpha = heroConfig.Locked ? 1 : 0;
			}

			

			if (GetIcon != null) {
				GetIcon.alpha = vo.CardSeen == 0 ? 0 : 1;
			}



			// The frame starts hidden and is shown only on the listed levels. Within each zhuling
			// tier the lowest level has no frame and each higher level steps the frame up by one.
			// For example, 10 shows none, 11 gives NoteLingSpriteName1 and 14 gives
			// NoteLingSpriteName4.
			if (sprite_biankuang != null) {
				sprite_biankuang.alpha = 0f;
				if (lingji == 2 || lingji == 4 || lingji == 7 || lingji == 11 || lingji == 16) {
					sprite_biankuang.spriteName = "NoteLingSpriteName1";
					sprite_biankuang.alpha = 1;
				} else if (lingji == 5 || lingji == 8 || lingji == 12 || lingji == 17) {
					sprite_biankuang.spriteName = "NoteLingSpriteName2";
					sprite_biankuang.alpha = 1;
				} else if (lingji == 9 || lingji == 13 || lingji == 18) {
					sprite_biankuang.spriteName = "NoteLingSpriteName3";
					sprite_biankuang.alpha = 1;
				} else if (lingji == 14 || lingji == 19) {
					sprite_biankuang.spriteName = "NoteLingSpriteName4";
					sprite_biankuang.alpha = 1;
				}
			}

            // IsShow 1 clears the label; any other value shows a localized notice. label2 has no
            // null guard, so the prefab needs Label2.
            if (vo.IsShow == 1) 
            {
                label2.text = string.Empty;

             

            }
            else 
            {
                label2.text = Localization.Get("敬请期待");
              
            }
			

			if (toggle != null && toggle.enabled) {
				toggle.value = heroConfig.isSelected;
			}


		}
	}

}
