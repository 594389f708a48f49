using UnityEngine;
using Xunit;

/// <summary>
/// Climbs the first group of tower floors in one battle and returns to the tower screen.
/// </summary>
public class TowerBattleTests
{
    const string Tower = "Dup/Tab/NewPataDup/";

    [Fact]
    public void FloorsOfTheTowerAreClimbedAndTheNextFloorsOpenBackOnTheTowerScreen()
    {
        TestGame.ToMainUI();

        // The tower building opens the tower screen on the first group of floors; the next group is closed.
        GameHost.Click("Map/Tower/Icon");
        // Waiting for the second group makes sure both groups are built before their buttons are
        // checked.
        Assert.NotNull(TestGame.WaitFor(Tower + "Panel/Grid/Item1"));
        Assert.NotNull(GameHost.Find(Tower + "Panel/Grid/Item0/Btn"));
        GameHost.Click(Tower + "Panel/Grid/Item1/Bg");
        Assert.Null(GameHost.Find(Tower + "Panel/Grid/Item1/Btn"));
        Assert.Equal(0, UIDataManager.Instance.role.RoleInfo.MaxFloorNum);

        // The first group's button: its floors for the battle, then the Embattle screen.
        GameHost.Click(Tower + "Panel/Grid/Item0/Bg");
        GameHost.Click(Tower + "Panel/Grid/Item0/Btn");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        // The first group holds five floors, 10001 to 10005, one enemy formation each.
        Assert.Equal(5, DataSource.PaTaZhenConfigs.Count);
        Assert.Equal("10001", DataSource.PaTaZhenConfigs[0]._id);
        // The screen takes no commit in its first 0.6 s.
        GameHost.Wait(1f);

        TestGame.TakeTheBag();
        GameManager game = TestGame.Commit();
        Assert.Equal(GameManager.GameMODE.INFINITI, GameManager.GAMEMODE);
        Assert.Equal("10001", DataSource.CurrentEnemyZhen._id);

        // The win after the fifth floor's enemy, one wave a floor; the server's answer raises the highest floor.
        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 90));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
        Assert.Equal(5, game.Wave);
        // The fifth wave's enemy is the group's last floor.
        Assert.Equal("10005", DataSource.CurrentEnemyZhen._id);
        Assert.Equal(5, UIDataManager.Instance.role.RoleInfo.MaxFloorNum);

        // The exit leads back to the tower screen with the prize of the win; the next group of floors is open.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor(Tower + "DupPrize/Button"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        // The fight scene's manager is gone once the main scene is back.
        Assert.Null(GameObject.Find("_GameManager"));
        Assert.Equal("恭喜你通过本关，获得额外奖励", TestGame.Label(Tower + "DupPrize/Gos/Label_Title2"));
        GameHost.Click(Tower + "DupPrize/Button");
        Assert.Null(GameHost.Find(Tower + "DupPrize/Button"));
        GameHost.Click(Tower + "Panel/Grid/Item1/Bg");
        Assert.NotNull(GameHost.Find(Tower + "Panel/Grid/Item1/Btn"));
        // Only the selected group shows its button.
        Assert.Null(GameHost.Find(Tower + "Panel/Grid/Item0/Btn"));
    }
}
