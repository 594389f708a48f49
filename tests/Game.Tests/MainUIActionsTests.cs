/*
 * Each test reaches one screen through Open, acts with GameHost taps and waits, then reads labels
 * and the role data in UIDataManager. Buy ends by waiting on the diamond label, so the asserts
 * after it read a screen that the last answer has already updated. The three buy tests share one
 * pattern: one buy, a second that spends the last diamonds, then a third that is refused and
 * leaves the counts as they were. The starting 100 diamonds follow from the first gold buy: a
 * 20-diamond price leaves 80.
 */
using Xunit;

// The main UI's and the main menu's buys and rewards: what the server's answer changes on the screen and on the
// main UI, and the refusals that the game checks before it asks.
public class MainUIActionsTests
{
    const string Gold = "MainUI/Data/Gold/Label";
    const string Coin = "MainUI/Data/Coin/Label";
    const string Strength = "MainUI/Data/Strength/Label";
    /// <summary>
    /// One Item(Clone) row is read after the first gold buy, and three children are counted after
    /// three buys and a refused fourth.
    /// </summary>
    const string GoldBuys = "BuyGold/Sprite/Sprite/Panel/ItemRoot/";
    const string FlashItem = "FlashSale/ClipView/Panel/ItemRoot/Item0/";

    // Goes to the main UI, taps a button there and waits for the object at path.
    static void Open(string button, string path)
    {
        TestGame.ToMainUI();
        GameHost.Click(button);
        Assert.NotNull(TestGame.WaitFor(path));
    }

    // Taps a button the given number of times, each after the second a button takes between two taps, and waits
    // for the main UI's diamonds that the server's last answer leaves.
    static void Buy(string button, int times, string diamonds)
    {
        for (int i = 0; i < times; i++)
        {
            GameHost.Wait(1f);
            GameHost.Click(button);
            // The short wait after each tap comes before the next one-second wait or, after the
            // last tap, before the diamond label is polled.
            GameHost.Wait(0.1f);
        }
        // Asserting on the returned text means that a wait ending without the expected diamonds
        // fails with whatever the label shows.
        Assert.Equal(diamonds, TestGame.WaitForLabel(Gold, diamonds));
    }

    [Fact]
    public void SignInTakesTheDaysRewardAndLeavesTheDayTaken()
    {
        const string Day = "LoginAward/ClipView/Panel/ItemRoot/Item1";
        Open("MainUI/Btns_Right/UIgridOne/SignIn", Day);
        GameHost.Click(Day);
        GameHost.Click("SignInTips/Btn_SignIn");

        // 100 + 20 = 120 diamonds from the day's reward; the tip and the Get mark on the day cell
        // are read right after.
        Assert.Equal("120", TestGame.WaitForLabel(Gold, "120"));
        Assert.Equal("签到成功", TestGame.Label("TipsMsg/Label_tips"));
        Assert.NotNull(GameHost.Find(Day + "/Get"));
        // Opened again, the day taken offers no sign-in.
        GameHost.Click("SignInTips/Close");
        GameHost.Wait(1f);
        GameHost.Click(Day);
        // The missing sign-in button, and not only the tip text, is what shows that a taken day
        // can't be signed again.
        Assert.Null(GameHost.Find("SignInTips/Btn_SignIn"));
        Assert.Equal("[-]已经获得奖励", TestGame.Label("SignInTips/Label_Tips2"));
    }

    [Fact]
    public void GoldBuyAddsTheCoinsAndCountsTheBuyUntilTheDiamondsRunOut()
    {
        Open("MainUI/Data/Coin", "BuyGold/Sprite/Button");
        // The first buy costs 20 of the 100 diamonds and brings 10000 coins, so the coins go from
        // 5000 to 15000 and the next price reads 30.
        Buy("BuyGold/Sprite/Button", 1, "80");
        Assert.Equal("15000", TestGame.Label(Coin));
        Assert.Equal("(今日已购[82e855]1[-][82e855]/5[-])", TestGame.Label("BuyGold/Sprite/availableCoins"));
        Assert.Equal("30", TestGame.Label("BuyGold/Sprite/Label_Current"));
        Assert.Equal("10000", TestGame.Label(GoldBuys + "Item(Clone)/Label_Gold3"));

        // 30 and 50 diamonds more; the second buy doubles its coins.
        Buy("BuyGold/Sprite/Button", 2, "0");
        // 80 − 30 − 50 = 0 diamonds, and 15000 + 10000 + 20000 = 45000 coins.
        Assert.Equal("45000", TestGame.Label(Coin));
        Assert.Equal("(今日已购[82e855]3[-][82e855]/5[-])", TestGame.Label("BuyGold/Sprite/availableCoins"));

        // With 0 diamonds the fourth tap brings up a message box, and the row count stays at
        // three, so no buy was recorded.
        Buy("BuyGold/Sprite/Button", 1, "0");
        Assert.Equal("元宝不足来一发", TestGame.Label("MsgBox/Content"));
        Assert.Equal(3, GameHost.Find(GoldBuys).transform.childCount);
    }

    [Fact]
    public void StaminaBuyAddsTheStaminaAndCountsTheBuyUntilTheDiamondsRunOut()
    {
        Open("MainUI/Data/Strength", "BuyTili/Button_buy");
        // The first stamina buy costs 50: 100 − 50 = 50 diamonds, and the stamina goes 60 + 60 =
        // 120, shown above the 60 cap as 120/60.
        Buy("BuyTili/Button_buy", 1, "50");
        Assert.Equal("购买成功, 体力+60", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Equal("120/60", TestGame.Label(Strength));
        Assert.Equal(1, UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.BuyFatigue].CurrentTime);

        Buy("BuyTili/Button_buy", 1, "0");
        // The second buy spends the last 50 diamonds for another 60 stamina, and the price label
        // then shows 100 for the next buy.
        Assert.Equal("180/60", TestGame.Label(Strength));
        Assert.Equal("100", TestGame.Label("BuyTili/Label_gold"));

        Buy("BuyTili/Button_buy", 1, "0");
        Assert.Equal("元宝不足来一发", TestGame.Label("MsgBox/Content"));
        // After the refusal the stamina stays at 180/60.
        Assert.Equal("180/60", TestGame.Label(Strength));
    }

    [Fact]
    public void HolidayRewardIsTakenIntoTheCoins()
    {
        const string Task = "Single/Sprite/ClipView/Panel/ItemRoot/Item0/";
        Open("MainUI/Btns_Right/UIgridTwo/single", Task + "Button");
        // The tasks' states come in their own answer, which the tap checks.
        for (int i = 0; i < 100 && UIDataManager.Instance.role.HolidayTask == null; i++)
        {
            GameHost.Wait(0.1f);
        }
        GameHost.Click(Task + "Button");

        // 5000 + 1000 coins from the holiday task's reward.
        Assert.Equal("6000", TestGame.WaitForLabel(Coin, "6000"));
        Assert.Equal("奖励领取成功", TestGame.Label("TipsMsg/Label_tips"));
        // The half-second wait comes before the check that the taken task's button is gone.
        GameHost.Wait(0.5f);
        Assert.Null(GameHost.Find(Task + "Button"));
    }

    [Fact]
    public void FlashSaleBuyLowersTheStockAndAddsTheStaminaUntilTheDiamondsRunOut()
    {
        Open("MainUI/Btns_Right/UIgridTwo/flashSale", FlashItem + "Btn_Buy");
        // The offer costs 50 and adds 60 stamina, and its stock drops by one with each buy: 99,
        // then 98.
        Buy(FlashItem + "Btn_Buy", 1, "50");
        Assert.Equal("购买成功", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Equal("120/60", TestGame.Label(Strength));
        Assert.Equal("99", TestGame.Label(FlashItem + "DesCount"));

        Buy(FlashItem + "Btn_Buy", 1, "0");
        Assert.Equal("98", TestGame.Label(FlashItem + "DesCount"));

        Buy(FlashItem + "Btn_Buy", 1, "0");
        // Here the refusal is a tip, not the message box of the gold and stamina buys, and the
        // stock stays at 98.
        Assert.Equal("元宝不足", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Equal("98", TestGame.Label(FlashItem + "DesCount"));
    }

    [Fact]
    public void SevenDayChargeRewardIsTakenIntoTheCoins()
    {
        const string Target = "DoubleJoeActivities/qiri/ClipView/Panel/ItemRoot/Item0/";
        Open("MainUI/Btns_Right/UIgridTwo/doubleJoe", Target + "Button");
        GameHost.Click(Target + "Button");

        // 5000 + 10000 coins from the seven-day reward; the button is gone once the reward is
        // taken.
        Assert.Equal("15000", TestGame.WaitForLabel(Coin, "15000"));
        Assert.Equal("奖励领取成功", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Null(GameHost.Find(Target + "Button"));
    }

    [Fact]
    public void TaskRewardIsTakenAndTheTaskShowsDone()
    {
        const string Task = "Task/Tab/0/Panel/ItemRoot/Item0/";
        Open("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item1", Task + "Btn_Get");
        GameHost.Click(Task + "Btn_Get");

        // 100 + 10 diamonds from the task reward; the task with id 1002 in the role's first task
        // list ends up Rewarded.
        Assert.Equal("110", TestGame.WaitForLabel(Gold, "110"));
        Assert.Equal("任务领取成功", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Equal("初战:通关第1章第1关", TestGame.Label(Task + "Label_Name"));
        Assert.Null(GameHost.Find(Task + "Btn_Get"));
        Assert.Equal(TaskTypeEnuem.Rewarded, UIDataManager.Instance.role.CurrTasks.CurrTaskList[0].Find(t => t._id == "1002").IsFinish);
    }
}
