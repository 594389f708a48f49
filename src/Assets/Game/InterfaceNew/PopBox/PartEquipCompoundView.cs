/*
 * Shows a popup for combining equipment fragments into the finished item. SetVO shows the fragment
 * and its target in two grids and works out how many whole items the held fragments make. Confirm
 * sends a synthesis request. Its callback adds the returned equipment, deducts the used fragments,
 * removes an emptied fragment record, notifies both bags, refreshes the popup and hides it.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
public class PartEquipCompoundView : BaseView
{
	EquipmentConfig vo;
	private GameObject CloseBtn;
	private GameObject SureBtn;
	private GameObject Item;
	private GameObject ItemParent;
	private PartEquipGridItem partGrid;
	private EquipGridItem targetGrid;
	private UILabel countLabel;
	public PartEquipCompoundView(GameObject go):base(go)
	{
		
	}
	protected override  void InitStatic()
	{
		CloseBtn=mTrans.Find("Button_Close").gameObject;
		SureBtn=mTrans.Find("Button_Confirm").gameObject;
		countLabel=mTrans.Find("Count").GetComponent<UILabel>();
		partGrid=new PartEquipGridItem(mTrans.Find("PartGrid").gameObject,null);
		targetGrid=new EquipGridItem(mTrans.Find("TargetGrid").gameObject,null);
	}
	protected override void AddEvent()
	{
		MouseClickEvent.Get(CloseBtn,1).onClick=OnBtnClicked;
		MouseClickEvent.Get(SureBtn,1).onClick=OnBtnClicked;
	}
	/// <summary>
	/// SetVO sets this value and the confirm callback reads it, so the message and the deduction
	/// use the count from the last SetVO call.
	/// </summary>
	int targetCount;
	private void OnBtnClicked(GameObject source)
	{
		var goName=source.name;
		switch(goName)
		{
		case "Button_Close":
			Show(false);
			break;
		case "Button_Confirm":
			if(vo.fragment!=null && vo.fragment.Count >= vo.CombineCount)
			{
				Cmds1.HandleEquipmentFragmentSynthesis(vo.Name, (data) => {
					
					UITool.ShowFloatMsg(string.Format(Localization.Get("成功合成[4EFEB3]{0}[-]件[FF8000]{1}[-]"), targetCount, vo.Name),2);
					
					UIDataManager.Instance.role.AllEquipment.AddRange(data);
					Facade.Instance.SendNotification("UPDATE_EquipBag");
					// Example: with 7 fragments and a CombineCount of 3, targetCount is 2, so 6
					// fragments are deducted and 1 remains.
					vo.fragment.Count -= targetCount*vo.CombineCount;
					if(vo.fragment.Count == 0)
					{
						UIDataManager.Instance.role.AllEquipmentFragment.Remove(vo.fragment);
					}
					Facade.Instance.SendNotification("UPDATE_PartEquip_BAG");
					SetVO(vo);
					Show(false);
					
				}, null);
			}
			else
			{
				UITool.ShowFloatMsg(Localization.Get("碎片不足"),2);
			}
			break;
		}
	}
	public void SetVO(EquipmentConfig vo)
	{
		this.vo=vo;
		partGrid.ResetItemVO(vo);
		targetGrid.ResetItemVO(vo);
		// Integer division drops any leftover fragments. A missing fragment record or a
		// CombineCount of 0 gives 0 instead of dividing.
		targetCount=vo.fragment==null || vo.CombineCount==0?0:vo.fragment.Count/vo.CombineCount;
		countLabel.text=targetCount.ToString();
	}

}
