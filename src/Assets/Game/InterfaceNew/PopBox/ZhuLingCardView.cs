/*
 * Shows a six-column grid of stones with a title label. Setting dataSource passes the list
 * straight to the grid without sorting. Every Show scrolls back to the top, and ZhuLingGridItem
 * draws each cell.
 */
using System.Collections.Generic;

using UnityEngine;

public class ZhuLingCardView:BaseView
{
	public StringDelegate onClickBtn;
	public ClipView clipView;
	private  List<ZhuLingStoneConfig> mData;
	public List<ZhuLingStoneConfig> dataSource 
	{
		set 
		{ 
			// Nothing is copied or sorted here. The grid receives the caller's list as it is, and
			// reassigning the same list rebuilds the grid.
			mData=value;
			clipView.ResetAllItem(mData);
		
		}
	}
	private List<ZhuLingStoneConfig> _data;

	private GameObject filterBtn;
	private UILabel titleLabel;
	private GameObject item;

	public ZhuLingCardView (GameObject go):base (go)
	{
		_data = new List<ZhuLingStoneConfig> ();
		mData = new List<ZhuLingStoneConfig> ();

	}
	
	protected override  void InitStatic ()
	{
		titleLabel=mTrans.Find("Title").GetComponent<UILabel>();
		clipView=new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem=CreateItem;
		clipView.onClickItem=OnClickItem;
		clipView.Padding=new Vector2(33f,10f);
		clipView.MaxPerLine=6;
	}
	
	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		ZhuLingGridItem item=new ZhuLingGridItem(itemGO,itemVO);
		return item;
	}
	
	private void OnClickItem(BaseItem source)
	{
		
	}
	
	protected override void AddEvent()
	{
	}
	
	private void OnBtnClicked(GameObject source)
	{
		var goName=source.name;
		switch(goName)
		{
		case "Btn_Filter":
			
			break;
		}
	}
	private void DebrisCardSort(DebrisCardSortType type)
	{
		
	}

	public void SetTitle(string title)
	{
		titleLabel.text=title;
	}

	public override void Show (bool isShow)
	{
		base.Show (isShow);
		if(isShow)
		{
			clipView.Show(isShow);
			// Unlike the fragment views, there is no scrollToTop flag, so every Show resets the
			// scroll position to 0.
			clipView.ScrollValue=0;
		}
	}
}
