/*
 * Backs a sell-confirmation dialog. Assigning sellList rebuilds sellIndexs and sellIDs in parallel
 * from the chosen heroes, and price writes the total into the Money label. The Sell and Cancel
 * buttons report their GameObject names through onClickBtn.
 */
using UnityEngine;
using System.Collections.Generic;

public class SellCardView : BaseView {
	
	public StringDelegate onClickBtn;
	
	public List<int> sellIndexs;
	public List<string> sellIDs;
	
	List<HeroConfig> _selectList;
	
	GameObject SellBtn,CancleBtn;
	UILabel priceLabel;
	
	public SellCardView(GameObject go) : base(go) {
		sellIndexs = new List<int>();
		sellIDs = new List<string>();
	}
	
	public List<HeroConfig> sellList{
		get { return _selectList;  }
		// Both lists are cleared first, so entry i of each matches hero i; three heroes give three
		// bag indexes and three ids. The value must not be null.
		set {
			_selectList = value;
			sellIndexs.Clear();
			sellIDs.Clear();
			for(int i=0,iMax = _selectList.Count;i<iMax;i++){
				sellIndexs.Add(UIDataManager.Instance.GetBagIndex(_selectList[i]));
				sellIDs.Add(_selectList[i]._id);
			}
		}
	}
	
	public int price {
		set{
			priceLabel.text = value.ToString();
		}
	}
	
	protected override void InitStatic()
	{
		priceLabel = mTrans.Find("Money").GetComponent<UILabel>();
		SellBtn = mTrans.Find("SellBtn").gameObject;
		CancleBtn = mTrans.Find("Cannel").gameObject;
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(SellBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(CancleBtn).onClick = OnBtnClicked;
	}
	
	void OnBtnClicked(GameObject source)
	{
		if(onClickBtn != null)
			onClickBtn(source.name);
	}
	
	public override void Show(bool isShow)
	{
		base.Show(isShow);
	}
	
}
