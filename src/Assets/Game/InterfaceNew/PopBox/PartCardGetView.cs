/*
 * Shows a popup with one card fragment and the places it can be obtained. ShowGet stores the
 * fragment and refreshes the fragment grid. It then builds two fixed sources, a gold shop and
 * extraction, each with a localized label, and passes them with the fragment's drop list to the
 * source list before showing itself. Both buttons only hide the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PartCardGetView : BaseView
{
	private FragmentConfig _vo;
	private GameObject CloseBtn;
	private GameObject SureBtn;
	private GameObject Item;
	private GameObject ItemParent;
	private DebrisGridItem partGrid;
	private PropGetFromView gainPath;
	public PartCardGetView(GameObject go):base(go)
	{

	}
	protected override  void InitStatic()
	{
		CloseBtn=mTrans.Find("Button_Close").gameObject;
		SureBtn=mTrans.Find("Button_Confirm").gameObject;
		partGrid=new DebrisGridItem(mTrans.Find("PartGrid").gameObject,null);
		gainPath=new PropGetFromView(mTrans.Find("ClipView").gameObject);
	}
	protected override void AddEvent()
	{
		MouseClickEvent.Get(CloseBtn,1).onClick=OnBtnClicked;
		MouseClickEvent.Get(SureBtn,1).onClick=OnBtnClicked;
	}
	
	private void OnBtnClicked(GameObject source)
	{
		this.Show(false);
	}

	public void ShowGet(FragmentConfig vo)
	{
		_vo=vo;
		partGrid.ResetItemVO(vo);
		// A new list is built on every call, so the fixed entries never pile up when ShowGet runs
		// again for another fragment.
		List<PropGetFromVO> gainPathData=new List<PropGetFromVO>();
		PropGetFromVO p=new PropGetFromVO();
		p.type=PropGetFromVO.Type.GoldShop;
		p.location=Localization.Get("商店购买");
		gainPathData.Add(p);
		p=new PropGetFromVO();
		p.type=PropGetFromVO.Type.Extraction;
		p.location=Localization.Get("宝物抽取");
		gainPathData.Add(p);
		gainPath.SetFrom(vo.DropFromList,gainPathData);
		this.Show(true);
	}
}
