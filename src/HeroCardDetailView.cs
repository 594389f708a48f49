/*
 * Fills the hero detail panel from a HeroConfig. InitStatic caches the NGUI labels, stars, buttons
 * and the Spine model under fixed child paths, and Set must run after it to write stats, stars,
 * skill texts and the evolve hint. The hero model loads asynchronously by card id and is swapped
 * in by HeroResLoaded. The model's name records which card is shown, so a reload is skipped.
 * Clicking the model plays a random animation and a random quote, which is hidden again after
 * three seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HeroCardDetailView : BaseView
{
	public StringDelegate onClickBtn;
	public HeroConfig vo;
	public GameObject upgradeBtn;
	public GameObject evolveBtn;
	public UISprite evolveTipSp;
	public GameObject upgradeSkillBtn;
	public GameObject skillHelpBtn;
	public GameObject LianxieBtn;
	public GameObject ResouceBtn;
	public GameObject btnRoot;
	public GameObject CoinObj;

	List<UISprite> star;
	UISlider expSlider;
	UILabel expLabel;
	UILabel skillLevelLabel;
	UILabel skillCoinLabel;
	UILabel levelLabel;
	UILabel jobLabel;
	UILabel attackLabel;
	UILabel critLabel;
	UILabel attackSpeedLabel;
	UILabel hpLabel;
	UILabel nameLabel;
	UILabel leadLabel;
	UILabel fightLabel;
	public UILabel skillTexinglabel;
	public UILabel skillCdlabel;
	UILabel skillDetailLabel1;
	UILabel skillDetailLabel2;
	GameObject model;
	public SkeletonAnimation modelAnim;
	UIScrollBar bar;
	public int step = 0;
	public UIScrollBar myScrollBar;
	public int CurrentAniIndex;
	public UILabel talkLab;
	public GameObject taleObj;
	public UISprite resourceBtnSp;
	/// <summary>
	/// Filled by Set from the quotation text split at backslashes; OnClickModel reads it, so Set
	/// must run before the model can be clicked.
	/// </summary>
	string[] heroTalks; 

	public HeroCardDetailView(GameObject go) : base (go)
	{
	}

	protected override void InitStatic()
	{
		//思想模型
		model = mTrans.Find( "Hero/Model" ).gameObject;
		MouseClickEvent.Get(mTrans.Find( "Hero/Model/ModelClick" ).gameObject,1).onClick=OnClickModel;
		modelAnim = model.GetComponent<SkeletonAnimation>();
		
		//Label1
		jobLabel = mTrans.Find( "Hero/Job/Label" ).GetComponent<UILabel>();
		attackLabel = mTrans.Find( "Hero/Attack/Label" ).GetComponent<UILabel>();
		attackSpeedLabel = mTrans.Find( "Hero/AttackSpeed/Label" ).GetComponent<UILabel>();
		hpLabel = mTrans.Find( "Hero/HP/Label" ).GetComponent<UILabel>();
		levelLabel = mTrans.Find( "Hero/Level" ).GetComponent<UILabel>();
		nameLabel = mTrans.Find( "Hero/NameLab" ).GetComponent<UILabel>();
		leadLabel = mTrans.Find( "Hero/LeadLab" ).GetComponent<UILabel>();
		fightLabel = mTrans.Find( "Hero/FightLab" ).GetComponent<UILabel>();
		taleObj=mTrans.Find ("Hero/Talk").gameObject;
		taleObj.SetActive(false);
		talkLab=mTrans.Find ("Hero/Talk/Label").GetComponent<UILabel>();

		//Label2
		bar = mTrans.Find( "ClipView/ScrollBar" ).GetComponent<UIScrollBar>();
		
		
		Transform heroHalf = mTrans.Find( "ClipView/Panel" );
		btnRoot = heroHalf.Find( "Hero/Btn" ).gameObject;

		upgradeBtn = btnRoot.transform.Find( "Upgrade" ).gameObject;
		evolveBtn = btnRoot.transform.Find( "Evolve" ).gameObject;
		evolveTipSp = btnRoot.transform.Find( "Evolve/TipSp" ).GetComponent<UISprite>();
		upgradeSkillBtn = btnRoot.transform.Find( "UpgradeSkill" ).gameObject;
		skillHelpBtn = btnRoot.transform.Find( "SkillHelp" ).gameObject;
		LianxieBtn = heroHalf.Find( "Hero/Showlian" ).gameObject;
		ResouceBtn = heroHalf.Find( "Hero/resourceBtn" ).gameObject;
		resourceBtnSp = ResouceBtn.transform.Find("Sprite").GetComponent<UISprite>();
		star = new List<UISprite>();
		for( int i = 0; i < 5; i ++ )
		{
			star.Add( heroHalf.Find( "Hero/Star/star" + i ).GetComponent<UISprite>() );
		}
		// The first star is always lit; Set resets it too, and only stars 1 to 4 vary with
		// quality.
		star[ 0 ].spriteName = "star1";
		
		expSlider = heroHalf.Find( "Hero/ExpBar" ).GetComponent<UISlider>();
		expLabel = heroHalf.Find( "Hero/ExpBar/Label" ).GetComponent<UILabel>();
		
		skillLevelLabel = heroHalf.Find( "Hero/Skill/Level" ).GetComponent<UILabel>();
		skillTexinglabel = heroHalf.Find( "Hero/Skill/Panel1/Texing" ).GetComponent<UILabel>();
		skillCdlabel = heroHalf.Find( "Hero/Skill/CD" ).GetComponent<UILabel>();
		skillCoinLabel = heroHalf.Find( "Hero/Skill/Coin" ).GetComponent<UILabel>();
		
		skillDetailLabel1 = heroHalf.Find( "Skill/LeaderSkill/Detail/Label" ).GetComponent<UILabel>();
		skillDetailLabel2 = heroHalf.Find( "Skill/AssistSkill/Detail/Label" ).GetComponent<UILabel>();

		CoinObj = heroHalf.Find( "Hero/Skill/Coin" ).gameObject;

		myScrollBar = mTrans.Find( "ClipView/ScrollBar" ).GetComponent<UIScrollBar>();
	}

	void OnClickModel(GameObject source){
		// Index 0 to 3 maps to Attack, Skill, Walk and Win; the one-shot clips queue a looping
		// Idle afterwards, while Walk loops on its own.
		CurrentAniIndex=GetRandomValue(CurrentAniIndex);
		modelAnim.skeleton.SetSlotsToSetupPose();
		switch(CurrentAniIndex){
		case 0:
			modelAnim.state.SetAnimation(0, "Attack" ,false);
			modelAnim.state.AddAnimation(0, "Idle", true, 0f);
			break;
		case 1:
			modelAnim.state.SetAnimation(0, "Skill" ,false);
			modelAnim.state.AddAnimation(0, "Idle", true, 0f);
			break;
		case 2:
			modelAnim.state.SetAnimation(0, "Walk", true);
			break;
		case 3:
			modelAnim.state.SetAnimation(0, "Win" ,false);
			modelAnim.state.AddAnimation(0, "Idle", true, 0f);
			break;
		}
		taleObj.SetActive(true);
		// Split always returns at least one entry, so an empty quotation text still gives a valid
		// index here.
		int talkIndex=UnityEngine.Random.Range (0,heroTalks.Length);
		talkLab.text=heroTalks[talkIndex];
		LeanTween.delayedCall (3,hideTalk);
	}

	void hideTalk(){
		taleObj.SetActive (false);
	}
	
	/// <summary>
	/// Redraws from 0 to 3 (the upper bound is exclusive) until the value differs from the current
	/// index, so one animation never plays twice in a row; since CurrentAniIndex starts at 0, the
	/// first click can't pick Attack.
	/// </summary>
	int GetRandomValue(int currenIndex){
		int value=UnityEngine.Random.Range(0,4);
		if(currenIndex==value){
			return GetRandomValue(currenIndex);
		}else {
			return value;
		}
	}

	public override void Show(bool isShow = true)
	{
		base.Show(isShow);
		if(isShow) {
			bar.value = 0;
			if(model.layer != LayerMask.NameToLayer( "3D UI" )) {
				model.layer = LayerMask.NameToLayer( "3D UI" );
			}
			if(DataReader.skillLevelConfigList == null && vo != null) {
				skillCoinLabel.text = DataReader.GetSkillLevelUpCoin (vo.SkillKillLevel + 1).ToString ();
			} 
			// When level data isn't loaded yet, Set leaves the experience row blank; this reads
			// the data and fills the row in the callback once it arrives.
			if(DataReader.levelDataConfig == null) {
				DataReader.ReadLevelData(delegate (List<LevelDataConfig> data) {
					if(vo != null) {
						expLabel.text = "英雄经验：" + vo.Exp + "/" + UIDataManager.Instance.GetLevelUpExp( vo.Level, vo.LvData.Quality );
						expSlider.value = (float)vo.Exp/UIDataManager.Instance.GetLevelUpExp( vo.Level, vo.LvData.Quality );
					}
				});
			}
		}
	}
	
	void HeroResLoaded( ResLoader data )
	{
		// Loading is skipped when the model already carries this card's name; a failed load leaves
		// the model hidden as Set left it.
		if(data.loadError == false && model.name != "Hero_" + vo.CardId) {
			GameObject m;
			// A WWW load yields the prefab as the asset bundle's main asset; other loads hand over
			// the GameObject directly.
			if (data.resType == ResLoader.RESTYPE.WWW) {
				m = (GameObject)data.www.assetBundle.mainAsset;
			} else {
				m = data.gameObj;
			}
			if(m.GetComponent<HeroManager>().MySkeletonAnimation == null){
				m.GetComponent<HeroManager>().MySkeletonAnimation = m.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
			}
			// Only the skeleton data is taken from the loaded prefab; the panel's own
			// SkeletonAnimation is reset onto it, given blend times between clips, and started on
			// a looping Idle.
			SkeletonDataAsset asset = m.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
			modelAnim.skeletonDataAsset = asset;
			modelAnim.skeletonDataAsset.Clear();
			modelAnim.Reset();
			modelAnim.state.Data.SetMix ("Attack" , "Idle", 0.5f);
			modelAnim.state.Data.SetMix ("Walk" , "Idle", 0.5f);
			modelAnim.state.Data.SetMix ("Skill" , "Idle", 0.35f);
			modelAnim.state.Data.SetMix ("Attack" , "Walk", 0.2f);
			modelAnim.state.SetAnimation(0, "Idle", true);
			// Naming the model after the card lets Set recognise it later and skip the reload.
			model.name = "Hero_" + vo.CardId;
			model.SetActive( true );
			//几个大块头
			float xpos = (vo.CardId=="40125"?0f:49f);
			model.transform.localPosition = new Vector3(xpos,model.transform.localPosition.y,0);
		}
	}

	public void Set( HeroConfig vo )
	{
		if(vo == null) { 
			return;
		}
		this.vo = vo;

		string heroTalk=vo.BaseData.HeroQuotations;
		heroTalks=heroTalk.Split(new char[]{'\\'});

		if(model.name != "Hero_" + vo.CardId)
		{
			model.SetActive( false );
			string cardId = vo.CardId;
			ResManager.Instance.getHeorRes( cardId, delegate( ResLoader data ) {
				// Loads finish asynchronously, so a result is dropped if another hero was set in
				// the meantime; without this check a slow load could show the wrong model.
				if( this.vo != null && this.vo.CardId == cardId ) {
					HeroResLoaded( data );
				}
			} );
		} else {
			model.SetActive( true );
		}
		CardsQualityDataConfig lvdata = vo.LvData;
		int quality = vo.LvData.Quality;
		// Quality 4 on a first-card name counts as 5. Stars follow (quality+1)/2: quality 4 gives
		// Nstar 2, so stars 0 and 1 use star1 and star 2 uses star0 because the quality is even;
		// quality 5 gives Nstar 3 with stars 0 to 2 lit. Later stars below the maximum quality's
		// count show stardesat, and the rest are blank.
		if (Config.GetIsFirstCardName(vo.Name) && quality == 4) {
			quality = 5;
		}
		int Nstar = (quality+1)/2;
		int MaxNstar = (vo.MaxQuality+1)/2;

		star[0].spriteName = "star1";
		for( int i = 1; i < 5; i ++ )
		{
			if( i < Nstar )
			{
				star[ i ].spriteName = "star1";
			}
			else if( i == Nstar  && quality%2==0)
			{
				star[ i ].spriteName = "star0";
			}
			else if( i < MaxNstar )
			{
				star[ i ].spriteName = "stardesat";
			}
			else
			{
				star[ i ].spriteName = string.Empty;
			}
		}


		//战斗力
		fightLabel.text = Localization.Get("战斗力:") + vo.HeroFightNum();
		leadLabel.text = Localization.Get("领导力") + ":" + vo.LvData.Leadership.ToString();
		nameLabel.text = vo.EnglishName;

		if(vo.Level == 0) {
			vo.Level = 1;
		}
		levelLabel.text = "LV." + vo.Level + "/" + vo.LvData.MaxLv;
		if(DataReader.levelDataConfig != null) {
			expLabel.text = "英雄经验：" + vo.Exp + "/" + UIDataManager.Instance.GetLevelUpExp( vo.Level, vo.LvData.Quality );
			expSlider.value = (float)vo.Exp/UIDataManager.Instance.GetLevelUpExp( vo.Level, vo.LvData.Quality );
		} else {
			expLabel.text = string.Empty;
			expSlider.value = 0;
		}
		
		//技能提升
		skillLevelLabel.text = ( vo.SkillKillLevel + 1 ) + "/" + vo.Level;
		skillCdlabel.text = vo.LvData.SkillKill != null ? vo.LvData.SkillKill.SkillCD.ToString() +"s" : string.Empty;
		if(DataReader.skillLevelConfigList != null) {
			skillCoinLabel.text = DataReader.GetSkillLevelUpCoin (vo.SkillKillLevel + 2).ToString ();
		} else {
			skillCoinLabel.text =  string.Empty;
		}
		
		// Country is 1-based; the clamp makes 0 or out-of-range values fall back to the first or
		// last sign instead of throwing.
		jobLabel.text = Language.CountrySign[ Mathf.Clamp( vo.Country - 1, 0, Language.CountrySign.Length - 1 ) ];
		attackLabel.text = "攻击：" + vo.GetAtkData();
		attackSpeedLabel.text = "攻速：" + vo.CardsBattle.AttackTime.ToString()+"秒";
		hpLabel.text = "生命：" + vo.GetHpData();
		
		if(vo.LvData.SkillKill != null) {
			List<int> list = vo.GetSkillKillData();
			
			string Description = vo.LvData.SkillKill.Desc;
			int count = 0;
			if(list == null)
				list = new List<int>();
			// Each {n} placeholder is replaced by the n-th value wrapped in NGUI colour markup;
			// for a list [120, 3], {0} gets 120 and {1} gets 3, and any further placeholders stay
			// as written.
			foreach (int i in list)
			{
				Description = Description.Replace("{" + count.ToString() + "}",  "[32CD32]" + list[count] + "[-]");
				count ++;
			}
			skillTexinglabel.text = Description;
		} else {
			skillTexinglabel.text =  string.Empty;
		}
		
		
		if(vo.LvData.SkillCaptain != null) {
			List<int> list = vo.GetSkillCaptionData();
			if(list == null)
				list = new List<int>();

			string Description = vo.LvData.SkillCaptain.Desc;
			int count = 0;
			foreach (int i in list)
			{
				Description = Description.Replace("{" + count.ToString() + "}",  "[32CD32]" + i + "[-]");
				count ++;
			}
			skillDetailLabel1.text = Description;
		} else {
			skillDetailLabel1.text =  string.Empty;
		}
		
		if(vo.LvData.SkillVice != null) {
			List<int> list = vo.GetSkillViceData();
			if(list == null)
				list = new List<int>();
			// Up to three values go through string.Format, with 0 for each one the list lacks, so
			// a list shorter than three doesn't index out of range.
			skillDetailLabel2.text = string.Format( vo.LvData.SkillVice.Desc, list.Count<=0?0:list[0], list.Count<=1?0:list[1], list.Count<=2?0:list[2]);
		} else {
			skillDetailLabel2.text =  string.Empty;
		}

		//猫图打开的时候 图到一半
		if(CardDetailMediator.Instance.currTab == CardDetailView.Tab.Atlas) {
			myScrollBar.value = 10; 
		}
		
		// The evolve hint starts hidden and is shown if any evolve material, scanned from last to
		// first, is at or below this hero's level and isn't the role's HeadCard.
		evolveTipSp.alpha = 0;
		List<HeroConfig> materialList = UITool.FindEvolveMaterials( vo );
		if(materialList != null)
		{
			for(int i = materialList.Count - 1; i >= 0; i--)
			{
				HeroConfig hero = materialList[ i ];
				if(vo.Level >= hero.Level && UIDataManager.Instance.HeadCard != hero) {
					evolveTipSp.alpha = 1;
					break;
				}
			}
		}
	}
}
