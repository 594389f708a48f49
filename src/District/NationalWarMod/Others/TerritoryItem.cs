/*
 * One fief slot button: shows the level and name, an icon and reward sprite chosen by fief type, a
 * harvest-ready marker driven by CanGet, and an optional marker taken from the Tips child.
 */
using UnityEngine;

public class TerritoryItem:BaseView
{
	public int level;

	public int Index;
	
	//封地数据对象
	public PrivateFiefInfo privateFie;

	public NeutralFiefInfo neutralFie;

	public UILabel levelLab;

	private UISprite iconSprite;

	private UISprite tipSprite;
	private UISprite UptipSprite;
	private bool canGet;

	public TerritoryItem(GameObject go):base(go){}


	/// <summary>
	/// Setting it also shows or hides the tipSprite marker, which InitStatic starts hidden.
	/// </summary>
	public bool CanGet
	{
		get{return canGet;}
		set
		{
			canGet=value;
			NGUITools.SetActiveSelf(tipSprite.cachedGameObject, canGet);
		}
	}
	
	protected override void InitStatic()
	{
		levelLab = mTrans.Find("Label").GetComponent<UILabel>();
		levelLab.text = string.Empty;
		iconSprite=mTrans.GetComponent<UISprite>();
		tipSprite=mTrans.Find("Sprite").GetComponent<UISprite>();
		NGUITools.SetActiveSelf(tipSprite.cachedGameObject, false);
		Transform tipTrans= mTrans.Find("Tips");
		if(tipTrans!=null)
		{
			UptipSprite=tipTrans.GetComponent<UISprite>();
		}
	}

	public void SetVO(PrivateFiefInfo privateFie)
	{
		this.privateFie = privateFie;
		
		// level must be set before this call.
		levelLab.text="Lv."+level+privateFie.Name;
		if(UptipSprite!=null)
		{
			// The marker is visible only for an unlevelled slot below FiefOpen. With FiefOpen 3,
			// Index 2 at level 0 gives alpha 1, while Index 3 gives 0. Reads the shared config, so
			// that config must already be loaded.
			UptipSprite.alpha=(Index>=FengFieldData.Instance.myRoleFiefConfig.NextFiefScience.FiefOpen?0:level==0?1:0);
		}
		switch(privateFie.Type)
		{
			case 0:
				tipSprite.spriteName="coin";
				break;
			case 1:
			case 2:
				tipSprite.spriteName="gold";
				break;
		}
	}


	public void SetVO(NeutralFiefInfo neutralFie)
	{
		this.neutralFie = neutralFie;
		
		levelLab.text=neutralFie.Name;
		switch(neutralFie.Type)
		{
			case 0:
				iconSprite.spriteName="金币矿(1)";
				tipSprite.spriteName="coin";
				break;
			case 1:
			case 2:
				iconSprite.spriteName="元宝矿(1)";
				tipSprite.spriteName="gold";
				break;
		}
	}
}
