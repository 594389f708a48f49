using System.Linq;
using UnityEngine;
using Xunit;

public class FirstBattleTests
{
    // A player at TutorialStep 0 (the server on answers-new-account): naming, then the show battle with its opening
    // dialog, the battle, its closing dialog, and the main UI.
    [Fact]
    public void NewPlayerNamedPlaysTheShowBattleWithItsDialogsAndReachesTheMainUI()
    {
        // answers-new-account gives a role at TutorialStep 0, which is what makes the login ask
        // for a name.
        TestGame.Start("answers-new-account");
        Assert.NotNull(TestGame.WaitFor("LoginStart/Btn/GameEnter"));
        GameHost.Click("LoginStart/Btn/GameEnter");
        Assert.NotNull(TestGame.WaitFor("RegisterName/Btn/Login"));
        Assert.Equal(0, UIDataManager.Instance.role.RoleInfo.TutorialStep);
        GameHost.Type("RegisterName/Name/Input", "小明");
        GameHost.Click("RegisterName/Btn/Login");

        // The summoning's two animations, then the opening dialog: five lines, the first 吕布's.
        Assert.Equal("吕布", TestGame.WaitForLabel("Dialog/ShowOb/Enemy/DesName", "吕布"));
        Assert.Equal(SceneControl.SCENE_FIGHT, Application.loadedLevelName);
        Assert.Equal(GameManager.GameMODE.SHOWGAME, GameManager.GAMEMODE);
        Assert.Equal("哼！就你们这群战力5的渣也想阻我成魔神!", TestGame.Label("Dialog/ShowOb/Enemy/DesMs"));
        GameManager game = GameObject.Find("_GameManager").GetComponent<GameManager>();
        // The battle does not start while the opening dialog shows.
        Assert.False(game.MyGameStart);
        // Four taps move from the first of the five lines to the last.
        for (int i = 0; i < 4; i++)
        {
            GameHost.Click("Dialog/BtnMask");
        }
        Assert.Equal("一群不自量力的兽!先让你们成为我成魔的第一批奴仆,然后在去收拾所谓的神吧!", TestGame.Label("Dialog/ShowOb/Enemy/DesMs"));

        // The last click loads the show's teams from SetShowGame and starts the battle.
        GameHost.Click("Dialog/BtnMask");
        Assert.Null(GameHost.Find("Dialog/ShowOb"));
        // This waits up to 5 s (50 × 0.1 s) for the battle to start.
        for (int i = 0; i < 50 && !game.MyGameStart; i++)
        {
            GameHost.Wait(0.1f);
        }
        Assert.True(game.MyGameStart);
        // The show battle is one hero against one enemy.
        Assert.Equal(new[] { "10503" }, game.GameSetup.AllPlayerHeros.Select(h => h.RoleData.HeroId));
        Assert.Equal(new[] { "40506" }, game.GameSetup.AllEnemyHeros.Select(h => h.RoleData.HeroId));

        // The battle won, the closing dialog: seven lines, the first 甄姬's.
        Assert.Equal("甄姬", TestGame.WaitForLabel("Dialog/ShowOb/Enemy/DesName", "甄姬", 30));
        Assert.True(game.GameWin);
        Assert.Equal("这次真的被秒杀了!对不起!", TestGame.Label("Dialog/ShowOb/Enemy/DesMs"));
        // Six taps move from the first of the seven lines to the last.
        for (int i = 0; i < 6; i++)
        {
            GameHost.Click("Dialog/BtnMask");
        }
        Assert.Equal("不过也没什么关系,有你们就已经够了!接受失败的教训吧!成为我忠臣的奴仆吧——噬魂!", TestGame.Label("Dialog/ShowOb/Enemy/DesMs"));

        // The last click plays the closing animations, then the role is made (step 3) and the main UI opens.
        GameHost.Click("Dialog/BtnMask");
        // This allows up to 15 s for the closing animations and the role's making.
        Assert.Equal("小明", TestGame.WaitForLabel("PlayerInfo/Toggle/Label/Nick", "小明", 15));
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Equal(3, UIDataManager.Instance.role.RoleInfo.TutorialStep);
        // 5000 is the coin the other tests start from.
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));
    }
}
