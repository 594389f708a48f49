using UnityEngine;
using Xunit;

public class LimitDupBattleTests
{
    /// <summary>
    /// Path prefix of the time-limited dungeon list.
    /// </summary>
    const string List = "Dup/Tab/NewLimitDup/";
    /// <summary>
    /// Path prefix of the difficulty choice inside that list.
    /// </summary>
    const string Choice = List + "LimitDupLvChoice/";

    [Fact]
    public void DifficultyOfTheTimeLimitedDungeonIsWonAndTheRewardShowsBackOnTheDungeonScreen()
    {
        TestGame.ToMainUI();
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));

        // The building opens the dungeon list; the coin dungeon's button opens its difficulties.
        GameHost.Click("Map/TimeLimitDup");
        Assert.NotNull(TestGame.WaitFor(List + "Panel/item1/Btn"));
        GameHost.Click(List + "Panel/item1/Btn");
        Assert.NotNull(TestGame.WaitFor(Choice + "Panel/item1/Button"));
        // Three entries are left today.
        Assert.Equal("3次", TestGame.Label(Choice + "LeftNum/valueLab"));

        // The first difficulty: its stage's screen, then the Embattle screen.
        GameHost.Click(Choice + "Panel/item1/Button");
        Assert.NotNull(TestGame.WaitFor("MapMessage/EnterBtn"));
        Assert.Equal("金币来了", TestGame.Label("MapMessage/Title"));
        // The difficulty tap sets the LIMIT mode before the stage screen's enter.
        Assert.Equal(GameManager.GameMODE.LIMIT, GameManager.GAMEMODE);
        GameHost.Click("MapMessage/EnterBtn");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        // The screen takes no commit in its first 0.6 s.
        GameHost.Wait(1f);

        TestGame.TakeTheBag();
        GameManager game = TestGame.Commit();
        Assert.Equal(GameManager.GameMODE.LIMIT, GameManager.GAMEMODE);
        Assert.Equal("15001", DataSource.CurrentEnemyZhen._id);

        // The win: the dungeon's coin on the result panel, the server's reward in the role.
        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 30));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
        Assert.Equal("500", TestGame.WaitForLabel("BattleWin/CoinNum", "500"));
        // The role's 5000 coins plus the dungeon's 500 make 5500.
        Assert.Equal(5500, UIDataManager.Instance.role.RoleInfo.Coin);

        // The exit leads back to the dungeon list on the main scene, which shows the new coin.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor(List + "Panel/item1/Btn"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        // Leaving the battle scene destroys its game manager.
        Assert.Null(GameObject.Find("_GameManager"));
        Assert.Equal("5500", TestGame.Label("MainUI/Data/Coin/Label"));
    }
}
