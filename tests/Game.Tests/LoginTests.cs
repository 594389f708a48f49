/*
 * Three login-flow tests: the start screen shows its enter button and server label; reaching the
 * main UI leaves the nick, 5000 coins and no login prefab; and an empty name is refused with a
 * tip.
 */
using Xunit;

public class LoginTests
{
    [Fact]
    public void StartShowsTheLoginScreenWithTheServerOfTheList()
    {
        TestGame.Start();

        Assert.NotNull(TestGame.WaitFor("LoginStart/Btn/GameEnter"));
        Assert.Equal("本地服务器", TestGame.Label("LoginStart/Btn/Server/Label"));
    }

    [Fact]
    public void NewPlayerGoesThroughNamingAndFirstCardToTheMainUI()
    {
        TestGame.ToMainUI();

        Assert.Equal("小明", TestGame.Label("PlayerInfo/Toggle/Label/Nick"));
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));
        Assert.Null(GameHost.Find("LoginPrefabNormal(Clone)"));
    }

    [Fact]
    public void EmptyNameIsRefused()
    {
        TestGame.ToNaming();

        GameHost.Type("RegisterName/Name/Input", "");
        GameHost.Click("RegisterName/Btn/Login");

        Assert.Equal("请输入名称", TestGame.Label("TipsMsg/Label_tips"));
        // The login button still being found shows that the refusal kept the player on the naming
        // screen.
        Assert.NotNull(GameHost.Find("RegisterName/Btn/Login"));
    }
}
