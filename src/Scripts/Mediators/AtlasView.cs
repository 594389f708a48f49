/*
 * Shows the collected cards in a clip view, one tab per country, with a seen/total counter and a
 * fight total. The mediator supplies the full card list through dataSource and sets dataChange.
 * showItemByTab keeps only the cards whose base country equals the tab index plus one and hands
 * them to the clip view, which builds an AtlasGridItem for each cell. ShowTab skips the rebuild
 * when the tab and data are unchanged and restores the scroll position saved when the panel was
 * hidden. Clicking a cell opens the card details, or a notice for cards that are not yet released.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AtlasView : BasePanel
{
	/// <summary>
	/// The tab value plus one equals the country id matched in showItemByTab: SHUGUO shows country
	/// 1 and QUNYING shows country 4.
	/// </summary>
	public enum Tab:int
	{
		SHUGUO = 0,
		WUGUO = 1,
		WEIGUO = 2,
		
		QUNYING = 3
	}
	
	
	/// <summary>
	/// Set by the mediator when the list has been replaced; ShowTab redraws the cells and clears
	/// it.
	/// </summary>
	public bool dataChange;
	public StringDelegate onClickBtn;


    public ClipView clipView;

    private GameObject closeBtn;
	public Dictionary<Tab, UIToggle> tabToggle;
	

	
	private List<CardItemConfig> mData = new List<CardItemConfig> ();
	
	public UILabel count;
	public UILabel fighting;
	
	private Tab _curtab;
	
	/// <summary>
	/// Scroll position saved when the panel hides; ShowTab restores it when there is nothing to
	/// redraw.
	/// </summary>
	private float lastScrollValue;

	public AtlasView (GameObject go) : base (go)
	{
	}
	
	public Tab currTab {
		get {
			return _curtab;
		}
		
		set {
			_curtab = value;
			
		}

	}
	
	
	
	private UIScrollBar myscrollBar;
	private GameObject Panel;
	
	public List<CardItemConfig> dataSource {
		
		get {
			
			return mData;
		}
		
		// Setting the list redraws the current tab at once, but it does not clear dataChange.
		set {
			mData = value;
			showItemByTab (currTab);
			
			
			
		}
		
	}
	
	protected override void InitStatic ()
	{
		closeBtn = mTrans.Find ("Btn_Close").gameObject;
		count = mTrans.Find("Bag/count/Label").gameObject.GetComponent<UILabel>();
        fighting = mTrans.Find("Bag/fighting/Label").gameObject.GetComponent<UILabel>();
		
		tabToggle = new Dictionary<Tab, UIToggle> ();
		tabToggle.Add (Tab.SHUGUO, mTrans.Find("TabBtns/btn1").GetComponent<UIToggle>());
		tabToggle.Add (Tab.WUGUO, mTrans.Find("TabBtns/btn2").GetComponent<UIToggle>());
        tabToggle.Add(Tab.WEIGUO, mTrans.Find("TabBtns/btn3").GetComponent<UIToggle>());
        tabToggle.Add(Tab.QUNYING, mTrans.Find("TabBtns/btn4").GetComponent<UIToggle>());
		
		clipView = new ClipView (mTrans.Find ("Bag/ClipView").gameObject);
		clipView.createItem = CreateItem;
		clipView.Padding = new Vector2 (9,44);
		clipView.MaxPerLine =6;
		myscrollBar = mTrans.Find ("Bag/ClipView/ScrollBar").GetComponent<UIScrollBar> ();
		Panel = mTrans.Find ("Bag/ClipView/Panel").gameObject;
	}
	
	
	private BaseItem CreateItem(GameObject itemGO,object itemVO)
	{
		AtlasGridItem cardItem = new AtlasGridItem(itemGO, itemVO);
		// Cells start unselected.
		cardItem.toggleValue = false;
		return cardItem;
	}
	
	protected override void AddEvent ()
	{
		
		MouseClickEvent.Get (closeBtn).onClick = OnBtnClicked;
		
		
		UIChangeEvent.Add (tabToggle [Tab.SHUGUO], ToggleTab, Tab.SHUGUO);
		UIChangeEvent.Add (tabToggle [Tab.WUGUO], ToggleTab, Tab.WUGUO);
		UIChangeEvent.Add (tabToggle [Tab.WEIGUO], ToggleTab, Tab.WEIGUO);
		UIChangeEvent.Add (tabToggle [Tab.QUNYING], ToggleTab, Tab.QUNYING);
        clipView.onClickItem = OnClickBagItem;
		
	}
	
	
	private void OnBtnClicked (GameObject source)
	{
		if (onClickBtn != null)
        {
			onClickBtn (source.name);
		}
	}
	
	private	void OnClickBagItem(BaseItem source)
	{
        if (source.itemVO == null) return;
        CardItemConfig vo = source.itemVO as CardItemConfig;

        CardsConfig infoList = UIDataManager.Instance.GetHeroBaseConfigByName(vo.Name);

        HeroSimpleConfig simpleInfo = infoList.CardsToSimple();
        simpleInfo.Quality = vo.Quality;
        
        // Uncollected entries may carry Level 0; in that case the detail view gets level 1.
        simpleInfo.Level = vo.Level != 0 ? vo.Level : 1;

        simpleInfo.SkillKillLevel = vo.SkillKillLevel;
        simpleInfo.ZhuLingLevel = vo.ZhuLingLevel;


        HeroConfig heroInfo = simpleInfo.GetHeroConfigFromSimple(true,0);
        // IsShow 0 marks a card not yet released: a two-second floating notice replaces the detail
        // view.
        if (vo.IsShow == 0) {

            UITool.ShowFloatMsg(Localization.Get("尚未投放，敬请期待"),2f);
            return;
            
        }

		UITool.ShowCardDetail (heroInfo, CardAttributelView.Tab.Atlas);

        
	}
	private void ToggleTab (object tab)
	{
		Tab selectTab = (Tab)(int)tab;

		// Acts only for the toggle that turned on, and only when the tab actually changes; this
		// also stops the toggle set inside showItemByTab from triggering a second redraw.
		if (tabToggle [selectTab].value && this.currTab != selectTab) {


			this.moveToTop ();
			ShowTab (selectTab);
		}

	}
	
	public override void Show (bool isShow)
	{
		base.Show (isShow);
		
		if (isShow) {
			ShowTab (this.currTab);
			if (tabToggle.ContainsKey (this.currTab))
			{
				tabToggle [this.currTab].value = true;
			}
		} else {
			// Saved so that reopening the same tab without new data lands back at the old scroll
			// position.
			this.lastScrollValue = clipView.ScrollValue;
		}
	}
	private void moveToTop ()
	{
		clipView.ScrollValue = 0;
		
		
	}
	
	public void ShowTab (Tab tab)
	{
		// Same tab and no new data: keep the existing cells and restore the saved scroll.
		if (_curtab == tab && !dataChange) {
			clipView.ScrollValue = lastScrollValue;
			return;
		}
        
        Debug.Log("datachange " + dataChange);
		// currTab is updated before showItemByTab sets the tab toggle, so ToggleTab sees no
		// change.
		currTab = tab;
		
		showItemByTab (currTab);
		moveToTop ();
		dataChange = false;
		switch (tab) {
		case Tab.SHUGUO:
			break;
		case Tab.WUGUO:
			
			break;
		case Tab.WEIGUO:
			
			break;
		case Tab.QUNYING:
			
			break;
		}
	}
    private int cur = 0, total = 0;
    public double fightnum =0;
    List<CardItemConfig> currentList;

	public void showItemByTab (Tab value)
	{
        cur = total = 0;

		tabToggle [value].value = true;
		if (currentList != null)
        {
			currentList.Clear ();
		}

		currentList = new List<CardItemConfig>();

        // cur counts the cards with nonzero CardSeen, and the label shows cur/total; 12 seen out
        // of 30 cards for the country gives 12/30.
        foreach (CardItemConfig hero in mData) 
        {
            CardsConfig infoList  =  UIDataManager.Instance.GetHeroBaseConfigByName(hero.Name);

            if (infoList.BaseData.Country == ((int)value + 1)) 
            {
                currentList.Add(hero);
                if (hero.CardSeen != 0) 
                {
                    cur++;
                }
            
            }
        }
        total = currentList.Count;
       
		clipView.ResetAllItem<CardItemConfig>(currentList.ToList());
		count.text = cur.ToString()+"/"+ total.ToString() ;
        fighting.text = fightnum.ToString();
	}
	
	
	
	/// <summary>
	/// Orders only entries with the same Name, higher Quality first; every other pair compares
	/// equal.
	/// </summary>
	private int SortHeroByCountry (CardItemConfig a, CardItemConfig b)
	{
		if (a != null && b != null && a.Name == b.Name) {
			if (a.Quality > b.Quality) {
				return -1;
			} else if (a.Quality < b.Quality) {
				return 1;
			} 
			
			
		}
		return 0;
	}
}
