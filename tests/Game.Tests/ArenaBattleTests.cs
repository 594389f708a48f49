using UnityEngine;
using Xunit;

public class ArenaBattleTests
{
    const string Arena = "Challenge/Center/MainView/";

    [Fact]
    public void AnOpponentOfTheArenaIsChallengedAndTheNewRankIsShownBackOnTheArena()
    {
        TestGame.ToMainUI();

        // The challenge building opens the arena on the player's rank, tries and the opponents of the server's list.
        GameHost.Click("Map/Challenge/Icon");
        // The opponents come from the server's list, so the name is waited for; the labels after
        // it are read once it shows.
        Assert.Equal("甘翼德", TestGame.WaitForLabel(Arena + "Challenge/Role/Label_Name", "甘翼德"));
        Assert.Equal("200", TestGame.Label(Arena + "MyRoleInfo/Ranking/Label_Ranking"));
        // The tries left sit inside a colour tag: 5 of 5 before any challenge.
        Assert.Equal("[32CD32]5[-] / 5", TestGame.Label(Arena + "MyRoleInfo/Chance/Label_Time"));
        // The first opponent stands at 180, above the player's 200.
        Assert.Equal("排名:180", TestGame.Label(Arena + "Challenge/Role/Label_Ranking"));

        // The first opponent's challenge: its team for the battle, then the Embattle screen.
        GameHost.Click(Arena + "Challenge/Role/Button_Challenge");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        Assert.Equal(GameManager.GameMODE.PVP, GameManager.GAMEMODE);
        Assert.Equal("role-2", Global.ChallengeRole._id);
        Assert.Single(Global.ChallengeRoleZhenConfig);
        // The screen takes no commit in its first 0.6 s.
        GameHost.Wait(1f);

        TestGame.TakeTheBag();
        GameManager game = TestGame.Commit();
        Assert.Equal(GameManager.GameMODE.PVP, GameManager.GAMEMODE);
        // The enemy team is the opponent's defending team.
        Assert.Same(Global.ChallengeRoleZhenConfig, DataSource.JjcCurrentEnemyZhen);
        Assert.Equal("card-21", DataSource.JjcCurrentEnemyZhen[1]._id);

        // The win; the server's answer to its end gives the role its new rank; the result shows the old rank, the new
        // one, the score, the battle points and the ingots won.
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitButton4", 150));
        Assert.True(game.GameWin);
        Assert.NotNull(GameHost.Find("BattleWin/PvpWinGameObject"));
        // Old rank 200, new rank 180, and the gain 20 = 200 - 180.
        Assert.Equal("200", TestGame.Label("BattleWin/CrankLabel"));
        Assert.Equal("180", TestGame.Label("BattleWin/TrankLabel"));
        Assert.Equal("20", TestGame.Label("BattleWin/MrankLabel"));
        // Waited for rather than read: these two may be set after the ranks.
        Assert.Equal("10", TestGame.WaitForLabel("BattleWin/WinPointlLabel", "10"));
        Assert.Equal("10", TestGame.WaitForLabel("BattleWin/GoldLabel", "10"));
        // The role keeps the new rank, which the arena shows after the exit.
        Assert.Equal(180, UIDataManager.Instance.role.jjcRank);

        // The exit leads back to the arena, on the new rank and one try less.
        GameHost.Click("BattleWin/ExitButton4");
        Assert.Equal("180", TestGame.WaitForLabel(Arena + "MyRoleInfo/Ranking/Label_Ranking", "180"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find("_GameManager"));
        // One challenge used: 4 of 5 tries left.
        Assert.Equal("[32CD32]4[-] / 5", TestGame.Label(Arena + "MyRoleInfo/Chance/Label_Time"));
    }
}
