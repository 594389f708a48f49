/*
 * Shows a scrollable two-column grid of card fragments, with a sort button and a shared popup that
 * lists where fragments can be obtained. Setting dataSource stores the list and re-sorts it with
 * the current sort type. DebrisCardSort sorts a copy, pins the 万能碎片 entry first and rebuilds the
 * grid. The sort popup calls back into DebrisCardSort with the chosen type. Clicking an item opens
 * card details, and scrollToTop decides whether the next Show resets the scroll position or only
 * refreshes the grid.
 */
using System.Collections.Generic;

using UnityEngine;

public class PartCardView:BaseView
{
	public StringDelegate onClickBtn;
	public ClipView clipView;
	private  List<FragmentConfig> mData;
	/// <summary>
	/// Both branches re-sort, so assigning the same list again still rebuilds the grid.
	/// </summary>
	public List<FragmentConfig> dataSource 
	{
		set 
		{ 
			if(mData!=value)
			{
				mData=value;
				DebrisCardSort(currSortType);
			}
			else{
				DebrisCardSort(currSortType);
			}
		}
	}
	private List<FragmentConfig> _data;

	private GameObject filterBtn;
	private bool scrollToTop=true;
	private DebrisCardSortType currSortType=DebrisCardSortType.Count;
	private GameObject item;
	/// <summary>
	/// This is static so that DebrisGridItem's check button can reach the popup built in
	/// InitStatic. It holds the popup from whichever PartCardView ran InitStatic last.
	/// </summary>
	public static PartCardGetView partGetFrom;
	public PartCardView (GameObject go):base (go)
	{
		_data = new List<FragmentConfig> ();
		mData = new List<FragmentConfig> ();

	}
	protected override  void InitStatic ()
	{
		filterBtn=mTrans.Find("Btn_Filter").gameObject;
		clipView=new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem=CreateItem;
		clipView.onClickItem=OnClickItem;
		clipView.Padding=new Vector2(15f,10f);
		clipView.MaxPerLine=2;
		partGetFrom=new PartCardGetView(mTrans.Find("PartGetFrom").gameObject);
		partGetFrom.Show(false);
	}

	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		DebrisGridItem item=new DebrisGridItem(itemGO,itemVO);
		return item;
	}

	private void OnClickItem(BaseItem source)
	{
		FragmentConfig fc=source.itemVO as FragmentConfig;
		var hc=UIDataManager.Instance.GetHeroBaseConfigByName(fc.CardsName);
		if(hc.LvData[0].Leadership==997)
		{
			UITool.ShowFloatMsg(Localization.Get("万能碎片无法查看详情"),2);
			return;
		}
		// Clearing the flag means that when the detail view closes and this view shows again, Show
		// refreshes the grid in place instead of jumping back to the top.
		scrollToTop=false;
		UITool.ShowCardDetail(source.itemVO,CardDetailView.Tab.BagDebris);
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(filterBtn,1).onClick=OnBtnClicked;
	}
	
	private void OnBtnClicked(GameObject source)
	{
		PopBoxMediator.Instance.OpenPartCardSort(DebrisCardSort,currSortType);
	}
	private void DebrisCardSort(DebrisCardSortType type)
	{
		_data.Clear();
		_data.AddRange(mData);
		// Find returns null when no entry has this name, and the null check below then skips
		// re-insertion. When the entry exists, it is kept out of the sort and always lands at
		// index 0.
		var wnsp=_data.Find((a)=>a.Name=="万能碎片");
		_data.Remove(wnsp);
		DataSort.SortDebrisCard(_data,type);
		if(wnsp!=null) _data.Insert(0,wnsp);
		currSortType=type;
		clipView.ResetAllItem(_data);
	}
	public override void Show (bool isShow)
	{
		base.Show (isShow);
		if(isShow)
		{
			clipView.Show(isShow);
			if(scrollToTop)
			{
				scrollToTop=false;
				clipView.ScrollValue=0;
			}
			else
			{
				scrollToTop=true;
				clipView.Refresh();
			}
		}

	}
}
