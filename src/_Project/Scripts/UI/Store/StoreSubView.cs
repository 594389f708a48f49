/*
 * Drives the draw popup under the store panel. It labels the single and ten-draw buttons for coins
 * or diamonds, checks currency and bag space, sends the draw request and shows the result. Type is
 * set by SetupCoinsConfig or SetupDiamongdConfig and decides which request and price each click
 * uses, so a setup call must come before any click. Each request starts a five-second watchdog
 * coroutine, and the success callback raises GetData and stops it. After a success, the store view
 * is refreshed through StoreMediator.Instance, and the result panel gets a callback that repeats
 * the same draw.
 */
using System;
using System.Collections;
using UnityEngine;

public class StoreSubView : MonoBehaviour
{
    public UITexture HeroImageLelft;
    public UITexture HeroImageRight;
    public UIButton BtnDanChou;
    public UIButton BtnShiLianChou;
    public UILabel DesDanChou;
    public UILabel DesShiLianChou;
    public UISprite SpDanChou;
    public UISprite SpShiLianChou;
    public GameObject TipShiLianChou;
    public GameObject EN_TipShiLianChou;
    public GameObject Mask;

    /// <summary>
    /// Found through FindInParents in Awake; because SubView sits under the store root, this is
    /// normally the same component StoreView reads its free flags from.
    /// </summary>
    private StoreGetCardTime StoreGetCardTime;
    /// <summary>
    /// False while a draw request is in flight; the watchdog coroutines and their retry dialogs
    /// read it to decide whether to keep waiting.
    /// </summary>
    private bool GetData;

    public enum ChoukaType
    {
        Coins,
        Diamond
    }

    public ChoukaType Type = ChoukaType.Coins;

    void Awake()
    {
        StoreGetCardTime = NGUITools.FindInParents<StoreGetCardTime>(gameObject);
        SetEvent();
        GetData = false;
    }

    void SetEvent()
    {
        EventDelegate.Add(BtnDanChou.onClick, OnClickDanChou);
        EventDelegate.Add(BtnShiLianChou.onClick, OnClickShiLianChou);
        // Clicking the mask only deactivates the popup, so OnEnable runs again when StoreView
        // reactivates it.
        UIEventListener.Get(Mask).onClick = delegate { gameObject.SetActive(false); };
    }

    void OnClickDanChou()
    {
        GetNewCardType sendType;
        GetData = false;
        if (UITool.chouZhuangBei != null)
        {
            UITool.chouZhuangBei.Clear();
        }
		// Any guide on this popup is removed as soon as a single draw is attempted, even if the
		// draw is then refused for lack of currency or bag space.
		NewGuildManager.Instance.removeGuild (gameObject, true);
        int cardBuyType = 0;
        bool freeChou = false; 
        switch (Type)
        {
            case ChoukaType.Diamond:
                sendType = GetNewCardType.ProbDiamond;
                cardBuyType = 2;

                var cardDiamond = DataReader.cardPricesConfig[GetNewCardType.ProbDiamond];
                // A free draw skips the currency check, and after success it stamps the draw time
                // into the role record.
                if (StoreGetCardTime.FamousFree)
                {
                    freeChou = true;
                }
                else
                {
                    if (UITool.CheckGoldLack(cardDiamond.Price, Localization.Get("元宝不足来一发")))
                        return;
                }

                break;

            case ChoukaType.Coins:
                sendType = GetNewCardType.Coin;
                cardBuyType = 6;
                var cardCoin = DataReader.cardPricesConfig[GetNewCardType.Coin];
                if (StoreGetCardTime.CoinFree)
                {
                    freeChou = true;
                }
                else
                {
                    if (UITool.CheckCoinLack(cardCoin.Price, Localization.Get("额，金币不足？")))
                        return;
                }

                UIDataManager.Instance.roleGetCardRecordConfig.CurFreeDailyCoinCount =
                    UIDataManager.Instance.roleGetCardRecordConfig.CurFreeDailyCoinCount + 1;
                break;

            default:
                sendType = GetNewCardType.Coin;
                break;
        }
        // The bag check follows the currency check, so either failure returns before the loading
        // indicator or any request starts.
        if (UITool.CheckBagFull(1))
            return;
        UITool.ShowLoading(true, true, string.Empty);
        StartCoroutine(WaitDanChou());

        Cmds1.GetNewCard(sendType, param =>
        {
            // Stopping all coroutines on this component cancels the pending watchdog, and setting
            // GetData stops an already open retry dialog from restarting it.
            StopAllCoroutines();
            GetData = true;

            if (freeChou)
            {
                // Shifts the local clock onto server time. For example, with localTicks 1000,
                // serverTicks 1500 and a current local 1200, the result is 1200 - 1000 + 1500 =
                // 1700.
                var tick = System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks +
                           UIDataManager.Instance.serverTicks;
                switch (sendType)
                {
                    case GetNewCardType.ProbDiamond:
                        UIDataManager.Instance.roleGetCardRecordConfig.LastGetProbDiamodCardTick = tick;
                        break;
                    case GetNewCardType.Coin:
                        UIDataManager.Instance.roleGetCardRecordConfig.LastGetCoinCardTick = tick;
                        break;
                }
            }

            UITool.ShowLoading(false, true, string.Empty);
            UIDataManager.Instance.AddRewardData(param, false);
            UIDataManager.Instance.roleGetCardRecordConfig.CurLuckNum = param.CurLuckNum;
            // The store view is refreshed first, so the popup labels rebuilt below are rebuilt
            // after StoreGetCardTime.AutoFlashTime has run inside RefreshView.
            if (StoreMediator.Instance != null)
            {
                StoreMediator.Instance.view.RefreshView();
            }
            var cardPriceConfig = DataReader.cardPricesConfig[sendType];

            switch (Type)
            {
                case ChoukaType.Coins:
                    SetupCoinsConfig();
                    break;
                case ChoukaType.Diamond:
                    SetupDiamongdConfig();
                    break;
            }

            // The result panel gets the price and buy type, plus a callback that clears it and
            // runs OnClickDanChou again, so a repeat draw passes through the same checks with the
            // current Type.
            UITool.chouZhuangBei.SetTheItem(param.Message, delegate
            {
                if (UITool.chouZhuangBei != null)
                {
                    UITool.chouZhuangBei.Clear();
                }

                OnClickDanChou();
            }, cardPriceConfig.Price, cardBuyType);
        }, error =>
        {
            UITool.ShowLoading(false, true, string.Empty);
            MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(null); }, string.Empty, error, Localization.Get("确定"));
        });
    }

    void OnClickShiLianChou()
    {
        GetNewCardType sendType;
        GetData = false;
        if (UITool.chouZhuangBei != null)
        {
            UITool.chouZhuangBei.Clear();
        }
        int cardBuyType = 0;
        // Unlike the single draw, the ten-draw has no free case, so a currency check always
        // applies; it also removes no guide.
        switch (Type)
        {
            case ChoukaType.Diamond:
                sendType = GetNewCardType.ProbDiamond10;

                cardBuyType = 5;

                var cardDiamond = DataReader.cardPricesConfig[GetNewCardType.ProbDiamond10];
                if (UITool.CheckGoldLack(cardDiamond.Price, Localization.Get("元宝不足来一发")))
                    return;
                break;

            case ChoukaType.Coins:
                sendType = GetNewCardType.Coin10;

                cardBuyType = 7;

                var cardCoin = DataReader.cardPricesConfig[GetNewCardType.Coin10];
                if (UITool.CheckCoinLack(cardCoin.Price, Localization.Get("额，金币不足？")))
                    return;
                break;

            default:
                sendType = GetNewCardType.ProbDiamond10;
                break;
        }

        if (UITool.CheckBagFull(10))
            return;
        UITool.ShowLoading(true, true, string.Empty);

        StartCoroutine(Wait10LianChou());
        Cmds1.GetNewCard(sendType, param =>
        {
            StopAllCoroutines();
            GetData = true;
            UITool.ShowLoading(false, true, string.Empty);

            UIDataManager.Instance.AddRewardData(param, false);
            var cardPriceConfig = DataReader.cardPricesConfig[sendType];
            UIDataManager.Instance.roleGetCardRecordConfig.CurLuckNum = param.CurLuckNum;
            StoreMediator.Instance.view.RefreshView();

            UITool.chouZhuangBei.SetTheItem(param.Message, delegate
            {
                if (UITool.chouZhuangBei != null)
                {
                    UITool.chouZhuangBei.Clear();
                }

                OnClickShiLianChou();
            }, cardPriceConfig.Price, cardBuyType);
        }, error =>
        {
            UITool.ShowLoading(false, true, string.Empty);
            MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(null); }, string.Empty, error, Localization.Get("确定"));
        });
    }

    /// <summary>
    /// After five seconds without a reply, it hides the loading indicator and offers a retry.
    /// Confirming restarts the indicator and another five-second wait only if the reply is still
    /// missing, so the loop ends once GetData is set.
    /// </summary>
    IEnumerator Wait10LianChou()
    {
        yield return new WaitForSeconds(5.0f);
        if (!GetData)
        {
            UITool.ShowLoading(false, true, string.Empty);
            MsgBox.Instance.Show(delegate { if (!GetData) { UITool.ShowLoading(true, true, string.Empty); StartCoroutine(Wait10LianChou()); } }, string.Empty, Localization.Get("网络不稳定,是否重新连接"), Localization.Get("确定"));
        }
    }

    /// <summary>
    /// The same watchdog loop as Wait10LianChou, restarting itself for the single draw.
    /// </summary>
    IEnumerator WaitDanChou()
    {
        yield return new WaitForSeconds(5.0f);
        if (!GetData)
        {
            UITool.ShowLoading(false, true, string.Empty);
            MsgBox.Instance.Show(delegate { if (!GetData) { UITool.ShowLoading(true, true, string.Empty); StartCoroutine(WaitDanChou()); } }, string.Empty, Localization.Get("网络不稳定,是否重新连接"), Localization.Get("确定"));
        }
    }

    /// <summary>
    /// Rebuilds the popup for coin draws with fresh random hero art and both prices; the single
    /// price is replaced by the free label when CoinFree is set, and both ten-draw tip objects stay
    /// hidden.
    /// </summary>
    public void SetupCoinsConfig()
    {
        SetHeroImage();
        Type = ChoukaType.Coins;
        int CoinccpPrice = DataReader.cardPricesConfig[GetNewCardType.Coin].Price;
        int CoinscccPrice = DataReader.cardPricesConfig[GetNewCardType.Coin10].Price;
        DesDanChou.text = CoinccpPrice.ToString();
        if (StoreGetCardTime.CoinFree)
        {
            DesDanChou.text = Localization.Get("免费");
        }
        DesShiLianChou.text = CoinscccPrice.ToString();
        SpDanChou.spriteName = "coin";
        SpShiLianChou.spriteName = "coin";
        TipShiLianChou.SetActive(false);
        EN_TipShiLianChou.SetActive(false);
    }

    public void SetupDiamongdConfig()
    {
        SetHeroImage();
        Type = ChoukaType.Diamond;
        int DiamondccpPrice = DataReader.cardPricesConfig[GetNewCardType.ProbDiamond].Price;
        int DiamondscccPrice = DataReader.cardPricesConfig[GetNewCardType.ProbDiamond10].Price;
        DesDanChou.text = DiamondccpPrice.ToString();
        if (StoreGetCardTime.FamousFree)
        {
            DesDanChou.text = Localization.Get("免费");
        }
        DesShiLianChou.text = DiamondscccPrice.ToString();
        SpDanChou.spriteName = "gold";
        SpShiLianChou.spriteName = "gold";
        // The ten-draw tip appears only for diamonds; the EN_ variant is chosen when the
        // localization language is English.
        if (Localization.language == "English")
        {
            TipShiLianChou.SetActive(false);
            EN_TipShiLianChou.SetActive(true);
        }
        else
        {
            TipShiLianChou.SetActive(true);
            EN_TipShiLianChou.SetActive(false);
        }
    }

    void SetHeroImage()
    {
        // Both lists accept ASCII and full-width commas and drop empty entries, so "a,,b" yields
        // two names. Each list needs at least one name, since Next(0, 0) returns 0 and indexing an
        // empty array throws.
        string[] Quality4 =
            UIDataManager.Instance.ShowCardConfig.Point4Hero.Split(new string[] {",", "，"},
                StringSplitOptions.RemoveEmptyEntries);
        string[] Quality5 =
            UIDataManager.Instance.ShowCardConfig.Point5Hero.Split(new string[] {",", "，"},
                StringSplitOptions.RemoveEmptyEntries);
        System.Random r1 = new System.Random();
        System.Random r2 = new System.Random();
        int r2num = r2.Next(0, Quality5.Length);
        int r1num = r1.Next(0, Quality4.Length);
        // Each picked name must resolve to a card config, whose CardId selects the texture;
        // MakePixelPerfect then sizes each texture to its image.
        CardsConfig Quality4card = UIDataManager.Instance.GetHeroBaseConfigByName(Quality4[r1num]);
        CardsConfig Quality5card = UIDataManager.Instance.GetHeroBaseConfigByName(Quality5[r2num]);

        TextureManager.Instance.cardHero.SetTexture(Quality4card.CardId, HeroImageLelft);
        TextureManager.Instance.cardHero.SetTexture(Quality5card.CardId, HeroImageRight);
        HeroImageLelft.MakePixelPerfect();
        HeroImageRight.MakePixelPerfect();
    }
	void OnEnable()
	{
		// At Step5, which StoreMediator anchors on this popup, re-enabling the popup reactivates
		// the guide object that NewGuildManager currently holds.
		if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step5) 
		{
			if (NewGuildManager.Instance.CurGuildGameObjct != null) 
			{
				NewGuildManager.Instance.CurGuildGameObjct.SetActive (true);
			}
		}
	}
}
