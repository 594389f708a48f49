/*
 * Fills and drives the detail panel for UiEmbattle.CurrentCard, so that field must point at a card
 * before the panel is filled or used. SetData_SelectCard and ShowAidHero fill the labels, sub-hero
 * icon and Spine preview from the card. Replacing opens a bag selection that is given the card ids
 * already placed. The pick returns through OnSelect_ReplaceHero, which checks the leadership
 * budget before swapping the card's BattleConfig while keeping its seat, camp and leader flag; an
 * empty pick removes the card. Finishing a leader change, replacement or removal calls Close,
 * which reopens UiEmbattle's hero list and hides this panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Spine;
using SampleClassLibrary;
using Skill.Scripts.Battle.ConfigModels;
using Skill.Scripts.Battle.Utils;

public class SetConfigManager : MonoBehaviour
{
	public UiEmbattle UiEmbattle;
	public UILabel Name;
	public UILabel Atk;
	public UILabel Hp;
	public UILabel Character;
	public UILabel LeadValue;
	public UILabel AidTip;
	public UILabel Lv;
	public UISprite FuJiangIcon;
	public HintManager HintManager;
	public GameObject TriggerChangeHero;
	public GameObject TriggerSetFuJiang;
	public GameObject TriggerSetLeader;
	public GameObject TriggerSetAttackMode;
	public SelectModeManager SelectModeManager;
	public SkeletonAnimation ModelskeAnimation;
	public Vector3 StoreCurrentCardPos;
	public int StoreCurrentCardRender;
	public GameObject CurrentModel;
	public GameObject LeaderFlag;

	/// <summary>
	/// Created lazily on the first replace and reused afterwards, with onVOChange pointing at
	/// OnSelect_ReplaceHero.
	/// </summary>
	private CardGridItem _heroGridReplace;
	private CardGridItem _heroGridFuJiang;

	void Awake()
	{

	} 

	/// <summary>
	/// Hides the Spine preview while the bag selection is open; SetData_SelectCard and ShowAidHero
	/// switch it back on.
	/// </summary>
	void OnClick_ChangeHero(GameObject ob)
	{
		ModelskeAnimation.gameObject.SetActive(false);
		OpenWindow_ReplaceHero();
	}

	void OnClick_SetAttackMode(GameObject ob)
	{
		ModelskeAnimation.gameObject.SetActive(false);
		OpenWindow_SelectAttackMode();
	}

	void OnClick_SetLeader(GameObject ob)
	{
		SetLeader();
	}

	void OpenWindow_SelectAttackMode()
	{
		SelectModeManager.Open();
	}

	/// <summary>
	/// Cancels the leader mark on every card in both rows before UiEmbattle marks the current card,
	/// so the previous leader is cleared first, then closes the panel.
	/// </summary>
	void SetLeader()
	{
		IEnumerable<CardItem> cards = GetCurrentCards();
		foreach (CardItem card in cards) {
			card.Leader_Cancel();
		}
		
		CardItem cardItem = UiEmbattle.CurrentCard.GetComponent<CardItem>();
		UiEmbattle.SetLeader(cardItem);
		Close();
	}

	/// <summary>
	/// Collects CardItem components from Row1 and then Row2 in list order; a row entry without a
	/// CardItem adds a null entry.
	/// </summary>
	IEnumerable<CardItem> GetCurrentCards()
	{
		List<CardItem> list = new List<CardItem>();
		for(int i = 0;i < UiEmbattle.Row1.List.Count;i++){
			CardItem card = UiEmbattle.Row1.List[i].GetComponent<CardItem>();
			list.Add(card);
		}

		for(int i = 0;i < UiEmbattle.Row2.List.Count;i++){
			CardItem card = UiEmbattle.Row2.List[i].GetComponent<CardItem>();
			list.Add(card);
		}
		return list;
	}

	void OpenWindow_ReplaceHero()
	{
		if (_heroGridReplace == null) {
			_heroGridReplace = new CardGridItem(gameObject, null);
			_heroGridReplace.onVOChange = OnSelect_ReplaceHero;
		}

		// Hands over the ids of every hero and sub-hero already placed in both rows, together with
		// the reusable grid item whose onVOChange receives the pick.
		UITool.OpenBagSelect(null, GetExitHero_CardId(), _heroGridReplace, BagSelectMediator.Type.SelectMajor, null);
	}

	/// <summary>
	/// A pick with itemVO set swaps heroes, a pick with a null itemVO removes the current card, and
	/// a null source does nothing and leaves the panel open.
	/// </summary>
	void OnSelect_ReplaceHero(BaseItem source)
	{
		if (source == null)	return;

		if(source.itemVO != null) {
			CardGridItem card = source as CardGridItem;

			if (card!= null) {
				BattleConfig config = new BattleConfig { hero = (card.vo), };

				// Read before ReplaceHero, which calls GetHeroMs on the card, so the outgoing
				// config is still available for the leadership update.
				BattleConfig startBattleConfig = UiEmbattle.CurrentCard.GetComponent<CardItem>().MyHerosMs;
				
				if(TryReplaceHero(config)){
					ReplaceHero(config);
					UiEmbattle.LeaderShipSet_Change(startBattleConfig,config);
				} else {
					Close();
					UiEmbattle.Hint_OverLeadership();
					return;
				}
			}
			Close();
		} else {
			Hero_Remove();
			Close();
			UiEmbattle.SetSeatsEffect();
		}
		
	}

	/// <summary>
	/// 移除卡牌
	/// </summary>
	void Hero_Remove()
	{
		ClearIconInfo();
		GameObject removedC = UiEmbattle.CurrentCard;
		BattleConfig config = removedC.GetComponent<CardItem>().MyHerosMs;
		// Leadership and the team store are updated from the config read off the card before the
		// card goes back to the pool. CurrentCard is cleared so later calls do not touch the
		// pooled object.
		UiEmbattle.LeaderShipSet_Sub(config);
		UiEmbattle.Row1.Remove(removedC);
		UiEmbattle.Row2.Remove(removedC);
		UiEmbattle.RemoveHero_InStoreTeam(config);
		UiEmbattle.CurrentCard = null;
		Breed.Instance().Get("CardItem").Unspawn(removedC);
	}

	void ClearIconInfo()
	{

	}

	/// <summary>
	/// Walks Row1 and then Row2, adding each main hero's CardId followed by its sub-hero's id only
	/// when the sub-hero exists with a non-empty CardId. Example: A with sub B in Row1 and C
	/// without a sub in Row2 gives [A, B, C]. Duplicates are kept.
	/// </summary>
	List<string> GetExitHero_CardId()
	{
		List<string> list = new List<string>();
		List<GameObject> list1 = UiEmbattle.Row1.List;
		List<GameObject> list2 = UiEmbattle.Row2.List;

		for (int i = 0;i < list1.Count;i++)
		{
			BattleConfig manager = list1[i].GetComponent<CardItem>().MyHerosMs;
			list.Add(manager.hero.CardId);
			if (manager.subHero != null && !string.IsNullOrEmpty(manager.subHero.CardId)) {
				list.Add(manager.subHero.CardId);
			}
		}

		for (int i = 0; i < list2.Count; i++)
		{
			BattleConfig manager = list2[i].GetComponent<CardItem>().MyHerosMs;
			list.Add(manager.hero.CardId);
			if (manager.subHero != null && !string.IsNullOrEmpty(manager.subHero.CardId)) {
				list.Add(manager.subHero.CardId);
			}
		}
		return list;
	}

	/// <summary>
	/// LeaderFlag follows the main hero's Type rather than the card's Isleader flag: Type 1 shows
	/// it, and any other value hides it.
	/// </summary>
	void CheckLeader(BattleConfig config)
	{
		if (config.hero.Type == 1) {
			LeaderFlag.SetActive(true);
		} else {
			LeaderFlag.SetActive(false);
		}
	}

	/// <summary>
	/// Same walk as GetExitHero_CardId, but collects _id values instead of CardId.
	/// </summary>
	List<string> GetExitHero_id()
	{
		List<string> list = new List<string>();
		List<GameObject> list1 = UiEmbattle.Row1.List;
		List<GameObject> list2 = UiEmbattle.Row2.List;

		for (int i = 0; i < list1.Count; i++)
		{
			BattleConfig manager = list1[i].GetComponent<CardItem>().MyHerosMs;
			list.Add(manager.hero._id);
			if (manager.subHero != null && !string.IsNullOrEmpty(manager.subHero._id)) {
				list.Add(manager.subHero._id);
			}
		}
		
		for (int i = 0; i < list2.Count; i++)
		{
			BattleConfig manager = list2[i].GetComponent<CardItem>().MyHerosMs;
			list.Add(manager.hero._id);
			if (manager.subHero != null && !string.IsNullOrEmpty(manager.subHero._id)) {
				list.Add(manager.subHero._id);
			}
		}
		return list;
	}

	/// <summary>
	/// Maps Character values 0, 1 and 2 to their labels; any other value falls back to the case-0
	/// label.
	/// </summary>
	string GetCharecter(int i)
	{
		int num = i;
		switch (num)
		{
		case 0:
			return "战士";
		case 1:
			return "射手";
		case 2:
			return "法师";
		}
		return "战士";
	}

	/// <summary>
	/// Toggles all four action triggers together; ShowAidHero turns them off and then re-enables
	/// only the attack-mode trigger.
	/// </summary>
	void SetButtonActivate(bool b)
	{
		TriggerChangeHero.gameObject.SetActive(b);
		TriggerSetAttackMode.gameObject.SetActive(b);
		TriggerSetFuJiang.gameObject.SetActive(b);
		TriggerSetLeader.gameObject.SetActive(b);
	}

	/// <summary>
	/// Works out the leadership total as if the current card's hero were swapped: current minus the
	/// old hero's leadership plus the candidate's. Example: current 30, total 40, old 8, candidate
	/// 15 gives 37, which is allowed; a candidate of 20 gives 42 &gt; 40, which is rejected.
	/// Landing exactly on the total is allowed.
	/// </summary>
	bool TryReplaceHero(BattleConfig config)
	{
		BattleConfig startBattleConfig = UiEmbattle.CurrentCard.GetComponent<CardItem>().MyHerosMs;
		int current, 
			start, 
			target, 
			totel,
			newLeadShip;

		int startLShip = startBattleConfig.hero.LvData.Leadership;
		start = Convert.ToInt32(startLShip.ToString());
		target = Convert.ToInt32(config.hero.LvData.Leadership.ToString());

		current = UiEmbattle.LeadShipCurrent;
		totel = UiEmbattle.LeadShipTotal;
		
		newLeadShip = current - start + target;
		
		if (newLeadShip > totel) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// The card data is updated first so the sub-hero icon is drawn from the new config.
	/// </summary>
	void ReplaceHero(BattleConfig config)
	{ 
		RestInfo(config);
		HeroSetFuJiangIcon(config);
		FinishClose_SelectHero();
	}

	/// <summary>
	/// Draws the chosen hero on the sub-hero icon and, when a card is selected, assigns that hero
	/// as subHero on the config the card holds.
	/// </summary>
	void GetFuJiang(BattleConfig config)
	{
		UITool.SetCardIcon(FuJiangIcon, null, config.hero.Name, config.hero.LvData.Quality);

		if (UiEmbattle.CurrentCard) {
			CardItem c = UiEmbattle.CurrentCard.GetComponent<CardItem>();
			BattleConfig staticConfig = c.MyHerosMs;
			staticConfig.subHero = config.hero;
		}
		
		FinishClose_SelectFuJiang();
	}

	void ReplaceHeroModel(BattleConfig config)
	{
		ResManager.Instance.GetRes(Config.GetHeroPath(config.hero.CardId), LoadRes);
	}

	void LoadRes(ResLoader data)
	{
	}

	/// <summary>
	/// Swaps the card's config while keeping what belongs to the slot. Seat, camp (hero.Type) and
	/// leader flag are read before GetHeroMs and written back after it, so the incoming hero takes
	/// the slot's Type, and the config's seat is synced. The team store is updated first, while
	/// MyHerosMs still holds the outgoing config.
	/// </summary>
	void RestInfo(BattleConfig config)
 	{
	 	CardItem c = UiEmbattle.CurrentCard.GetComponent<CardItem>();
		//更换队伍信息
		ReplaceInStoreTeam(c.MyHerosMs, config);
		int seat = c.MyHeroSeat;
		int camp = c.MyHerosMs.hero.Type;
		bool isLeader = c.Isleader; 
		c.GetHeroMs(config);
		c.MyHeroSeat = seat;
		c.MyHerosMs.hero.Type = camp;
		c.Isleader = isLeader;
		c.MyHerosMs.seat = seat;
	}

	void ReplaceInStoreTeam(BattleConfig source, BattleConfig target)
	{
		UiEmbattle.ReplaceHero_InStoreTeam(source, target);
	}

	void SetModle(SkeletonDataAsset skeletonDataAsset)
	{
	}

	/// <summary>
	/// Takes the Spine skeleton data from the card's MyModle, falling back to HeroManager.MyModel
	/// when that has none. It then clears and resets the preview so it rebuilds from that data and
	/// loops the Idle animation on track 0.
	/// </summary>
	void ShowSpecialModel(GameObject target)
	{
		target.layer = 11;
		SkeletonDataAsset skeletonDataAsset = target.GetComponent<CardItem>().MyModle.GetComponent<SkeletonAnimation>().skeletonDataAsset;
		if (!skeletonDataAsset) {
			skeletonDataAsset = target.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;
		}

		ModelskeAnimation.skeletonDataAsset = skeletonDataAsset;
		ModelskeAnimation.skeletonDataAsset.Clear();
		ModelskeAnimation.Reset();
		ModelskeAnimation.state.SetAnimation(0, "Idle", true);
		target.layer = 11;
	}

	/// <summary>
	/// Attack and HP grow linearly with level: Attack = CardsBattle.Attack + Level × AttackTime and
	/// HP = CardsBattle.Life + Level × LvData.LifeInit. Example: Attack 100, AttackTime 5 and Level
	/// 10 give 150.
	/// </summary>
	void SetLabel(BattleConfig config)
	{
		Lv.text = config.hero.Level.ToString();
		LeadValue.text = config.hero.LvData.Leadership.ToString();
		Atk.text = (config.hero.CardsBattle.Attack + config.hero.Level * config.hero.CardsBattle.AttackTime).ToString();
		Hp.text = (config.hero.CardsBattle.Life + config.hero.Level * config.hero.LvData.LifeInit).ToString();
		Name.text = config.hero.EnglishName;
		string charecter = GetCharecter(config.hero.Character);
		Character.text = charecter;
		// AidTip shows only for hero.Type -1.
		if (config.hero.Type == -1) {
			AidTip.gameObject.SetActive(true);
		} else {
			AidTip.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the sprite when there is no sub-hero or its CardId is empty, so the previous card's
	/// icon does not linger.
	/// </summary>
	void HeroSetFuJiangIcon(BattleConfig config)
	{
		if (config.subHero != null && !string.IsNullOrEmpty(config.subHero.CardId)) {
			UITool.SetCardIcon(FuJiangIcon, null, config.subHero.Name, config.subHero.LvData.Quality);
		} else {
			FuJiangIcon.spriteName = string.Empty;
		}
	}

	public void Close()//卡牌选择界面
	{
		UiEmbattle.Heros_Open();
		gameObject.SetActive(false);
	}


	/// <summary>
	/// The model comes from UiEmbattle.CurrentCard, not from the config passed in, so CurrentCard
	/// must already be the card this config belongs to.
	/// </summary>
	public void SetData_SelectCard(BattleConfig config)
	{
		SetButtonActivate(true);
		ModelskeAnimation.gameObject.SetActive(true);
		HeroSetFuJiangIcon(config);
		GameObject target = UiEmbattle.CurrentCard;//将要被Set的卡
		ShowSpecialModel(target);
		CheckLeader(config);
		SetLabel(config);
	}

	/// <summary>
	/// View for an aid hero: labels and model are shown and only the attack-mode trigger stays
	/// available; the sub-hero icon and leader flag are not refreshed.
	/// </summary>
	public void ShowAidHero(BattleConfig config)
	{
		SetLabel(config);
		ModelskeAnimation.gameObject.SetActive(true);
		GameObject target = UiEmbattle.CurrentCard;//将要被Set的卡
		ShowSpecialModel(target);
		SetButtonActivate(false);
		TriggerSetAttackMode.gameObject.SetActive(true);

	}

	public void SetData_DefaultCard(BattleConfig config)//buffer中卡牌的展示
	{
		HeroSetFuJiangIcon(config);
	}

	public void FinishClose_SelectAttackMode()
	{
		
		Close();
	}

	public void FinishClose_SelectHero()
	{

	}

	public void FinishClose_SelectFuJiang()
	{

	}
}
