/*
 * Binds the store panel's widgets. The coin and diamond buttons open the shared draw popup
 * configured for that currency, and RefreshView writes the single-draw prices, free labels and
 * luck bar from the price config and UIDataManager. Close clicks are forwarded by GameObject name
 * to onClickBtn, which StoreMediator handles.
 */
using System;
using SampleClassLibrary;
using Zaldara;
using UnityEngine;
using Random = System.Random;

public class StoreView : BasePanel
{
    public StringDelegate onClickBtn;

    private GameObject BtnClose;

    GameObject BtnCoins;
    GameObject BtnDiamond;

    /// <summary>
    /// Found under SubView and hidden at start; it becomes visible only through the coin or diamond
    /// button.
    /// </summary>
    public StoreSubView StoreSubView;

    UILabel DesCostCoins;
    UILabel DesCostDiamond;
    UILabel DesBarPoint;
    public UISlider SlBar;

    StoreGetCardTime StoreGetCardTime;

    public StoreView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        StoreGetCardTime = mTrans.GetComponent<StoreGetCardTime>();
        BtnClose = mTrans.Find("Btn_Close").gameObject;
        BtnCoins = mTrans.Find("CoinsItem/BtnCoins").gameObject;
        BtnDiamond = mTrans.Find("DiamondsItem/BtnDiamond").gameObject;

        SlBar = mTrans.Find("Bar").GetComponent<UISlider>();
        DesBarPoint = mTrans.Find("Bar/Point").GetComponent<UILabel>();

        GameObject SubView = mTrans.Find("SubView").gameObject;
        StoreSubView = SubView.GetComponent<StoreSubView>();

        DesCostCoins = mTrans.Find("CoinsItem/Cost").GetComponent<UILabel>();
        DesCostDiamond = mTrans.Find("DiamondsItem/Cost").GetComponent<UILabel>();

        StoreSubView.gameObject.SetActive(false);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(BtnClose).onClick = OnBtnClicked;
        MouseClickEvent.Get(BtnCoins).onClick = OnClickCoins;
        MouseClickEvent.Get(BtnDiamond).onClick = OnClickDiamond;
    }

    public void RefreshView()
    {
        RefreshBar();
        int CoinccpPrice = DataReader.cardPricesConfig[GetNewCardType.Coin].Price;
        int DiamondccpPrice = DataReader.cardPricesConfig[GetNewCardType.ProbDiamond].Price;

        DesCostCoins.text = CoinccpPrice.ToString();
        DesCostDiamond.text = DiamondccpPrice.ToString();

        // The timer component is refreshed before its free flags are read, and each flag then
        // replaces the price text it covers.
        StoreGetCardTime.AutoFlashTime();
        if (StoreGetCardTime.FamousFree)
        {
            DesCostDiamond.text = Localization.Get("免费");
        }

        if (StoreGetCardTime.CoinFree)
        {
            DesCostCoins.text = Localization.Get("免费");
        }
    }

    void RefreshBar()
    {
        // CurLuckNum is read as a percentage: 37 sets the slider to 0.37 and the label to 37%.
        int Cuiluck = UIDataManager.Instance.roleGetCardRecordConfig.CurLuckNum;
        float num = (float) Cuiluck/100.0f;
        SlBar.value = num;
        DesBarPoint.text = string.Format("{0}%", Cuiluck);
    }


    void OnClickCoins(GameObject go)
    {
        StoreSubView.gameObject.SetActive(true);
        StoreSubView.SetupCoinsConfig();
    }

    void OnClickDiamond(GameObject go)
    {
		// Removes the guide that StoreMediator attaches to this panel's root at Step4, before
		// opening the popup.
		NewGuildManager.Instance.removeGuild (cachedGO, true);

        StoreSubView.gameObject.SetActive(true);
        StoreSubView.SetupDiamongdConfig();
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            // The GameObject name is the key; StoreMediator closes the store on Btn_Close.
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
