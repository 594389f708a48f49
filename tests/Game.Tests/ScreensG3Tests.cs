/*
 * Each test opens one screen from the main UI, by a button, by a map building through Tap, or by a
 * PureMVC notification through Send, and then checks labels against the test player's data. Send
 * and Tap wait a fixed 0.3 s, and the tests still call WaitFor on a child before reading, so a
 * slow screen fails at that wait rather than on a label. The mail and soul-infusion tests go
 * further: one takes a reward into the coins, the other is refused without stones.
 */
using PureMVC.Patterns;
using Xunit;

// Screens opened from the main UI: buying coins, friends, mail, the atlas, the daily tasks' level, the
// soul infusion, the god beast, the welfare activities and the player's own panel.
public class ScreensG3Tests
{
    // Sends what the screen's caller (another screen) sends and lets the screen come up.
    static void Send(string notification)
    {
        Facade.Instance.SendNotification(notification);
        GameHost.Wait(0.3f);
    }

    // Taps a building of the main scene's map and lets its screen come up.
    static void Tap(string building)
    {
        GameHost.Click("Map/" + building);
        GameHost.Wait(0.3f);
    }

    [Fact]
    public void CoinButtonOpensBuyGoldWithTodaysPurchasesAndPrice()
    {
        TestGame.ToMainUI();

        GameHost.Click("MainUI/Data/Coin");

        Assert.NotNull(TestGame.WaitFor("BuyGold/Sprite/availableCoins"));
        // 0 of 5 buys today and a price of 20 diamonds for 10000 coins; the gold buy test starts
        // from these values.
        Assert.Equal("(今日已购[82e855]0[-][82e855]/5[-])", TestGame.Label("BuyGold/Sprite/availableCoins"));
        Assert.Equal("20", TestGame.Label("BuyGold/Sprite/Label_Current"));
        Assert.Equal("10000", TestGame.Label("BuyGold/Sprite/Label_Fornow"));
    }

    [Fact]
    public void FriendMenuButtonListsThePlayersFriends()
    {
        TestGame.ToMainUI();

        GameHost.Click("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item3");

        Assert.NotNull(TestGame.WaitFor("Friend/Tab/Friend/Panel/ItemRoot/Item0"));
        Assert.Equal("张飞", TestGame.Label("Friend/Tab/Friend/Panel/ItemRoot/Item0/Name/Label"));
        // 1/20 matches the single friend row, Item0.
        Assert.Equal("1/20", TestGame.Label("Friend/Label_Count"));
    }

    [Fact]
    public void MailRewardIsTakenIntoTheCoins()
    {
        TestGame.ToMainUI();
        Tap("Mail");
        Assert.NotNull(TestGame.WaitFor("Mail/Main/ClipView/Panel/ItemRoot/Item0"));
        // The mail starts unread; tapping it opens the detail whose content text is checked next.
        Assert.Equal("未读", TestGame.Label("Mail/Main/ClipView/Panel/ItemRoot/Item0/State/Label"));

        GameHost.Click("Mail/Main/ClipView/Panel/ItemRoot/Item0");
        Assert.Equal("欢迎来到三国，送上一点金币。", TestGame.Label("Mail/MailDetail/ClipPanel/Label_Content"));
        GameHost.Click("Mail/MailDetail/Btns/GetReward");

        // After the reward is taken, the list is shown again; the half-second wait comes before
        // the coin label and the list are read.
        Assert.NotNull(TestGame.WaitFor("Mail/Main/ClipView/Panel/ItemRoot"));
        GameHost.Wait(0.5f);
        // 5000 + 500 coins from the mail's reward, and the mail has left the list.
        Assert.Equal("5500", TestGame.Label("MainUI/Data/Coin/Label"));
        Assert.Null(GameHost.Find("Mail/Main/ClipView/Panel/ItemRoot/Item0"));
    }

    [Fact]
    public void PlayerPanelShowsTheHeadCardAndItsMenuOpensTheAtlas()
    {
        TestGame.ToMainUI();
        // WaitForLabel is used because the head card's name may be filled in after the main UI
        // appears.
        Assert.Equal("Zhao Yun", TestGame.WaitForLabel("PlayerInfo/Toggle/Detials/Item1/Name", "Zhao Yun"));

        GameHost.Click("PlayerInfo/Toggle");
        Assert.NotNull(TestGame.WaitFor("PopBox/HeroMenu/Btn/Item3"));
        GameHost.Click("PopBox/HeroMenu/Btn/Item3");

        Assert.NotNull(TestGame.WaitFor("Atlas/Bag/ClipView/Panel/ItemRoot/Item1"));
        // 2/2 cards in the atlas and a fighting value of 650, with Guan Yu as the second entry.
        Assert.Equal("2/2", TestGame.Label("Atlas/Bag/count/Label"));
        Assert.Equal("650", TestGame.Label("Atlas/Bag/fighting/Label"));
        Assert.Equal("Guan Yu", TestGame.Label("Atlas/Bag/ClipView/Panel/ItemRoot/Item1/Detials/Item1/Name"));
    }

    [Fact]
    public void DailyTasksTellThePlayerTheLevelTheyOpenAt()
    {
        TestGame.ToMainUI();
        GameHost.Click("Menu/Item1");
        Assert.NotNull(TestGame.WaitFor("Task/TabBtns/1"));

        GameHost.Click("Task/TabBtns/1");
        Assert.Equal("每日任务：主公等级达到25级开启", TestGame.Label("TipsMsg/Label_tips"));
        // After the refusal the first tab's toggle is still on, so the tab bar did not switch.
        Assert.True(GameHost.Find("Task/TabBtns/0").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void SoulInfusionShowsTheHeadCardAndRefusesWithoutStones()
    {
        TestGame.ToMainUI();
        Tap("Oracle");

        Assert.NotNull(TestGame.WaitFor("NoteLing/Tab/Upgrade/Detail/ProgressBar/Label_page"));
        Assert.Equal("肉盾(初级)", TestGame.WaitForLabel("NoteLing/Tab/Upgrade/Card/Main/Texing/Label", "肉盾(初级)"));
        // 0/10 progress; the infusion button then gives a tip about lacking level-1 stones.
        Assert.Equal("0/10", TestGame.Label("NoteLing/Tab/Upgrade/Detail/ProgressBar/Label_page"));

        GameHost.Click("NoteLing/Tab/Upgrade/Detail/Button_NoteLing");
        Assert.Equal("1级灵石不足", TestGame.Label("TipsMsg/Label_tips"));
    }

    [Fact]
    public void GodBeastTransformButtonTurnsToTheChangeTab()
    {
        TestGame.ToMainUI();
        Send("OPEN_GODANIMAL_VIEW");
        Assert.NotNull(TestGame.WaitFor("GodAnimal/Detail/Btns/Btn_Huanhua"));

        GameHost.Click("GodAnimal/Detail/Btns/Btn_Huanhua");

        // After the tap the change tab exists and the detail tab is gone.
        Assert.NotNull(GameHost.Find("GodAnimal/Change/Btn_Change"));
        Assert.Null(GameHost.Find("GodAnimal/Detail"));
    }

    [Fact]
    public void FirstRechargeButtonOpensTheWelfareWithItsLevelGifts()
    {
        TestGame.ToMainUI();

        GameHost.Click("MainUI/Btns_Right/UIgridOne/FirstRecharge");
        Assert.NotNull(TestGame.WaitFor("NewActivity/firstPunch"));
        GameHost.Click("NewActivity/Panel/item_level/Btn_level");

        Assert.NotNull(TestGame.WaitFor("NewActivity/levelbg/ClipView/Panel/ItemRoot/Item0"));
        Assert.Null(GameHost.Find("NewActivity/firstPunch"));
        // The level tab replaces the first-recharge content with the level gift list, whose first
        // row is the level 5 gift.
        Assert.Equal("等级5", TestGame.Label("NewActivity/levelbg/ClipView/Panel/ItemRoot/Item0/Label"));
    }
}
