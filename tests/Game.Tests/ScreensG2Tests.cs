/*
 * Opens each of these screens from the main UI in one of three ways: a main UI button, a building
 * of the map through Tap, or a PureMVC notification sent straight through Facade through Open.
 * Each test then checks labels, and whether child objects are found through Shown, against seeded
 * data. Each opening waits on a path deep in the new screen, usually a list's second row, so the
 * rows are built before anything is read. Paths here start at the screen's own node, without the
 * CenterAnchor prefix that GuildTests uses.
 */
using PureMVC.Patterns;
using Xunit;

// The screens of the sign-in rewards, the strong enemies, the tasks, the shops, the guilds, the dungeons, the
// stage details and the helpers, opened from the main UI.
public class ScreensG2Tests
{
    /// <summary>
    /// Prefix for the rows of the strong enemy list; paths are built by appending ItemN and a child
    /// path.
    /// </summary>
    const string Bosses = "Boss/BossList/Panel/ItemRoot/";
    /// <summary>
    /// Prefix for the rows of the guild list, used by the two tests that open it from the map.
    /// </summary>
    const string Guilds = "Guild/Tab/GuildList/GuildList/ClipView/Panel/ItemRoot/";

    // Sends what the caller of a screen sends where no button of the main UI or the main scene opens it (the
    // stage screen's fight button, the guild list's detail), and waits for the object at path.
    static void Open(string notification, object body, string path)
    {
        // Both callers send a null body.
        Facade.Instance.SendNotification(notification, body);
        // A null here means the screen never showed the awaited object.
        Assert.NotNull(TestGame.WaitFor(path));
    }

    // Taps a building of the main scene's map and waits for the object at path.
    static void Tap(string building, string path)
    {
        GameHost.Click("Map/" + building);
        Assert.NotNull(TestGame.WaitFor(path));
    }

    static bool Shown(string path)
    {
        // True only when GameHost.Find returns an object; used to check markers and buttons on
        // list rows.
        return GameHost.Find(path) != null;
    }

    [Fact]
    public void SignInShowsTheDailyRewardsAndWhichAreTaken()
    {
        TestGame.ToMainUI();
        GameHost.Click("MainUI/Btns_Right/UIgridOne/SignIn");

        const string Items = "LoginAward/ClipView/Panel/ItemRoot/";
        // Waits for the third row, so all three rewards exist before they are checked.
        Assert.NotNull(TestGame.WaitFor(Items + "Item2"));
        Assert.Equal("x1000", TestGame.Label(Items + "Item0/Grid/Count"));
        Assert.True(Shown(Items + "Item0/Get"));
        Assert.Equal("Vip1", TestGame.Label(Items + "Item1/day"));
        Assert.True(Shown(Items + "Item1/AutoEfs_2"));
        // The first day has the Get marker and the third has none, which tells taken rewards from
        // the rest.
        Assert.False(Shown(Items + "Item2/Get"));
    }

    [Fact]
    public void BossButtonListsTheStrongEnemiesAndDetailShowsOne()
    {
        TestGame.ToMainUI();
        GameHost.Click("MainUI/Btns_Right/UIgridOne/Boss");

        // The detail button is tapped only once this row exists.
        Assert.NotNull(TestGame.WaitFor(Bosses + "Item0"));
        Assert.Equal("Lv.10关羽", TestGame.Label(Bosses + "Item0/Label/Boss"));
        Assert.Equal("张飞", TestGame.Label(Bosses + "Item0/Label/Finder"));

        GameHost.Click(Bosses + "Item0/Btns/Detail");
        // The detail shows remaining over total HP, 6000 of 8000, and the attacks left over the
        // maximum, 3 of 3.
        Assert.Equal("剩余血量: 6000/8000", TestGame.Label("Boss/BossDetail/BossInfo/Label/HP"));
        Assert.Equal("可攻击的次数: 3/3", TestGame.Label("Boss/BossDetail/BossInfo/Label_Physical"));
        Assert.Equal("张飞", TestGame.Label("BossDetail/PlayerList/Panel/ItemRoot/Item0/Label/Name"));
    }

    [Fact]
    public void TaskButtonListsTheTasksFinishedFirst()
    {
        TestGame.ToMainUI();
        GameHost.Click("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item1");

        const string Tasks = "Task/Tab/0/Panel/ItemRoot/";
        Assert.NotNull(TestGame.WaitFor(Tasks + "Item1"));
        Assert.Equal("初战:通关第1章第1关", TestGame.Label(Tasks + "Item0/Label_Name"));
        // The finished task comes first with its Btn_Get. The unfinished one after it shows its
        // progress, 1 of 5, and a Goto.
        Assert.True(Shown(Tasks + "Item0/Btn_Get"));
        Assert.Equal("成长:主角等级达到5级", TestGame.Label(Tasks + "Item1/Label_Name"));
        Assert.Equal("1/5", TestGame.Label(Tasks + "Item1/Label_Progress"));
        Assert.True(Shown(Tasks + "Item1/Goto"));

        // A tap on an unfinished task opens the screen where it is done: the store for a draw.
        Assert.Equal("招募:抽卡1次", TestGame.Label(Tasks + "Item2/Label_Name"));
        // The tap is on the row itself, not on its Goto.
        GameHost.Click(Tasks + "Item2");
        Assert.NotNull(TestGame.WaitFor("Store/Btn_Close"));
    }

    [Fact]
    public void ShopOpensOnTheDiamondShopWithThePlayersDiamonds()
    {
        TestGame.ToMainUI();
        const string Gold = "NewShop/Tab/GoldShop/";
        // The Draw building opens the shop on its GoldShop tab. Waiting for Item1 ensures the
        // goods are listed.
        Tap("Draw", Gold + "ClipView/Panel/ItemRoot/Item1");

        Assert.Equal("100", TestGame.Label(Gold + "Gold_icon/Shengdian_lab"));
        Assert.Equal("体力药水", TestGame.Label(Gold + "ClipView/Panel/ItemRoot/Item0/Name"));
        Assert.Equal("20", TestGame.Label(Gold + "ClipView/Panel/ItemRoot/Item0/Cost_icon/Num"));
        // The shop is built without a FriendShop tab.
        Assert.Null(GameHost.Find("NewShop/Tab/FriendShop"));
    }

    [Fact]
    public void GuildOfAPlayerWithoutOneListsTheGuildsToJoin()
    {
        TestGame.ToMainUI();
        Tap("Guild", Guilds + "Item1");

        Assert.Equal("老当益壮   LV.1", TestGame.Label(Guilds + "Item0/Name"));
        Assert.Equal("12/30", TestGame.Label(Guilds + "Item1/Count/Label"));
        // A player without a guild sees the create button under the list.
        Assert.True(Shown("Guild/Tab/GuildList/GuildList/Btn_Create"));
    }

    [Fact]
    public void GuildDetailListsTheGuilds()
    {
        TestGame.ToMainUI();
        // The detail list has no entry from the main UI, so it is opened by its notification.
        Open("OPEN_GUILD_DETAIL", null, "GuildDetail/Tab/GuildList/ClipView/Panel/ItemRoot/Item1");

        Assert.Equal("桃园   LV.3", TestGame.Label("GuildDetail/Tab/GuildList/ClipView/Panel/ItemRoot/Item1/Name"));
    }

    [Fact]
    public void CreatingAGuildLeadsThroughTheIconSettingSteps()
    {
        TestGame.ToMainUI();
        Tap("Guild", Guilds + "Item1");
        GameHost.Click("Guild/Tab/GuildList/GuildList/Btn_Create");
        // 5000 coins before creation; GuildTests sees 4900 after.
        Assert.Equal("当前铜币:5000", TestGame.Label("GuildList/CreateGuild/Label_Copper"));

        GameHost.Type("GuildList/CreateGuild/Input_Name", "蜀汉");
        GameHost.Type("GuildList/CreateGuild/Input_Description", "同心协力");
        // Clicked only once, so the one-second refusal GuildTests waits out never comes into play
        // here.
        GameHost.Click("GuildList/CreateGuild/Button");
        const string Icon = "Guild/Tab/GuildIconSetting/";
        Assert.NotNull(TestGame.WaitFor(Icon + "Btn_Confirm"));
        Assert.Equal("图标选择", TestGame.Label(Icon + "Label_Title"));
        Assert.True(Shown(Icon + "Btn_pre"));

        GameHost.Click(Icon + "Btn_Confirm");
        // One confirm moves the title to the next step, the second of the three that GuildTests'
        // Create walks through.
        Assert.Equal("底纹选择", TestGame.Label(Icon + "Label_Title"));
    }

    [Fact]
    public void TowerDungeonOffersTheFirstGroupOfFloors()
    {
        TestGame.ToMainUI();
        const string Tower = "Dup/Tab/NewPataDup/";
        Tap("Tower/Icon", Tower + "Panel/Grid/Item1");

        Assert.True(Shown(Tower + "Panel/Grid/Item0/Btn"));
        // Only the first floor of the group has its button.
        Assert.False(Shown(Tower + "Panel/Grid/Item1/Btn"));
        Assert.Equal("剩余购买次数：3", TestGame.Label(Tower + "Label_Left"));
    }

    [Fact]
    public void StageOfTheBattleMapShowsItsDetails()
    {
        TestGame.ToMainUI();
        Tap("Adventure", "Chapter0/Sections/item0");
        // The first tap, inside Tap, opens the chapter; this second one selects the stage and
        // opens its message box.
        GameHost.Click("Chapter0/Sections/item0");

        Assert.NotNull(TestGame.WaitFor("MapMessage/EnterBtn"));
        Assert.Equal("初到乱世", TestGame.Label("MapMessage/Title"));
        Assert.Equal("6", TestGame.Label("MapMessage/Detial/Tili/Count"));
    }

    [Fact]
    public void HelperSelectionListsFriendsAndStrangers()
    {
        TestGame.ToMainUI();
        const string Helpers = "AidSelect/ClipView/Panel/ItemRoot/";
        // The helper list is opened by its notification and read once its second row exists; Item0
        // is a friend, Item1 a stranger.
        Open("OPEN_AID_SELECT", null, Helpers + "Item1");

        Assert.Equal("张飞", TestGame.Label(Helpers + "Item0/Label_Name"));
        Assert.Equal("好友", TestGame.Label(Helpers + "Item0/Label_Guild"));
        Assert.Equal("黄忠", TestGame.Label(Helpers + "Item1/Label_Name"));
        Assert.Equal("陌生", TestGame.Label(Helpers + "Item1/Label_Guild"));
    }
}
