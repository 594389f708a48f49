/*
 * Shows a two-column grid of equipment fragments, with a sort button, a shared popup for obtaining
 * sources and a combine popup. Setting dataSource stores the list and re-sorts it with the current
 * sort type. PartEquipSort sorts a copy and rebuilds the grid. Clicking an item loads it into the
 * combine popup and shows that popup. Show alternates between resetting the scroll position and
 * refreshing, and on the first show it also sorts by count.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class PartEquipView:BaseView
{
	public StringDelegate onClickBtn;
	public ClipView clipView;
	private  List<EquipmentConfig> mData;
	public List<EquipmentConfig> dataSource 
	{
		// Both branches re-sort, so reassigning the same list still rebuilds the grid.
		set 
		{ 
			if(mData!=value)
			{
				mData=value;
				PartEquipSort(currSortType);
			}
			else{
				PartEquipSort(currSortType);
			}
		}
	}
	private List<EquipmentConfig> _data;
	
	private GameObject filterBtn;
	private UILabel titleLabel;
	private GameObject item;
	/// <summary>
	/// This is static so that PartEquipGridItem's check button can open it. The most recent
	/// InitStatic call sets it.
	/// </summary>
	public static PartEquipGetView partGetFrom;
	
	private bool Init;
	private PartEquipCompoundView partEquipCompound;
	private bool scrollToTop=true;
	private DebrisCardSortType currSortType=DebrisCardSortType.Count;
	public PartEquipView (GameObject go):base (go)
	{
		_data = new List<EquipmentConfig> ();
		mData = new List<EquipmentConfig> ();
		
	}
	protected override  void InitStatic ()
	{
		filterBtn=mTrans.Find("Btn_Filter").gameObject;
		clipView=new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem=CreateItem;
		clipView.onClickItem=OnClickItem;
		clipView.Padding=new Vector2(15f,10f);
		clipView.MaxPerLine=2;
		
		partGetFrom=new PartEquipGetView(mTrans.Find("PartGetFrom").gameObject);
		partGetFrom.Show(false);
		
		partEquipCompound=new PartEquipCompoundView(mTrans.Find("Compound").gameObject);
		
	}
	
	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		PartEquipGridItem item=new PartEquipGridItem(itemGO,itemVO);
		return item;
	}
	
	private void OnClickItem(BaseItem source)
	{
		EquipmentConfig fc=source.itemVO as EquipmentConfig;
		partEquipCompound.SetVO(fc);
		partEquipCompound.Show(true);
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(filterBtn,1).onClick=OnBtnClicked;
	}
	
	private void OnBtnClicked(GameObject source)
	{
		PopBoxMediator.Instance.OpenPartEquipSort(PartEquipSort,currSortType);
	}
	private void PartEquipSort(DebrisCardSortType type)
	{
		// _data is a working copy, so sorting never reorders the list passed to dataSource.
		_data.Clear();
		_data.AddRange(mData);
		currSortType=type;
		DataSort.SortPartEquip(_data,type);
		clipView.ResetAllItem(_data);
	}
	public override void Show (bool isShow)
	{
		base.Show (isShow);
		if(isShow)
		{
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
			
			// Only the first Show runs this sort. It sets the sort type back to Count and rebuilds
			// the grid.
			if(!Init)
			{
				Init=true;
				PartEquipSort(DebrisCardSortType.Count);
			}
		}
		
	}
}
