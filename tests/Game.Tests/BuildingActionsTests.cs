/*
 * Every test first reaches the main UI through TestGame.ToMainUI, either directly or through one
 * of the opening helpers. From there it drives the game only by clicking object paths with
 * GameHost.Click and reading their labels back. DrawFree builds on OpenDraw, while OpenStage and
 * OpenShop stand alone. Each helper ends on an assert that the panel it opened is there, so a
 * test's next click comes only after its target exists. Values that change after a click are
 * awaited with TestGame.WaitForLabel, and later reads of the same step use TestGame.Label.
 */
using Xunit;

// The actions of the main scene's buildings: card draws in the store, buys, refreshes and tabs of the shop, the
// talent upgrade and the sweeps of a stage, each with what it changes.
public class BuildingActionsTests
{
    /// <summary>
    /// Prefix of the gold shop tab's objects: its item list, its refresh controls and its own
    /// diamond label hang under it.
    /// </summary>
    const string Gold = "NewShop/Tab/GoldShop/";
    /// <summary>
    /// Prefix of the sweep controls inside the stage details that OpenStage opens.
    /// </summary>
    const string SaoDang = "MapMessage/Detial/SaoDang/";

    // Opens the store's draw panel of a kind (CoinsItem/BtnCoins, DiamondsItem/BtnDiamond).
    static void OpenDraw(string kind)
    {
        TestGame.ToMainUI();
        GameHost.Click("Map/Store/Icon");
        Assert.NotNull(TestGame.WaitFor("Store/" + kind));
        GameHost.Click("Store/" + kind);
        // The single-draw button marks the draw panel as open for both kinds; the ten-draw button
        // of TenCoinDrawsAreRefusedWithTooFewCoin sits in the same SubView.
        Assert.NotNull(TestGame.WaitFor("Store/SubView/BtnDanChou"));
    }

    // The free draw of a kind: the card it shows.
    static void DrawFree(string kind, string card)
    {
        OpenDraw(kind);
        GameHost.Click("Store/SubView/BtnDanChou");
        Assert.Equal(card, TestGame.WaitForLabel("ChouZhuangBei/Item/Label", card));
    }

    // Opens the details of a stage of chapter one (item0 is stage 1-1).
    static void OpenStage(string item)
    {
        TestGame.ToMainUI();
        GameHost.Click("Map/Adventure");
        Assert.NotNull(TestGame.WaitFor("Chapter0/Sections/" + item));
        GameHost.Click("Chapter0/Sections/" + item);
        // The same title is awaited for item1 too, so both stages' details open under this one
        // title.
        Assert.Equal("初到乱世", TestGame.WaitForLabel("MapMessage/Title", "初到乱世"));
    }

    static void OpenShop()
    {
        TestGame.ToMainUI();
        GameHost.Click("Map/Draw");
        // The first gold-shop item is the buy target of ShopBuyTakesTheDiamondsAndGivesTheItem and
        // the slot whose name the refresh test checks.
        Assert.NotNull(TestGame.WaitFor(Gold + "ClipView/Panel/ItemRoot/Item0"));
    }

    [Fact]
    public void CoinDrawIsFreeThenPaidAndPutsTheCardsInTheBag()
    {
        DrawFree("CoinsItem/BtnCoins", "获得武将：赵云");
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));
        GameHost.Click("ChouZhuangBei/Btn_Again");
        Assert.Equal("获得武将：关羽", TestGame.WaitForLabel("ChouZhuangBei/Item/Label", "获得武将：关羽"));
        // From 5000 to 4000: the second, paid coin draw costs 1000 coin, while the free one left
        // the coin untouched.
        Assert.Equal("4000", TestGame.Label("MainUI/Data/Coin/Label"));

        GameHost.Click("ChouZhuangBei/Btn_Close");
        // Closes the draw panel through its mask, then the store itself, so that the menu's first
        // item can open the bag.
        GameHost.Click("Store/SubView/Mask");
        GameHost.Click("Store/Btn_Close");
        GameHost.Click("Menu/Item0");
        // After the two draws the bag holds 5 cards of its 50 places.
        Assert.Equal("5/50", TestGame.WaitForLabel("Charactar/Tab/Bag/Count/Label", "5/50"));
    }

    [Fact]
    public void DiamondDrawIsFreeOnceThenRefusedWithoutDiamonds()
    {
        DrawFree("DiamondsItem/BtnDiamond", "获得武将：关羽");
        Assert.Equal("40%", TestGame.Label("Store/Bar/Point"));
        GameHost.Click("ChouZhuangBei/Btn_Again");

        // With the free draw used, a second diamond draw is refused, and the Gold label, which
        // holds the diamonds the message names, stays at 100.
        Assert.Equal("元宝不足来一发", TestGame.WaitForLabel("MsgBox/Content", "元宝不足来一发"));
        Assert.Equal("100", TestGame.Label("MainUI/Data/Gold/Label"));
    }

    [Fact]
    public void TenCoinDrawsAreRefusedWithTooFewCoin()
    {
        OpenDraw("CoinsItem/BtnCoins");

        GameHost.Click("Store/SubView/BtnShiLianChou");

        Assert.Equal("额，金币不足？", TestGame.WaitForLabel("MsgBox/Content", "额，金币不足？"));
        // The refusal opens no draw result panel at all.
        Assert.Null(GameHost.Find("ChouZhuangBei"));
    }

    [Fact]
    public void ShopBuyTakesTheDiamondsAndGivesTheItem()
    {
        OpenShop();

        GameHost.Click(Gold + "ClipView/Panel/ItemRoot/Item0");
        GameHost.Click("NewShop/BuyBox/BuyBtn");

        // The 100 diamonds that DiamondDrawIsFreeOnceThenRefusedWithoutDiamonds finds less this
        // item's price give 80; the shop tab's own diamond label shows the same.
        Assert.Equal("80", TestGame.WaitForLabel("MainUI/Data/Gold/Label", "80"));
        Assert.Equal("80", TestGame.Label(Gold + "Gold_icon/Shengdian_lab"));
        // The bought item raises stamina past its cap: 80 of 60.
        Assert.Equal("80/60", TestGame.Label("MainUI/Data/Strength/Label"));
    }

    [Fact]
    public void ShopRefreshListsNewItemsAndCountsTheFreeRefresh()
    {
        OpenShop();

        GameHost.Click(Gold + "Refresh/Refresh_Btn");
        Assert.Equal("确定免费刷新吗？", TestGame.WaitForLabel("MsgBox/Content", "确定免费刷新吗？"));
        // The refresh only asks first; the confirm runs it.
        GameHost.Click("MsgBox/Btn_Confirm");

        Assert.Equal("小体力药水", TestGame.WaitForLabel(Gold + "ClipView/Panel/ItemRoot/Item0/Name", "小体力药水"));
        Assert.Equal("大体力药水", TestGame.Label(Gold + "ClipView/Panel/ItemRoot/Item1/Name"));
        // One free refresh used leaves the counter at 2.
        Assert.Equal("免费刷新：  2", TestGame.Label(Gold + "Refresh/FreeLabel"));
    }

    [Fact]
    public void ShopTabsListTheirItemsAndRefuseABuyWithoutTheirPoints()
    {
        OpenShop();

        GameHost.Click("NewShop/TabBtn/WinShop");
        Assert.Equal("胜点体力", TestGame.WaitForLabel("NewShop/Tab/WinShop/ClipView/Panel/ItemRoot/Item0/Name", "胜点体力"));
        GameHost.Click("NewShop/TabBtn/FriendShop");
        Assert.Equal("友情体力", TestGame.WaitForLabel("NewShop/Tab/FriendShop/ClipView/Panel/ItemRoot/Item0/Name", "友情体力"));
        GameHost.Click("NewShop/TabBtn/LilianShop");
        const string Lilian = "NewShop/Tab/LilianShop/ClipView/Panel/ItemRoot/Item0";
        Assert.Equal("历练体力", TestGame.WaitForLabel(Lilian + "/Name", "历练体力"));

        // Picks the first Lilian item; its buy is refused with the tip about missing Lilian coin,
        // read right after the click without waiting.
        GameHost.Click(Lilian);
        GameHost.Click("NewShop/BuyBox/BuyBtn");
        Assert.Equal("历练币不足", TestGame.Label("TipsMsg/Label_tips"));
    }

    [Fact]
    public void TalentUpgradeRaisesTheTalentToLevelOne()
    {
        TestGame.ToMainUI();
        GameHost.Click("Map/Talent/Icon");
        Assert.Equal("Lv.0", TestGame.WaitForLabel("NewValent/Label_Level", "Lv.0"));

        GameHost.Click("NewValent/Btn_Upgrade");

        Assert.Equal("Lv.1", TestGame.WaitForLabel("NewValent/Label_Level", "Lv.1"));
        // Level 1 is the last one: the next-talent label shows the full-talent text in place of a
        // next talent.
        Assert.Equal("天赋已满", TestGame.Label("NewValent/Next/Label_Name"));
    }

    [Fact]
    public void SweepOnceShowsItsRewardAndTheCoinOnTheMainUI()
    {
        OpenStage("item0");

        GameHost.Click(SaoDang + "OneTimesBtn");

        // One sweep of stage 1-1 adds its 100 coin reward (5000 to 5100), leaves stamina at 54 of
        // 60 and uses one of the 5 sweeps.
        Assert.Equal("5100", TestGame.WaitForLabel("MainUI/Data/Coin/Label", "5100"));
        Assert.Equal("54/60", TestGame.Label("MainUI/Data/Strength/Label"));
        Assert.Equal("4/5", TestGame.Label(SaoDang + "Detials/SaoDangLeftTime"));
        Assert.Equal("100", TestGame.WaitForLabel("MapMessage/SaoDangReward/ClipView/Panel/ItemRoot/Item0/Coin", "100"));
    }

    [Fact]
    public void SweepTenTimesWithFiveLeftPaysTheRestInDiamonds()
    {
        OpenStage("item0");

        GameHost.Click(SaoDang + "TenTimesBtn");
        // Ten sweeps ask to pay 50 diamonds before they run.
        Assert.Equal("确定花费50元宝进行扫荡", TestGame.WaitForLabel("MsgBox/Content", "确定花费50元宝进行扫荡"));
        GameHost.Click("MsgBox/Btn_Confirm");

        // Ten rewards of 100 coin take 5000 to 6000, the diamonds fall from 100 to 50, and both
        // the sweep count and the day's stage count reach 0.
        Assert.Equal("6000", TestGame.WaitForLabel("MainUI/Data/Coin/Label", "6000"));
        Assert.Equal("50", TestGame.Label("MainUI/Data/Gold/Label"));
        Assert.Equal("0/5", TestGame.Label(SaoDang + "Detials/SaoDangLeftTime"));
        Assert.Equal("今日剩余副本次数:0", TestGame.Label(SaoDang + "Detials/DupLeftTime"));
    }

    [Fact]
    public void SweepOfAStageWithoutThreeStarsIsRefused()
    {
        OpenStage("item1");

        GameHost.Click(SaoDang + "OneTimesBtn");

        Assert.Equal("三星通关后才可以扫荡", TestGame.WaitForLabel("TipsMsg/Label_tips", "三星通关后才可以扫荡"));
        // The refusal leaves the coin at its 5000.
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));
    }
}
