/*
 * Panel holding two sub-views, detail and change, of which ShowTab shows one at a time. Show(true)
 * re-applies currTab, which the mediator sets before opening. So a notification carrying
 * Tab.Change switches an already open panel. The close button forwards its name through
 * onClickBtn.
 */
using UnityEngine;

public class GodAnimalView : BasePanel
{
	public StringDelegate onClickBtn;
	
	private GameObject closeBtn;
	
	public GodAnimalDetailview godAnimalDetailview;
	public GodAnimalChangeview godAnimalChangeview;
	public enum Tab{
		Detail = 0,
		Change = 1
	}
	public Tab currTab{get;set;}

	public GodAnimalView(GameObject go) : base(go)
	{
		
	}
	
	protected override void InitStatic()
	{
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		godAnimalDetailview = new GodAnimalDetailview(mTrans.Find ("Detail").gameObject);
		godAnimalChangeview = new GodAnimalChangeview(mTrans.Find("Change").gameObject);

		// The change view starts hidden, so only the detail view is visible before the first
		// ShowTab.
		godAnimalChangeview.Show(false);
		
	}
	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		AtlasGridItem item = new AtlasGridItem(itemGO, itemVO);
		item.toggleValue = false;
		return item;
	}
	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;	
	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}
	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			ShowTab(currTab);
		}
	}
	public void ShowTab(Tab tab, object info = null)
	{
		currTab = tab;
		// Hiding both first leaves exactly one visible for Detail or Change. Any other value
		// leaves both hidden.
		godAnimalDetailview.Show(false);
		godAnimalChangeview.Show(false);
		switch(tab)
		{
		case Tab.Detail:
			godAnimalDetailview.Show(true);
			break;
		case Tab.Change:
			godAnimalChangeview.Show(true);
			break;
		}
	}
}
