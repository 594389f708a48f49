/*
 * Drives a card-purchase dialog. Show fills the description and the one-draw and ten-draw prices
 * for cardBuyType from the price config, then sets the guide overlay from the local guide step.
 * Clicks on the guide, cancel, one-time and ten-time buttons all pass through OnBtnClicked, which
 * forwards the clicked object's name to onClickBtn. The owner therefore tells the buttons apart by
 * GameObject name. cardBuyType must be set before Show(true).
 */
using UnityEngine;

public class CardBuyView : BaseView {
	public int cardBuyType;
	public GetNewCardPriceConfig priceInfo;
	public GetNewCardPriceConfig tenPriceInfo;
	
	public StringDelegate onClickBtn;
	
	GameObject cannelBtn, oneTimeBtn, tenTimeBtn;
	UILabel content, onePrice, tenPrice;
	UISprite onePriceIcon, tenPriceIcon;
	public GameObject guide, IgnoreBox;
	
	public int step;
	
	public CardBuyView(GameObject go) : base(go) {}
	
	protected override void InitStatic()
	{
		IgnoreBox = mTrans.Find("IgnoreBox").gameObject;
		guide = mTrans.Find("Btn/OneTime/Guide").gameObject;
		cannelBtn = mTrans.Find("Btn/Cannel").gameObject;
		oneTimeBtn = mTrans.Find("Btn/OneTime").gameObject;
		tenTimeBtn = mTrans.Find("Btn/TenTime").gameObject;
		content = mTrans.Find("Label/Content").GetComponent<UILabel>();
		onePrice = mTrans.Find("Label/OnePrice").GetComponent<UILabel>();
		tenPrice = mTrans.Find("Label/TenPrice").GetComponent<UILabel>();
		onePriceIcon = mTrans.Find("Label/OnePrice/Icon").GetComponent<UISprite>();
		tenPriceIcon = mTrans.Find("Label/TenPrice/Icon").GetComponent<UISprite>();
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(guide).onClick = OnBtnClicked;
		MouseClickEvent.Get(cannelBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(oneTimeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(tenTimeBtn).onClick = OnBtnClicked;
	}
	
	/// <summary>
	/// Does nothing when no onClickBtn handler is attached.
	/// </summary>
	void OnBtnClicked(GameObject source)
	{
		if(onClickBtn != null)
			onClickBtn(source.name);
	}
	
	public void ResetGuide()
	{
		guide.SetActive(false);
		IgnoreBox.SetActive(false);
	}
	
	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if(isShow)
		{
			content.text = Language.CardBuyType[cardBuyType];
			// The one-draw config is keyed by cardBuyType cast to GetNewCardType. Unit 0 shows the
			// frdpoint icon, and any other unit shows gold.
			priceInfo = DataReader.cardPricesConfig[(GetNewCardType)cardBuyType];
			onePrice.text = priceInfo.Price.ToString();
			onePriceIcon.spriteName = (int)priceInfo.Unit == 0 ? "frdpoint" : "gold";
			
			// The ten-draw entry is looked up six values further on, so cardBuyType 1 reads entry
			// 7.
			tenPriceInfo = DataReader.cardPricesConfig[(GetNewCardType)(cardBuyType+6)];
			tenPrice.text = tenPriceInfo.Price.ToString();
			tenPriceIcon.spriteName = (int)tenPriceInfo.Unit == 0 ? "frdpoint" : "gold";
		}
		
		// Guide state is reset on both show and hide. Step 6 turns on the guide and the IgnoreBox,
		// step 10 turns on only the guide, and any other step leaves both off.
		ResetGuide();
		step = UIDataManager.Instance.localGuideStep;
		if(step==6){
			IgnoreBox.SetActive(true);
			guide.SetActive(true);
		}else if(step==10){
			guide.SetActive(true);
		}else{
			IgnoreBox.SetActive(false);
			guide.SetActive(false);
		}
	}
}
