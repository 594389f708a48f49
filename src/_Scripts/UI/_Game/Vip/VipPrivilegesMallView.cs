/*
 * Page of the VIP privileges mall. It binds the page arrows, the buy button, the price and content
 * labels, the VIP sprites and a nested reward view. Clicks are forwarded by GameObject name
 * through onClickBtn, and releases of the box sprite through upClickBtn. A gift list assigned to
 * dataSource is handed to clipView.ResetAllItem.
 */
using UnityEngine;
using System.Collections.Generic;


public class VipPrivilegesMallView : BaseView
{
    public StringDelegate onClickBtn;
    public StringDelegate upClickBtn;
    public GameObject leftBtn, rightBtn;//page left page right
    GameObject buyBtn;
    public UILabel buyLab;
    public UILabel vipContentLabel, listPriceLabel, specialOfferLabel, promptLabel;

	public UISprite spriteVIP1,spriteVIP2;
    
    public GameObject sprite_Box,spriteTip;
    public UISprite buySprite;
	List<VipPrItem> rewards;
    VipRewardView rewardView;
    public ClipView clipView;

    List<VIPGiftConfig> mData;

    public VipPrivilegesMallView(GameObject go)
        : base(go)
    {

    }

    #region property




    //格式化数据源接口属性
    List<VIPGiftConfig> _data; 
    public List<VIPGiftConfig> dataSource
    {
        set
        {
            // Only a different list reference resets the clip view, so editing the same list and
            // assigning it again does nothing. clipView must be set before the first assignment.
            if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem(mData);
            }
        }
    }

    #endregion

    protected override void InitStatic()
    {
        rightBtn = mTrans.Find("Button_right").gameObject;
        leftBtn = mTrans.Find("Button_left").gameObject;
        buyBtn = mTrans.Find("Button_buy").gameObject;
        buySprite = mTrans.Find("Button_buy/Sprite").GetComponent<UISprite>();
        buyLab = mTrans.Find("Button_buy/Label").GetComponent<UILabel>();
        vipContentLabel = mTrans.Find("Label_vipContent").GetComponent<UILabel>();
        listPriceLabel = mTrans.Find("Label_listPrice").GetComponent<UILabel>();
        specialOfferLabel = mTrans.Find("Label_specialOffer").GetComponent<UILabel>();
        promptLabel = mTrans.Find("Panel/ItemRoot/Label_content").GetComponent<UILabel>();
        sprite_Box = mTrans.Find("Sprite_Box").gameObject;
        spriteTip = mTrans.Find("SpriteTip").gameObject;
        
        // The left page arrow starts hidden.
        NGUITools.SetActive(leftBtn, false);

		spriteVIP1 = mTrans.Find("SpriteVIP/Sprite1").GetComponent<UISprite>();
		spriteVIP2 = mTrans.Find("SpriteVIP/Sprite2").GetComponent<UISprite>();
        rewardView = new VipRewardView(mTrans.Find("VipReward").gameObject);

    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
        // The page arrows have needCheckTime turned off; the buy button keeps the default.
        MouseClickEvent.Get(rightBtn).needCheckTime = false;
        MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn).needCheckTime = false;
        MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
        // Pressing and releasing sprite_Box both send its name, through different delegates, so a
        // listener can tell a hold from a release.
        MouseDownEvent.Get(sprite_Box).onDown = OnBtnClicked;
        MouseDownEvent.Get(sprite_Box).onUP = UpBtnClicked;
    }
    private void OnBtnClicked(GameObject source)
    {
        // Nothing happens when no listener is set.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }

    }
  

    void OnClickItem(BaseItem source)
    {

        // An item without data cannot stay selected, so its toggle is switched back off.
        if (source.itemVO == null)
        {
            source.toggleValue = false;
            return;
        }
        
    }
    private void UpBtnClicked(GameObject source)
    {

        if (upClickBtn != null)
        {
            upClickBtn(source.name);
        }
    }


    public void SetRewardVO(RewardForShow vo, string name)
    {
        // A null reward leaves the reward view as it was.
        if(vo == null)
        {
            return;
        }
		rewardView.SetVO (vo);
    }
}
