/*
 * Grid cell for a stone. UpdateItemVO casts the item data to a stone config before calling the
 * base method. Update draws the icon, the optional name and the count, or hides the icon when
 * there is no data.
 */
using UnityEngine;

public class ZhuLingGridItem:BaseItem
{

	private UISprite iconSprite;
	private UILabel count;
	private UILabel name;
	public ZhuLingGridItem(GameObject go,object itemVO):base(go,itemVO)
	{
		if(toggle!=null) toggle.enabled=false;
	}
	protected override  void InitStatic ()
	{
		base.InitStatic ();
		iconSprite=mTrans.Find("Icon").GetComponent<UISprite>();
		var uTrans=mTrans.Find("Count");
		if(uTrans!=null) count=uTrans.GetComponent<UILabel>();

		uTrans=mTrans.Find("Name");
		if(uTrans!=null) name=uTrans.GetComponent<UILabel>();
	}
	ZhuLingStoneConfig vo;
	protected override void UpdateItemVO (object itemVO)
	{
		vo=itemVO as ZhuLingStoneConfig;
		base.UpdateItemVO (itemVO);
 	}
	public override void Update ()
	{
		if(vo!=null)
		{
			UITool.SetZhuLingStoneIcon(iconSprite,null,vo);

			if(name!=null)
				name.text=vo.Name;
			// A count of zero or less shows an empty label rather than 0.
			count.text = vo.Count>0?vo.Count.ToString():string.Empty;

		}
		else
		{
			if(toggle!=null) toggle.enabled=false;
			iconSprite.alpha=0;
		}
	}

}
