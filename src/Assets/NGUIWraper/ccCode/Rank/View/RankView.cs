/*
 * Hosts three ranking tabs, each a sub-view under Tab with a matching toggle under TabBtn. ShowTab
 * hides every sub-view and shows the chosen one, and both toggles and Show(true) go through it.
 * currTab remembers the last tab and starts as Fight. SetMyInfo fills the player's own row on each
 * tab from UIDataManager, and it runs again when the guild lookup started in InitStatic returns.
 */
using System.Collections.Generic;

using Game;
using Game.Data;
using UnityEngine;

#pragma warning disable 618

public class RankView : BasePanel 
{      
	public StringDelegate onClickBtn;
	
	public GameObject CloseBtn;
	
	public LevelRankView levelRank;
	
	public FightRankView fightRank;
	
	public ArenaRankView arenaRank;
	
	public Dictionary<Tab, UIToggle> tabToggle;
	
	public enum Tab
	{
		Fight,
		Level,
		Arena,
	}
	
	public Tab currTab { get; set;}
	 
	public RankView(GameObject go) : base(go) { }
	
	protected override void InitStatic()
	{
		tabToggle = new Dictionary<Tab, UIToggle>();
		
		tabToggle.Add(Tab.Fight, mTrans.Find("TabBtn/Fight").GetComponent<UIToggle>());
		tabToggle.Add(Tab.Level, mTrans.Find("TabBtn/Level").GetComponent<UIToggle>());
		tabToggle.Add(Tab.Arena, mTrans.Find("TabBtn/Arena").GetComponent<UIToggle>());
		
		CloseBtn = mTrans.Find("Btn_Close").gameObject;
		
		GameObject go = mTrans.Find("Tab/Fight").gameObject;		
		fightRank = new FightRankView(go);
		
		go = mTrans.Find("Tab/Level").gameObject;		
		levelRank = new LevelRankView(go);
		
		go = mTrans.Find("Tab/Arena").gameObject;
		arenaRank = new ArenaRankView(go);

		//从服务器获取帮派
		if(UIDataManager.Instance.sociatyConfig == null)
		{
			// Queried only when no guild is cached. A reply without CreaterId is stored as null,
			// meaning no guild, and the own rows are refreshed when it arrives.
			Cmds1.GetMySociaty(data => {
				UIDataManager.Instance.sociatyConfig = data.CreaterId == null ? null : data;
				SetMyInfo();
			});
		}
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
		
		UIChangeEvent.Add(tabToggle[Tab.Fight], ToggleTab, Tab.Fight);
		UIChangeEvent.Add(tabToggle[Tab.Level], ToggleTab, Tab.Level);
		UIChangeEvent.Add(tabToggle[Tab.Arena], ToggleTab, Tab.Arena);
	}
	
	void OnBtnClicked(GameObject source)
	{
		if(onClickBtn != null)
			onClickBtn(source.name);
	}
	
	void ToggleTab(object tab)
	{
		Tab rankTab = (Tab)tab;
		// Only a toggle turning on switches the tab.
		if (tabToggle[rankTab].value)
			ShowTab(rankTab);
	}
	
	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if(isShow)
		{
            
            ShowTab(currTab);
			
			// Keeps the toggle row in step with currTab.
			if (tabToggle.ContainsKey(currTab))
				tabToggle[currTab].value = true;
			
			SetMyInfo();
		}
	}
	
	void SetMyInfo()
	{
		// Without a cached guild, the name shows as 无.
		string guildName = UIDataManager.Instance.sociatyConfig == null ? "无" : UIDataManager.Instance.sociatyConfig.Name;
		double fight = UIDataManager.Instance.GetMyFighting();
		
		fightRank.myRank.SetFight(fight);
		fightRank.myRank.SetRankingInfo(UIDataManager.Instance.role.Nick, guildName, UIDataManager.Instance.role.RoleInfo.Level, UIDataManager.Instance.HeadCard);
		
		levelRank.myRank.SetFight(fight);
		levelRank.myRank.SetRankingInfo(UIDataManager.Instance.role.Nick, guildName, UIDataManager.Instance.role.RoleInfo.Level, UIDataManager.Instance.HeadCard);

		// The arena row gets no fight value here, because ArenaRankView sets its arena lineup
		// fighting power on show.
		arenaRank.myRank.SetRankingInfo(UIDataManager.Instance.role.Nick, guildName, UIDataManager.Instance.role.RoleInfo.Level, UIDataManager.Instance.HeadCard);
	}
	
	public void ShowTab(Tab tab)
	{
		currTab = tab;
		
		levelRank.Show(false);
		fightRank.Show(false);
		arenaRank.Show(false);
		
		switch (tab)
		{
		case Tab.Fight:
			fightRank.Show(true);
			break;
		case Tab.Level:
			levelRank.Show(true);
			break;
		case Tab.Arena:
			arenaRank.Show(true);
			break;
		}
	}
}
