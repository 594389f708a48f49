/*
 * Shows a hero card's equipment page: six equipment slots, a star row, a Spine model that plays a
 * random action with a speech bubble when clicked, and buttons for one-click equip and card
 * recycling. SetVO fills each slot through CardEquipGrid.SetVO, which works out a tipsType per
 * slot. Slots with type 1 or 2 are gathered into keyEquipGridList, which OnKeyEquipBtnClicked
 * turns into one EquipmentChangeS request. The server reply updates equipment owners in
 * EquipmentChangeSBack before the bag view refreshes. The hero model loads asynchronously and
 * HeroResLoaded applies it only if the same card is still shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using SoundConfig;
using Spine.Unity;
using Spine;

public class CardEquipemtView : BaseView {
	/// <summary>
	/// Must be set from outside before a slot is clicked, since OnClickEquipGrid switches its left
	/// tab.
	/// </summary>
	public CardAttributelView partentView;
	/// <summary>
	/// Receives the clicked button's GameObject name.
	/// </summary>
	public StringDelegate onClickBtn;
	
	public GameObject Btn_Attribute;
	public UISprite Btn_AttributeSp;
	public GameObject model;           //模型
	public SkeletonAnimation modelAnim; //模型的动画
	private int CurrentAniIndex;       //当前的动画索引
	private GameObject keyEquipBtn;
	private GameObject recoverBtn;

	private List<UISprite> star;
	
	private CardAttributelView.Tab currTab;
	
	public UILabel talkLab;             //计时器显示文本
	public GameObject taleObj;          //对话
	private string[] heroTalks;         //武将对话

	public CardEquipBagView equipBag;   //装备背包

	private List<CardEquipGrid> equipGridList;	//装备条目
	/// <summary>
	/// One equipment slot. SetVO sets tipsType: 0 no hint, 1 empty slot with wearable gear, 2 a
	/// stronger piece exists, 3 the worn piece can evolve, 4 evolve materials can be got (shown as
	/// text, not the tip icon); 2 to 4 are only checked for heroes with OnZhen above 0.
	/// </summary>
	public class CardEquipGrid:BaseView{
		public List<EquipmentBag> canUseList;//可穿戴的装备列表
		public EquipmentType type;
		public bool isLock;
		/// <summary>
		/// Indexed by the slot index, so only slots 0 to 5 have a star label.
		/// </summary>
		private string[] unLockStar=new string[]{"3","3","3.5","4","3.5","4"};
		public string lockTips;
		public EquipmentBag vo;
		public HeroConfig hero;
		public int tipsType;

		private UILabel detailLabel;
		private UILabel lockLabel;
		private UISprite detailBg;
		private UISprite iconSprite;
		private UISprite addSprite;
		private UISprite typeSprite;
		private UISprite tipsSprite;
		private UISprite iconBg;
		private Collider collider;
		private int index;
		/// <summary>
		/// Reads lockLabel, which only InitStatic assigns, so InitStatic must have run by this
		/// point.
		/// </summary>
		public CardEquipGrid(GameObject go,int index):base(go){
			this.index=index;
			canUseList=new List<EquipmentBag>();
			collider=mTrans.GetComponent<Collider>();
			lockLabel.text=string.Format(Localization.Get("{0}星开启"),unLockStar[index]);
			lockTips=string.Format(Localization.Get("开启装备栏"),unLockStar[index]);
		}
		
		protected override void InitStatic(){
			iconSprite=mTrans.Find("Icon").GetComponent<UISprite>();
			iconBg=mTrans.Find("IconBg").GetComponent<UISprite>();
			addSprite=mTrans.Find("SpriteAdd").GetComponent<UISprite>();
			typeSprite=mTrans.Find("SpriteType").GetComponent<UISprite>();
			tipsSprite=mTrans.Find("TipSp").GetComponent<UISprite>();
			tipsSprite.alpha=0;
			detailLabel=mTrans.Find("Detail").GetComponent<UILabel>();
			detailBg=detailLabel.cachedTransform.Find("LabelBg").GetComponent<UISprite>();
			lockLabel=mTrans.Find("Lock").GetComponent<UILabel>();
		}
		
		/// <summary>
		/// Locked or atlas slots show only the type sprite and keep their old vo, hero and
		/// canUseList; atlas mode also disables the collider so the slot can't be clicked.
		/// </summary>
		public void SetVO(bool isLock,EquipmentBag vo,HeroConfig hero,bool isAtlas=false){
			collider.enabled=!isAtlas;
			this.isLock=isLock;
			tipsType=0;
			detailLabel.text=string.Empty;
			tipsSprite.alpha=0;
			if(isLock||isAtlas){
				iconSprite.alpha=0;
				iconBg.alpha=0;
				addSprite.alpha=0;
				lockLabel.alpha=isLock?1:0;
				typeSprite.alpha=1;
				detailBg.alpha=0;
			}
			else{
				this.vo=vo;
				this.hero=hero;
				canUseList.Clear();
				// The comparison below treats canUseList[0] as the candidate to beat, so it relies
				// on this sort putting the strongest piece first.
				canUseList.AddRange(UIDataManager.Instance.GetCanWearEquipList(hero,type));
				bool canUse=canUseList.Count>0;
				if(canUse)
					canUseList.Sort(DataSort.SortEquipByForce);
				
				if(vo!=null){
					if(hero.OnZhen>0){
						if(UIDataManager.Instance.EquipCanEvoLe(vo)){
							tipsType=3;
						}
						else if(UIDataManager.Instance.EquipCanGetEvoLeMaterial(vo)){
							tipsType=4;
							detailLabel.text=Localization.Get("待进化");
						}
						else if(canUse&&vo.GetEquipmentConfig().Force<canUseList[0].GetEquipmentConfig().Force)
							tipsType=2;
					}
					// Putting the worn piece first shifts the best candidate to index 1, which is
					// why OnKeyEquipBtnClicked takes canUseList[1] for type 2 and canUseList[0]
					// for type 1.
					canUseList.Insert(0,vo);
					EquipmentConfig e=vo.GetEquipmentConfig();
					UITool.SetEquipIcon(iconSprite,iconBg,e);

					addSprite.alpha=0;
					typeSprite.alpha=0;
					lockLabel.alpha=0;
				}
				else{
					tipsType=canUse?1:0;
					iconSprite.alpha=0;
					iconBg.alpha=0;
					addSprite.alpha=1;
					typeSprite.alpha=1;
					lockLabel.alpha=0;
				}
				// The background only appears when a detail text was set, which here happens only
				// for tipsType 4.
				detailBg.alpha=string.IsNullOrEmpty(detailLabel.text)?0:1;
				if(hero.OnZhen>0)
					tipsSprite.alpha=tipsType>0&&tipsType!=4?1:0;
			}
		}
	}
	private EquipmentConfig vo;					//vo数据
	
	private CardEquipGrid focusEquipGrid;
	private HeroConfig cardVO;
	private List<CardEquipGrid> keyEquipGridList=new List<CardEquipGrid>();
	private int quality;

	public CardEquipemtView (GameObject go) : base (go) {
		
	}
	
	protected override void InitStatic () {
		Btn_Attribute = mTrans.Find ("Btn/Btn_Attribute").gameObject;
		Btn_AttributeSp = Btn_Attribute.GetComponent<UISprite> ();
		keyEquipBtn=mTrans.Find("Btn/Btn_KeyEquip").gameObject;
		recoverBtn=mTrans.Find("Btn/Btn_Recover").gameObject;
		//模型
		model = mTrans.Find ("Model").gameObject;
		//模型的点击事件
		MouseClickEvent.Get (mTrans.Find ("Model/ModelClick").gameObject, 1f).onClick = OnClickModel;
		//模型动画
		modelAnim = model.GetComponent<SkeletonAnimation>();
		
		star=new List<UISprite>();
		// Star0 to Star4; SetVO only changes indexes 1 to 4, so Star0 keeps its prefab sprite.
		for(int i=0;i<5;i++){
			star.Add (mTrans.Find("HeroInfo/Starts/Star"+i).GetComponent<UISprite>());
		}
		taleObj=mTrans.Find("Talk").gameObject;
		taleObj.SetActive(false);
		talkLab = mTrans.Find ("Talk/Label").GetComponent<UILabel> ();
		equipGridList=new List<CardEquipGrid>();
		// Slot i gets EquipmentType i and the object "Item"+i, whose name OnClickEquipGrid parses
		// back into the index.
		for(int i=0,max=6;i<max;i++){
			CardEquipGrid equip=new CardEquipGrid(mTrans.Find("EquipGrid/Item"+i).gameObject,i);
			equip.type=(EquipmentType)i;
			MouseClickEvent.Get(equip.cachedGO,1f).onClick=OnClickEquipGrid;
			equipGridList.Add(equip);
		}
		equipBag=new CardEquipBagView(mTrans.Find("EquipBag").gameObject);
		equipBag.partent=this;
	}

	protected override void AddEvent(){
		MouseClickEvent.Get (Btn_Attribute, 1f).onClick = OnBtnClicked;
		MouseClickEvent.Get(keyEquipBtn,1f).onClick=OnKeyEquipBtnClicked;
		MouseClickEvent.Get(recoverBtn,1f).onClick=OnrecoverBtnClicked;
	}

	/// <summary>
	/// Sends one request holding one equipment id per queued slot, with a loading mask shown until
	/// the reply arrives.
	/// </summary>
	private void OnKeyEquipBtnClicked(GameObject source){
		if(keyEquipGridList.Count>0){
			EquipmentChangeS send=new EquipmentChangeS();
			send.HeroId=cardVO._id;
			send.EquipmentIds=new List<string>();
			for(int i=0,max=keyEquipGridList.Count;i<max;i++){
				CardEquipGrid grid=keyEquipGridList[i];
				switch(grid.tipsType){
				case 1:
					send.EquipmentIds.Add(grid.canUseList[0].Id);
					break;
				case 2:
					send.EquipmentIds.Add(grid.canUseList[1].Id);
					break;
				}
			}
			UITool.ShowLoading(true,true);
			// On reply: hide the mask, apply owner changes locally, then refresh the bag view.
			Cmds1.EquipmentChangeS(send,(EquipmentChangeSBack data)=>{
				UITool.ShowLoading(false,true);
				EquipmentChangeSBack(data);
				equipBag.UpdateInfo();
			});
		}
		//点击一键穿戴
		else{
			UITool.ShowFloatMsg(Localization.Get("无可一键穿戴的装备"),2);
		}
	}
	
	//回收卡牌
	private void OnrecoverBtnClicked(GameObject source){
		//封地未开启
		if(UIDataManager.Instance.role.RoleInfo.Level<10){
			UITool.ShowFloatMsg(Localization.Get("10级开放此功能"), 2);
			return;
		}
		//被上阵的武将
		if(cardVO.OnZhen>0){
			UITool.ShowFloatMsg(Localization.Get("援助武将和已上阵武将\n不可回收，请先更换！"), 2);
		}
		//头像卡牌
		else if(UIDataManager.Instance.HeadCard._id==cardVO._id){
			UITool.ShowFloatMsg(Localization.Get("头像卡牌不可回收，请先更换！"), 2);
		}
		//被收藏的卡牌
		else if(cardVO.Locked){
			UITool.ShowFloatMsg(Localization.Get("卡牌已被收藏不可回收，\n请先更换或者取消收藏！"), 2);
		}else{
			MsgBox.Instance.Show(EnterRefrashBtn, "", Localization.Get("卡牌一旦回收[ff0000]不可再用[-]\n回收规则：\n1、回收卡牌可提升图鉴总战力，图鉴总战力可提升封地等级\n2、卡牌战力来源于卡牌等级，技能等级，注灵等级\n3、相同的卡牌可多次回收，但只保留最高战力卡牌"), Localization.Get("确定"), Localization.Get("取消"), true);
		}
		
	}
	
	//确定回收
	private void EnterRefrashBtn(bool isClick){
		// A cancelled confirmation does nothing.
		if(isClick){
			UITool.ShowLoading(true,true);
			Cmds1.HandleCallbackCards(cardVO._id, (RewardConfig data)=>{
				UIDataManager.Instance.AddRewardData(data,false,true);
				UITool.ShowLoading(false,true);
				//卸下背包和装备栏
				UIDataManager.Instance.role.BackEquipment(cardVO);
				//从背包移除
				UIDataManager.Instance.Bag.Remove(cardVO);
				//被回收过的卡牌，更换图鉴
				if(UIDataManager.Instance.cardCollectConfig.Count>0){
					AtlasMediator.Instance.needFresh=true;
					UIDataManager.Instance.cardCollectConfig[data.HeroCard.Name]=data.HeroCard;
				}
				CardsConfig conf=UIDataManager.Instance.GetHeroBaseConfigByName(data.HeroCard.Name);
				Facade.Instance.SendNotification("OPEN_ATLAS_VIEW",conf.BaseData.Country-1);
				FengFieldData.Instance.myRoleFiefConfig=null;
			});
		}
	}
	
	//更换装备回收错
	private void EquipmentChangeSBack(EquipmentChangeSBack data){
		// Old pieces lose their owner and new ones point to this card; ids not found in
		// AllEquipment are skipped. The card's slot map is then replaced with UseEquipment.
		if(data.OldEquipment!=null&&data.OldEquipment.Count>0){
			for (int i = 0, max = data.OldEquipment.Count; i < max; i++) {
				EquipmentBag equip=UIDataManager.Instance.role.AllEquipment.Find(a=>a.Id==data.OldEquipment[i].Id);
				if(equip!=null)
					equip.UserCard=null;
			}
		}
		if(data.NewEquipment!=null&&data.NewEquipment.Count>0){
			for (int i = 0, max = data.NewEquipment.Count; i < max; i++) {
				EquipmentBag equip=UIDataManager.Instance.role.AllEquipment.Find(a=>a.Id==data.NewEquipment[i].Id);
				if(equip!=null)
					equip.UserCard=cardVO;
			}
		}
		cardVO.UpdateEquipment(data.UseEquipment);
	}
	
	private void OnBtnClicked (GameObject source) {
		if (onClickBtn != null)
			onClickBtn (source.name);
	}
	
	//点击装备栏
	private void OnClickEquipGrid (GameObject source) {
		// For "Item3", Substring(4) gives "3".
		int index=int.Parse(source.name.Substring(4));
		focusEquipGrid=equipGridList[index];
		if(focusEquipGrid.isLock){
			UITool.ShowFloatMsg(focusEquipGrid.lockTips,2);
			return;
		}
		equipBag.SetVO(cardVO,focusEquipGrid);
		partentView.ShowLeftTab(CardAttributelView.LeftTab.Equipment);
		NewGuildManager.Instance.removeGuild(cachedGO, true);
	}
	
	//点击角色模型
	private void OnClickModel (GameObject source) {
		
		//注册点击武将后执行的动画
		CurrentAniIndex = GetRandomValue (CurrentAniIndex);

		modelAnim.skeleton.SetSlotsToSetupPose();
		// Indexes 0, 1 and 3 play once and queue a looping Idle; index 2 loops Walk until the next
		// click.
		switch (CurrentAniIndex) {
			case 0:
				modelAnim.state.SetAnimation (0,"Attack",false);
				modelAnim.state.AddAnimation (0,"Idle",true,0);
				break;
			case 1:
				modelAnim.state.SetAnimation (0,"Skill",false);
				modelAnim.state.AddAnimation (0,"Idle",true,0);
				break;
			case 2:
				modelAnim.state.SetAnimation (0,"Walk",true);
				break;
			case 3:
				modelAnim.state.SetAnimation (0,"Win",false);
				modelAnim.state.AddAnimation (0,"Idle",true,0);
				break;
		}
		
		//执行计时器方法，结束后把二点脱关掉
		taleObj.SetActive (true);

		//从对话中随机选择一句显示
		int ID = UnityEngine.Random.Range (0, heroTalks.Length - 1);
		talkLab.text = heroTalks[ID];
		// Hides the bubble three seconds after this click.
		LeanTween.delayedCall (3, delegate(object hideTalk) {
			taleObj.SetActive (false);
		});
	}
	
	//随机出一个和之前不一样的值
	private int GetRandomValue (int currenIndex) {
		//如果两者相同就在从随机数中选一个
		int newIndex = UnityEngine.Random.Range (0,4);
		if (currenIndex == newIndex) {
			return GetRandomValue (currenIndex);
		}
		return newIndex;
	}
	
	//动画播放的回掉
	private void HeroResLoaded (ResLoader data) {
		// Skips a failed load or a model already named for this card; the prefab comes from the
		// bundle's mainAsset for WWW loads, otherwise from the loaded object.
		if (!data.loadError && model.name != "Hero_" + cardVO.CardId) {
			GameObject obj;
			if(data.resType==ResLoader.RESTYPE.WWW){
				obj = (GameObject)data.www.assetBundle.mainAsset;
			}
			else{
				obj=data.gameObj;
			}
			// Fills HeroManager's skeleton reference from the child "Model" when it is missing.
			if(obj.GetComponent<HeroManager>().MySkeletonAnimation == null){
				obj.GetComponent<HeroManager>().MySkeletonAnimation = obj.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
			}
			SkeletonDataAsset modelData = obj.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
			modelAnim.skeletonDataAsset = modelData;
			// The shared model takes the loaded skeleton data and rebuilds from it; the mix times
			// and Idle loop are set afterwards on the state built by Reset.
			modelAnim.skeletonDataAsset.Clear();
			modelAnim.Reset();
			modelAnim.state.Data.SetMix ("Attack","Idle",0.5f);
			modelAnim.state.Data.SetMix ("Walk","Idle",0.5f);
			modelAnim.state.Data.SetMix ("Skill","Idle",0.35f);
			modelAnim.state.Data.SetMix ("Attack","Walk",0.2f);
			modelAnim.state.SetAnimation(0,"Idle",true);
			// This name is what SetVO and the check above compare to avoid reloading the same
			// hero.
			model.name="Hero_"+cardVO.CardId;
			model.SetActive(true);
			
			float x=cardVO.CardId=="40125"?121:190;
			model.transform.localPosition=new Vector3(x,model.transform.localPosition.y,0);
		}
	}
		
	//设置详情
	public void SetVO (HeroConfig vo,bool isAtlas=false) {
		cardVO=vo;
		quality=cardVO.LvData.Quality;
		keyEquipBtn.SetActive(!isAtlas);
		recoverBtn.SetActive(!isAtlas);

		if(Config.GetIsFirstCardName(vo.Name)&&quality==4){
			quality=5;
		}
		
		keyEquipGridList.Clear();
		for(int i=0,max=6;i<max;i++){
			EquipmentType type=(EquipmentType)i;
			EquipmentBag ebag=null;
			if(vo.UseEquipment!=null&&vo.UseEquipment.ContainsKey(type)){
				ebag=vo.UseEquipment[type];
			}
			// Example: EquipmentCount 3 and MaxEquipmentCount 5 give usable slots 0 to 2, locked
			// slots 3 and 4, and a hidden slot 5.
			bool _lock=i>=cardVO.LvData.EquipmentCount;
			CardEquipGrid grid=equipGridList[i];
			grid.SetVO(_lock,ebag,vo,isAtlas);
			grid.Show(i<cardVO.LvData.MaxEquipmentCount);
			// In atlas mode tipsType stays 0, so the one-click list stays empty.
			if(grid.show&&!grid.isLock){
				if(grid.tipsType==1||grid.tipsType==2){
					keyEquipGridList.Add(grid);
				}
			}
		}
		
		if (model.name != "Hero_" + vo.CardId) {
			model.SetActive(false);
			string cardId = vo.CardId;
			// The captured cardId lets a late load for a previously shown card be dropped.
			ResManager.Instance.getHeorRes(cardId, (ResLoader data) => { if (cardVO != null && cardVO.CardId == cardId) HeroResLoaded(data); });
		} else {
			model.SetActive(true);
		}
		
		// Two quality steps per star: quality 4 gives starNum 2, so index 1 is full and index 2
		// half (even quality); quality 5 gives starNum 3 with indexes 1 and 2 full. Stars past the
		// current level up to maxNum are greyed, the rest blank.
		int starNum=(quality+1)/2;
		int maxNum=(vo.MaxQuality+1)/2;
		for(int i=1;i<5;i++){
			if(i<starNum)
				star[i].spriteName="star1";
			else if(i==starNum&&quality%2==0)
				star[i].spriteName="star0";
			else if(i<maxNum)
				star[i].spriteName="stardesat";
			else
				star[i].spriteName="";
		}
		string talk=vo.BaseData.HeroQuotations;
		// Quotations are stored in one string separated by backslashes.
		heroTalks=talk.Split(new char[]{'\\'});
	}	
}
