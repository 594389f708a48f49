using PureMVC.Patterns;
using Xunit;

// The activity and event screens opened from the main UI: each with the player's sample data of the server.
public class ScreensG5Tests
{
    // From the main UI, taps a button of its right column and waits for the screen it opens.
    static void Open(string button, string screen)
    {
        TestGame.ToMainUI();
        // Click gives false when the button is missing or not clickable, which fails here instead
        // of at the wait.
        Assert.True(GameHost.Click("MainUI/Btns_Right/" + button));
        // Every screen sits under CenterAnchor, so callers give the path below it.
        Assert.NotNull(TestGame.WaitFor("CenterAnchor/" + screen));
    }

    // From the main UI, sends the notification with which the game opens a screen that its main UI button does not
    // open for the sample player (or that has none).
    static void Send(string notification, string screen)
    {
        TestGame.ToMainUI();
        Facade.Instance.SendNotification(notification);
        Assert.NotNull(TestGame.WaitFor("CenterAnchor/" + screen));
    }

    static string Tap(string path)
    {
        // The tip is read with no wait, so this only suits refusals shown within the tap. It gives
        // null if no tip is up.
        Assert.True(GameHost.Click(path));
        return TestGame.Label("TipsMsg/Label_tips");
    }

    [Fact]
    public void ActivityNoticeOpensFromItsButtonAndCloses()
    {
        Open("UIgridTwo/ActivityNotice", "ActivityNotice/Btn_Close");

        GameHost.Click("CenterAnchor/ActivityNotice/Btn_Close");

        Assert.Null(GameHost.Find("CenterAnchor/ActivityNotice"));
    }

    [Fact]
    public void AnnouncementOnTheMainUIScrollsOnToTheServersTips()
    {
        // The main scene's load opens it: winners made up by the client, then a tip of the server.
        TestGame.ToMainUI();
        string text = null;
        // The client's made-up winner lines come first. Only a line in the server's tip colour
        // ends the loop, within 100 waits of 0.1 s.
        for (int i = 0; i < 100 && (text == null || !text.StartsWith("[ff66ff]")); i++)
        {
            text = TestGame.Label("AnnouncementPanel/ClipView/Panel/Label");
            GameHost.Wait(0.1f);
        }

        // Which of the two tips shows first is not fixed, so either passes. A null text fails
        // here.
        Assert.Contains(text, new[] { "[ff66ff]升级武将可以提高战斗力。[-]", "[ff66ff]每天登录可以领取奖励。[-]" });
    }

    [Fact]
    public void LevelGiftsAreUnclaimedAndRefusedBelowTheirLevel()
    {
        Open("UIgridOne/Level", "LevelActivity");

        // Alpha 0 keeps the claimed mark hidden, so the first gift is still unclaimed.
        Assert.Equal(0f, GameHost.Find("LevelActivity/SpriteCon/Sprite1").GetComponent<UISprite>().alpha);
        Assert.Equal("达到指定的等级后可领取", Tap("LevelActivity/SpriteCon/textureSprite1"));
    }

    [Fact]
    public void FundShowsItsGoldAndAsksForVip4()
    {
        Open("UIgridTwo/fund", "FundActivities");

        Assert.Equal("x1000", TestGame.Label("FundActivities/Sprite_Label/Label_1"));
        Assert.Equal("x3000", TestGame.Label("FundActivities/Sprite_Label/Label_6"));
        Assert.Equal("VIP等级不足", Tap("FundActivities/FundBtn"));
        Assert.Equal("请先购买基金,然后达到等级才可以领取!", Tap("FundActivities/Sprite_btn/Btn_1"));
    }

    [Fact]
    public void SevenDayChargeShowsTodaysTargetsAndKeepsLaterDaysShut()
    {
        const string items = "DoubleJoeActivities/qiri/ClipView/Panel/ItemRoot/";
        // Waiting on the second row makes sure both rows read below are built.
        Open("UIgridTwo/doubleJoe", items + "Item1");

        Assert.Equal("0/100", TestGame.Label(items + "Item0/Label_Progress"));
        Assert.Equal("0/500", TestGame.Label(items + "Item1/Label_Progress"));
        // The tap goes to a later day's tab, whose targets cannot be claimed yet.
        GameHost.Click("DoubleJoeActivities/qiri/Sprite/SpriteBtn2");
        Assert.Equal("未到领取时间", Tap(items + "Item0/Button"));
    }

    [Fact]
    public void IntrusionShowsMarchOrdersAndTheFeatsRanking()
    {
        // Its main UI button sends this only while the red dot 30 of MainSceneManager.HasNews is on.
        Send("OPEN_INTRUSION", "Intrusion/Rank/ClipView/Panel/ItemRoot/Item2");

        Assert.Equal("行军令:[32CD32]0/150[-]", TestGame.Label("Intrusion/Content/Xingjunling/Value"));
        Assert.Equal("我的排名:[32CD32] 3[-]", TestGame.Label("Intrusion/Rank/MyInfo/Name/Label"));
        Assert.Equal("孟获克星", TestGame.Label("Intrusion/Rank/ClipView/Panel/ItemRoot/Item0/Name/Label"));
    }

    [Fact]
    public void EquipRefineShowsTheHeadCardAndSwitchesToAnotherOfTheBag()
    {
        // No screen of the game sends this notification.
        Send("OPEN_EquipRefine", "EquipRefine/LeftFrame/Item_card");
        Assert.Equal("Zhao Yun", TestGame.Label("EquipRefine/LeftFrame/Item_card/Detials/Item1/Name"));

        GameHost.Click("EquipRefine/LeftFrame/SwitchingGeneralsBtn");
        Assert.NotNull(TestGame.WaitFor("EquipSelect/Bag/ClipView/Panel/ItemRoot/Item1"));
        GameHost.Click("EquipSelect/Bag/ClipView/Panel/ItemRoot/Item1");

        Assert.Equal("Guan Yu", TestGame.Label("EquipRefine/LeftFrame/Item_card/Detials/Item1/Name"));
        // Picking a card closes the selection screen.
        Assert.Null(GameHost.Find("CenterAnchor/EquipSelect"));
    }
}
