/*
 * Change tab of the GodAnimal panel: a ClipView grid of AnimalChangItem cells laid out three per
 * line, plus a change button. ClipView calls the CreateItem factory to build each cell from a
 * GameObject and a data object. Each cell keeps its data as a SociatyConfig.
 */
using UnityEngine;

public class AnimalChangItem:BaseItem
{
	private UILabel NameLab;
	private UISprite Icon;
	private SociatyConfig vo;
	
	
	public AnimalChangItem(GameObject go, object itemVO) : base(go, itemVO)
	{
	}
	
	protected override void InitStatic()
	{
		base.InitStatic();
		NameLab = mTrans.Find("Name").GetComponent<UILabel>();
		Icon = mTrans.Find("Icon").GetComponent<UISprite>();
		
	}
	
	protected override void UpdateItemVO(object itemVO)
	{
		// Using "as" gives null when the data is not a SociatyConfig, and Update checks for that
		// null.
		vo = itemVO as SociatyConfig;
		base.UpdateItemVO(itemVO);
	}
	
	public override void Update()
	{
		if (vo != null)
		{
			
		}
	}
}

public class GodAnimalChangeview : BaseView {

	public GameObject ChangeBtn;
	public ClipView clipView;
	
	public GodAnimalChangeview(GameObject go) : base(go)
	{
	}
	
	
	protected override void InitStatic()
	{
		ChangeBtn = mTrans.Find("Btn_Change").gameObject;
		clipView = new ClipView(mTrans.Find("ClipView").gameObject);
		// ClipView calls this factory once per cell it creates.
		clipView.createItem = CreateItem;
		// Cells are spaced 5 units apart on both axes, with three per row.
		clipView.Padding = new Vector2(5f,5f);
		clipView.MaxPerLine = 3;
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(ChangeBtn).onClick = OnBtnClicked;	
		clipView.onClickItem = OnClickItem;
	}
	
	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		AnimalChangItem item = new AnimalChangItem(itemGO, itemVO);
		return item;
	}
	
	private void OnClickItem(BaseItem item)
	{
		
	}
	
	private void OnBtnClicked(GameObject source)
	{
		switch (source.name)
		{
		case "Btn_Change":
			
			break;
		}
	}
	
	public override void Show (bool isShow)
	{
		base.Show(isShow);
	}
}
