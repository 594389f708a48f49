/*
 * Each test opens one screen from the main UI, by a tap through Open or by a PureMVC notification,
 * and reads what it shows for the test player. Three tests also tap a button that is refused and
 * check the tip. Open and WaitForText wait for a label to hold text rather than for an object to
 * exist, and both return that text so the first assert can read it.
 */
using PureMVC.Patterns;
using Xunit;

// The screens of the notices, the strength purchase, the equipment, the holiday and flash-sale activities, the
// card attributes, the ranking, the talents and the big wheel, opened from the main UI.
public class ScreensG4Tests
{
    const string Equips = "EquipBag/ClipView/Panel/ItemRoot/";
    const string SingleItems = "Single/Sprite/ClipView/Panel/ItemRoot/";

    // Goes to the main UI, taps a button there and waits for a label of the screen it opens to show text.
    static string Open(string button, string label)
    {
        TestGame.ToMainUI();
        GameHost.Click(button);
        return WaitForText(label);
    }

    /// <summary>
    /// Polls every 0.1 s for up to 10 s while the label is null or empty, then returns its text
    /// whatever it is, so a timeout shows up as an empty or null value in the caller's assert.
    /// </summary>
    static string WaitForText(string path)
    {
        for (float t = 0; t < 10 && string.IsNullOrEmpty(TestGame.Label(path)); t += 0.1f)
        {
            GameHost.Wait(0.1f);
        }
        return TestGame.Label(path);
    }

    [Fact]
    public void NoticeButtonShowsTheFirstNoticeOfTheServer()
    {
        Assert.Equal("开服公告", Open("MainUI/Btns_Right/UIgridOne/Notice", "NewNotice/Content/Title/Value"));

        Assert.Equal("欢迎来到三国，新服开启，登录即送好礼。", TestGame.Label("NewNotice/Content/ContentLab"));
    }

    [Fact]
    public void StrengthShowsThePriceAndAmountOfAStrengthPurchase()
    {
        // The strength screen offers 60 stamina for 50 diamonds, the price the stamina buy test
        // spends first.
        Assert.Equal("50", Open("MainUI/Data/Strength", "BuyTili/Label_gold"));

        Assert.Equal("60", TestGame.Label("BuyTili/Label_tili"));
    }

    [Fact]
    public void EquipmentMenuListsTheWeaponsWithTheBestFirst()
    {
        // The info panel shows the first weapon, Qinggang Sword, with none owned; the second row
        // is Iron Sword.
        Assert.Equal("Qinggang Sword", Open("Menu/Item4", "EquipBag/Info/Name"));

        Assert.Equal("拥有：0", TestGame.Label("EquipBag/Info/Count"));
        Assert.Equal("Iron Sword", TestGame.Label(Equips + "Item1/Name"));
    }

    [Fact]
    public void CompoundOfAWeaponShowsItsMaterialsAndRefusesWithoutThem()
    {
        Open("Menu/Item4", "EquipBag/Info/Name");
        GameHost.Click("EquipBag/Info/Btn_Compound");

        // 0/2 of the first material and a 2000-coin cost; without the materials the compound
        // button gives the tip checked next.
        Assert.Equal("0/2", WaitForText("Equip/Compound/Materials/Item0/Count"));
        Assert.Equal("2000", TestGame.Label("Equip/Compound/Coin/Label"));
        GameHost.Click("Equip/Compound/Btn_Compound");
        Assert.Equal("缺少合成材料", TestGame.Label("TipsMsg/Label_tips"));
    }

    [Fact]
    public void HolidayShowsTheTasksOfEachDayAndRefusesAnUnfinishedOne()
    {
        Assert.Equal("登录游戏", Open("MainUI/Btns_Right/UIgridTwo/single", SingleItems + "Item0/Label"));

        Assert.Equal("活动时间:2026/1/1-2030/12/31", TestGame.Label("Single/Sprite/SpriteTitle/Label_time"));
        // The tasks' states come in their own answer, which the tap checks.
        for (int i = 0; i < 100 && UIDataManager.Instance.role.HolidayTask == null; i++)
        {
            GameHost.Wait(0.1f);
        }
        // The second task is unfinished, so its button is refused with a tip.
        GameHost.Click(SingleItems + "Item1/Button");
        Assert.Equal("任务未完成", TestGame.Label("TipsMsg/Label_tips"));
        // The second tab replaces the list with its own tasks, and the first row is read again.
        GameHost.Click("Single/Sprite/TabBtn/ActivityTwo");
        Assert.Equal("购买一次体力", TestGame.Label(SingleItems + "Item0/Label"));
    }

    [Fact]
    public void FlashSaleListsTheOffersWithTheirPrices()
    {
        const string Item = "FlashSale/ClipView/Panel/ItemRoot/Item0/";
        Assert.Equal("体力大礼", Open("MainUI/Btns_Right/UIgridTwo/flashSale", Item + "DesName"));

        // Old price 100, current price 50; the flash-sale buy test spends that 50.
        Assert.Equal("100", TestGame.Label(Item + "DesOldCost"));
        Assert.Equal("50", TestGame.Label(Item + "DesCurrentCost"));
    }

    [Fact]
    public void UpgradeOfTheHeadCardShowsItsLevelAndLeadership()
    {
        TestGame.ToMainUI();
        // What the upgrade task's button sends.
        Facade.Instance.SendNotification("OPEN_UPGRADE", UIDataManager.Instance.HeadCard);

        // The level and the card name are read at once after the leadership label has text; the
        // name path starts at CardUpgrade(Clone), not under CardAttribute.
        Assert.Equal("10", WaitForText("CardAttribute/LeftTab/Card/LeaderShip"));
        Assert.Equal("等级:[e66e6e]1[-]", TestGame.Label("CardAttribute/Tab/CardUpgrade(Clone)/Detail/Level"));
        Assert.Equal("Zhao Yun", TestGame.Label("CardUpgrade(Clone)/Card/MainCard/Detials/Item1/Name"));
    }

    [Fact]
    public void RankButtonListsTheStrongestPlayersAndThePlayersPlace()
    {
        const string Fight = "Rank/Tab/Fight/";
        Assert.Equal("甘翼德", Open("MainUI/Btns_Right/UIgridTwo/Rank", Fight + "ClipView/Panel/ItemRoot/Item0/Name/Label"));

        Assert.Equal("52000", TestGame.Label(Fight + "ClipView/Panel/ItemRoot/Item0/Fight/Label"));
        // The top player has 52000 fight, and the test player's own place is 150.
        Assert.Equal("150", TestGame.Label(Fight + "MyRank/Rank/Label"));
    }

    [Fact]
    public void TalentShowsThePlayersTalentLevelAndTheNextTalent()
    {
        TestGame.ToMainUI();
        GameHost.Click("Map/Talent/Icon");

        Assert.Equal("Lv.0", WaitForText("NewValent/Label_Level"));
        Assert.Equal("0", TestGame.Label("NewValent/Label_SP"));
        // The next talent's name is only checked for being non-empty, not for a particular value.
        Assert.False(string.IsNullOrEmpty(TestGame.Label("NewValent/Next/Label_Name")));
    }

    [Fact]
    public void BigWheelShowsThePrizesAndRefusesASpinWithoutLuck()
    {
        Assert.Equal("x10", Open("MainUI/Btns_Right/UIgridTwo/BigWheel", "BigWheel/Sprite_Bg/Item/Label1"));

        Assert.Equal("幸运值:0", TestGame.Label("BigWheel/Sprite_Bg/LuckyNum"));
        // With 0 luck, a single spin is refused with the tip checked next.
        GameHost.Click("BigWheel/Sprite_Bg/Button_One");
        Assert.Equal("幸运值不足", TestGame.Label("TipsMsg/Label_tips"));
    }
}
