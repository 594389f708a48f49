/*
 * Drives the guild building through GameHost clicks and typing and reads the results back through
 * TestGame labels, against the game's seeded data. Every test starts with OpenGuild. The two tests
 * that need a guild of the player's own then call Create, which leaves them on that guild's
 * screens. Tap's wait lets several taps in one test each register.
 */
using Xunit;

// The guild building (Map/Guild): the guild list, a search, a guild made by the player and its own screens.
public class GuildTests
{
    /// <summary>
    /// Every path here is this prefix plus a relative path, so the trailing slash is needed for the
    /// concatenation.
    /// </summary>
    const string Guild = "CenterAnchor/Guild/Tab/";

    // From the main UI, opens the guild list.
    static void OpenGuild()
    {
        TestGame.ToMainUI();
        Assert.True(GameHost.Click("Map/Guild"));
        // Waiting for Item1 rather than Item0 makes sure the list holds at least two rows before
        // any test reads them.
        Assert.NotNull(TestGame.WaitFor(Guild + "GuildList/GuildList/ClipView/Panel/ItemRoot/Item1"));
    }

    // Taps a button (each refuses a second tap within a second) and gives the message it shows.
    static string Tap(string path)
    {
        Assert.True(GameHost.Click(path));
        // 1.1 s is just past the one-second refusal, so a Tap that follows right after is taken.
        GameHost.Wait(1.1f);
        return TestGame.Label("TipsMsg/Label_tips");
    }

    // Makes the guild 蜀汉 from the guild list: its name and description, then its icon's three steps.
    static void Create()
    {
        Assert.True(GameHost.Click(Guild + "GuildList/GuildList/Btn_Create"));
        GameHost.Type(Guild + "GuildList/CreateGuild/Input_Name", "蜀汉");
        GameHost.Type(Guild + "GuildList/CreateGuild/Input_Description", "同心协力");
        Tap(Guild + "GuildList/CreateGuild/Button");
        // The icon screen takes one confirm per step; ScreensG2Tests shows its title changing
        // after the first.
        for (int i = 0; i < 3; i++)
        {
            Tap(Guild + "GuildIconSetting/Btn_Confirm");
        }
        // WaitForLabel waits for the leader label to show the expected text; the assert fails if
        // it never does.
        Assert.Equal("会长:小明", TestGame.WaitForLabel(Guild + "Myguild/MyGuild/GuildInfo/MainChar", "会长:小明"));
    }

    [Fact]
    public void AGuildIsMadeWithTheNameSentAndAnEmptyNameIsRefused()
    {
        OpenGuild();
        Assert.True(GameHost.Click(Guild + "GuildList/GuildList/Btn_Create"));
        // The empty name is refused with a tip. Create then taps Btn_Create again and fills both
        // inputs.
        Assert.Equal("请输入公会名称", Tap(Guild + "GuildList/CreateGuild/Button"));

        Create();

        Assert.Equal("公会名称:蜀汉", TestGame.Label(Guild + "Myguild/MyGuild/GuildInfo/Name"));
        Assert.Equal("同心协力", TestGame.Label(Guild + "Myguild/MyGuild/GuildInfo/Detail"));
        Assert.Equal("职位:会长", TestGame.Label(Guild + "Myguild/MyGuild/MyInfo/Job"));
        Assert.Equal("2 /20", TestGame.Label(Guild + "Myguild/MyGuild/GuildInfo/Count/Label"));
        // The create screen shows 5000 coins beforehand (see ScreensG2Tests), so making the guild
        // took 100.
        Assert.Equal("4900", TestGame.Label("MainUI/Data/Coin/Label"));
    }

    [Fact]
    public void ASearchOfAGuildThatDoesNotExistFindsNone()
    {
        OpenGuild();
        Assert.True(GameHost.Click(Guild + "GuildList/GuildList/Btn_Search"));
        GameHost.Type(Guild + "GuildList/SearchGuild/Input_Search", "魏国");

        Assert.Equal("没有搜索到相关公会", Tap(Guild + "GuildList/SearchGuild/Button"));
        // After a search that finds nothing, the search button is no longer found.
        Assert.Null(GameHost.Find(Guild + "GuildList/SearchGuild/Button"));
    }

    [Fact]
    public void JoinOnAGuildAlreadyAppliedToCancelsTheApplication()
    {
        OpenGuild();
        const string TaoYuan = Guild + "GuildList/GuildList/ClipView/Panel/ItemRoot/Item1";
        // In the seeded list, Item1 already carries the applied marker.
        Assert.Equal("(已申请)", TestGame.Label(TaoYuan + "/inviteLabel"));

        Assert.True(GameHost.Click(TaoYuan));
        Tap(Guild + "GuildList/GuildList/Btn_Join");

        // The marker is cleared and no MsgBox is found, so the cancellation goes through without a
        // confirm box.
        Assert.Equal("", TestGame.Label(TaoYuan + "/inviteLabel"));
        Assert.Null(GameHost.Find("MsgBox/Content"));
    }

    [Fact]
    public void ADonationRaisesTheGuildAndTheContributionThatASkillSpends()
    {
        OpenGuild();
        Create();
        Assert.True(GameHost.Click(Guild + "Myguild/MyGuild/Btns/Contribution"));

        Assert.Equal("捐献成功,获得10贡献值", Tap(Guild + "Myguild/GuildContribution/Items/Item1/BuyBtn"));
        Assert.Equal("10/1000", TestGame.Label(Guild + "Myguild/GuildContribution/Exp/ExpLabel"));
        // 4900 before and 3900 after: this donation took 1000 coins. It gave 10 contribution and
        // 10 of the 1000 guild exp.
        Assert.Equal("3900", TestGame.Label("MainUI/Data/Coin/Label"));
        Assert.Equal("同类型每日仅限捐献一次", Tap(Guild + "Myguild/GuildContribution/Items/Item1/BuyBtn"));

        Tap(Guild + "Myguild/GuildContribution/Button_Close");
        Assert.True(GameHost.Click(Guild + "Myguild/TabBtns/GuildMeber"));
        // The member list loads after the tab switch, so the test waits until the row shows the 10
        // just donated.
        Assert.Equal("10", TestGame.WaitForLabel(Guild + "Myguild/Member/ClipView/Panel/ItemRoot/Item0/Devote/Label", "10"));
        Assert.Equal("小明", TestGame.Label(Guild + "Myguild/Member/ClipView/Panel/ItemRoot/Item0/Name/Label"));

        Assert.True(GameHost.Click(Guild + "Myguild/TabBtns/GuildSkill"));
        Assert.Equal("升级成功", Tap(Guild + "Myguild/GuildSkill/ClipView/Panel/ItemRoot/Item1/BuyBtn"));
        Assert.Equal("LV.1", TestGame.Label(Guild + "Myguild/GuildSkill/ClipView/Panel/ItemRoot/Item1/Lv"));
        // The upgrade spent all 10 contribution, 10 → 0. The second tap is refused on the guild's
        // level instead.
        Assert.Equal("我的贡献值:[32CD32]0[-]", TestGame.Label(Guild + "Myguild/GuildSkill/Contribute"));
        Assert.Equal("请先升级公会", Tap(Guild + "Myguild/GuildSkill/ClipView/Panel/ItemRoot/Item1/BuyBtn"));

        Assert.True(GameHost.Click(Guild + "Myguild/TabBtns/GuildStore"));
        // The store tab only raises a tip, so its label is read right after the click without
        // Tap's wait.
        Assert.Equal("该系统暂未开放", TestGame.Label("TipsMsg/Label_tips"));
    }
}
