using System;
using Xunit;

// The welfare screen (NewActivity): its tabs with the server's sample activities, a level gift's claim and the
// stamina gift of the hour.
public class WelfareTests
{
    const string Level = "NewActivity/levelbg/ClipView/Panel/ItemRoot/";

    // From the main UI, taps a way in and waits for the screen's first-charge gift.
    static void Open(string button)
    {
        TestGame.ToMainUI();
        Assert.True(GameHost.Click(button));
        // The first-charge gift is what the screen shows on opening, whichever tab was tapped.
        Assert.NotNull(TestGame.WaitFor("NewActivity/firstPunch/Rewards/Grid1"));
    }

    static void Tab(string name)
    {
        Assert.True(GameHost.Click("NewActivity/Panel/item_" + name + "/Btn_" + name));
        // Gives the tab 0.3 s of frames to fill its rows.
        GameHost.Wait(0.3f);
    }

    [Fact]
    public void TabsShowTheSevenDaysAndEachActivity()
    {
        TestGame.ToMainUI();
        GameHost.Click("MainUI/Btns_Right/UIgridOne/Qiri");
        // The seven-day rows fill in after the screen opens, so the third row's text is waited
        // for.
        Assert.Equal("拥有3名武将", TestGame.WaitForLabel("NewActivity/qiri/ClipView/Panel/ItemRoot/Item2/Label", "拥有3名武将"));
        Assert.Equal("活动名称：初入乱世", TestGame.Label("NewActivity/qiri/Detail/Label_name"));

        Tab("firstPunch");
        Assert.Equal("x1万", TestGame.Label("NewActivity/firstPunch/Rewards/Grid1/Count"));
        Tab("tili");
        Assert.Equal("21:00-23:00", TestGame.Label("NewActivity/tili/Sprite/Sprite/Sprite3/Label_time"));
        Assert.Equal("50", TestGame.Label("NewActivity/tili/Sprite/Sprite/Sprite3/Label_tili"));
        Tab("level");
        Assert.Equal("等级1", TestGame.Label(Level + "Item6/Label"));
        Tab("jihuoma");
        Assert.NotNull(GameHost.Find("NewActivity/Activation/Button_Receive"));
        Tab("leiji");
        Assert.Equal("累计充值500元宝", TestGame.Label("NewActivity/leiji/ClipView/Panel/ItemRoot/Item1/Label"));
        Tab("single");
        Assert.Equal("单笔充值送好礼2026/12/1-2036/11/28[-]", TestGame.Label("NewActivity/single/Sprite/Sprite/Label"));
        Tab("wishTree");
        Assert.Equal("x20", TestGame.WaitForLabel("NewActivity/wishTree/Sprite/Sprite/SpriteBg/Rewards/Grid0/Count", "x20"));
    }

    [Fact]
    public void LevelGiftReachedIsClaimedOntoTheMainUI()
    {
        Open("MainUI/Btns_Right/UIgridOne/FirstRecharge");
        Tab("level");

        Assert.True(GameHost.Click(Level + "Item6/Button"));

        Assert.Equal("奖励领取成功", TestGame.WaitForLabel("TipsMsg/Label_tips", "奖励领取成功"));
        // The level 1 gift adds 2000 coins: 5000 becomes 7000.
        Assert.Equal("7000", TestGame.Label("MainUI/Data/Coin/Label"));
        // Claimed: the gift shows it taken, with no button to claim it again.
        Assert.NotNull(GameHost.Find(Level + "Item6/Sprite_yijing"));
        // Click gives false because the claim button is gone.
        Assert.False(GameHost.Click(Level + "Item6/Button"));
        Assert.Equal("7000", TestGame.Label("MainUI/Data/Coin/Label"));
    }

    // Puts the local zone where the machine's clock shows the given hour; the stamina tab reads the hour of the
    // server's time in the local zone.
    static void LocalHour(int hour)
    {
        // Gives the offset in -12..11. The +36 keeps the left side of % positive. With hour 12 at
        // UTC hour 3: (12 - 3 + 36) % 24 - 12 = 9.
        int ahead = (hour - DateTime.UtcNow.Hour + 36) % 24 - 12;
        // The Etc/GMT zones carry the reversed sign: Etc/GMT-9 is nine hours ahead of UTC.
        Environment.SetEnvironmentVariable("TZ", ahead >= 0 ? "Etc/GMT-" + ahead : "Etc/GMT+" + -ahead);
        // Makes TimeZoneInfo.Local read TZ again instead of its cached zone.
        TimeZoneInfo.ClearCachedData();
    }

    static void ClaimStamina(int hour)
    {
        LocalHour(hour);
        Open("MainUI/Btns_Right/UIgridOne/FirstRecharge");
        Tab("tili");
        Assert.True(GameHost.Click("NewActivity/tili/Sprite/Sprite/SpriteBg/Buttonbg"));
    }

    [Fact]
    public void StaminaGiftIsClaimedInItsHoursAndRefusedOutsideThem()
    {
        // The old zone, possibly null, is restored in finally so later tests see the machine's
        // zone.
        string zone = Environment.GetEnvironmentVariable("TZ");
        try
        {
            ClaimStamina(15);
            Assert.Equal("未到领取时间", TestGame.Label("TipsMsg/Label_tips"));
            // Hour 15 lies outside both gift windows, so stamina stays at 60 of 60.
            Assert.Equal("60/60", TestGame.Label("MainUI/Data/Strength/Label"));

            // The lunch gift was last taken on an earlier day (the sample's LastGainRewardTime): today it is given again.
            ClaimStamina(12);
            Assert.Equal("体力领取成功", TestGame.WaitForLabel("TipsMsg/Label_tips", "体力领取成功"));
            Assert.Equal("11:00-13:00", TestGame.Label("NewActivity/tili/Sprite/Sprite/SpriteBg/Label_time"));
            // The gift adds 30, so 60 becomes 90, above the maximum of 60.
            Assert.Equal("90/60", TestGame.WaitForLabel("MainUI/Data/Strength/Label", "90/60"));
            Assert.Null(GameHost.Find("NewActivity/tili/Sprite/Sprite/SpriteBg/Buttonbg"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void LevelGiftNotReachedIsRefused()
    {
        // The welfare screen has a second way in from the menu.
        Open("Menu/Item2");
        Tab("level");

        // The first row's gift asks for a higher level than the new player's.
        Assert.True(GameHost.Click(Level + "Item0/Button"));

        Assert.Equal("等级不够", TestGame.Label("TipsMsg/Label_tips"));
        // A refusal leaves the coins at the starting 5000.
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));
    }
}
