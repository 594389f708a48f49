/*
 * Grid cell for an equipment fragment. Update shows the name with a localized suffix, the icon,
 * the held and required counts, and a progress bar, treating a missing fragment record as 0. The
 * check button opens PartEquipView's shared obtain popup. The compound button sends the same
 * synthesis request and does the same bookkeeping as PartEquipCompoundView, but does not refresh
 * or hide anything itself afterwards.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
public class PartEquipGridItem:BaseItem
{
	private UISprite iconSprite;
	public UISprite iconBg;
	private UILabel countLabel;
	private UILabel name;
	private UISlider countProgressbar;
	private GameObject checkBtn;
	private GameObject compoundBtn;
	public PartEquipGridItem(GameObject go,object itemVO):base(go,itemVO)
	{
		
	}
	protected override  void InitStatic ()
	{
		base.InitStatic ();
		iconSprite=mTrans.Find("Icon").GetComponent<UISprite>();
		var uTrans=mTrans.Find("Count");
		if(uTrans!=null) countLabel=uTrans.GetComponent<UILabel>();

		uTrans=mTrans.Find("IconBg");
		if(uTrans!=null) iconBg=uTrans.GetComponent<UISprite>();
		uTrans = mTrans.Find("Name");
		if(uTrans!=null) name=uTrans.GetComponent<UILabel>();
		uTrans=mTrans.Find("ProgressBar");
		if(uTrans!=null) countProgressbar=uTrans.GetComponent<UISlider>();
		uTrans=mTrans.Find("CheckBtn");
		if(uTrans!=null)
		{
			checkBtn=uTrans.gameObject;
			MouseClickEvent.Get(checkBtn,1).onClick=OnClickBtn;
		}

		uTrans=mTrans.Find("CompoundBtn");
		if(uTrans!=null)
		{
			compoundBtn=uTrans.gameObject;
			MouseClickEvent.Get(compoundBtn,1).onClick=OnClickBtn;
		}

	}
private void OnClickBtn(GameObject source)
{
	var goName=source.name;
	switch(goName)
	{
	case "CheckBtn":
		if(vo.Name!="万能碎片")
		{
			PartEquipView.partGetFrom.ShowGet(vo);
		}
		break;
	case "CompoundBtn":
		if(vo.fragment!=null && vo.fragment.Count >= vo.CombineCount)
		{
			
			// This is computed before the request and captured by the callback, so the message and
			// deduction use the count at click time. Example: 10 held with a CombineCount of 4
			// makes 2 items and leaves 2 fragments.
			int targetCount=vo.CombineCount==0?0:vo.fragment.Count/vo.CombineCount;
			
			Cmds1.HandleEquipmentFragmentSynthesis(vo.Name, (data) => {
				
				UITool.ShowFloatMsg(string.Format(Localization.Get("成功合成[4EFEB3]{0}[-]件[FF8000]{1}[-]"), targetCount, vo.Name),2);

				UIDataManager.Instance.role.AllEquipment.AddRange(data);
				Facade.Instance.SendNotification("UPDATE_EquipBag");
				vo.fragment.Count -= targetCount*vo.CombineCount;
				if(vo.fragment.Count == 0)
				{
					// An exhausted record is removed from the role's fragment list before the
					// fragment bag notification is sent.
					UIDataManager.Instance.role.AllEquipmentFragment.Remove(vo.fragment);
				}
				Facade.Instance.SendNotification("UPDATE_PartEquip_BAG");
				
			}, null);
		}
		else
		{
			UITool.ShowFloatMsg(Localization.Get("碎片不足"),2);
		}
		break;
	}
}
	EquipmentConfig vo;
	protected override void UpdateItemVO (object itemVO)
	{
		vo=itemVO as EquipmentConfig;
		base.UpdateItemVO (itemVO);
	}
	public override void Update ()
	{
		if(vo!=null)
		{
			name.text=vo.ForeignName+Localization.Get("碎片");
			UITool.SetEquipIcon(iconSprite,iconBg,vo);
			// The held count comes from vo.fragment here, whereas DebrisGridItem reads the count
			// stored on the config itself.
			var num=vo.fragment!=null?vo.fragment.Count:0;
			if(countLabel!=null)
				countLabel.text = num.ToString()+ "/" + vo.CombineCount.ToString();
			if(countProgressbar!=null)
			{
				float val=(float)num/(float)vo.CombineCount;
				countProgressbar.value=val;
			}
			
		}
		else
		{
			iconSprite.alpha=0;
			if(iconBg!=null) iconBg.spriteName="kuang1";
		}
	}
}
