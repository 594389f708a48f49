using UnityEngine;
using Xunit;

public class IntrusionBattleTests
{
    /// <summary>
    /// Path prefix of every object of the intrusion screen.
    /// </summary>
    const string Screen = "Intrusion/";

    [Fact]
    public void IntrusionIsMarchedOnWonAndTheFeatsShowBackOnTheIntrusionScreen()
    {
        TestGame.ToMainUI();

        // The main UI's button asks the server's limits, which say the intrusion runs, then opens its screen.
        GameHost.Click("MainUI/Btns_Right/UIgridTwo/Intrusion");
        Assert.NotNull(TestGame.WaitFor(Screen + "Rank/ClipView/Panel/ItemRoot/Item2"));
        // Opening the intrusion sets the main scene's news flag at index 30.
        Assert.True(MainSceneManager.HasNews[30]);
        Assert.Equal("行军令:[32CD32]0/150[-]", TestGame.Label(Screen + "Content/Xingjunling/Value"));
        Assert.Equal("我的排名:[32CD32] 3[-]", TestGame.Label(Screen + "Rank/MyInfo/Name/Label"));
        Assert.Equal("120", TestGame.Label(Screen + "Rank/MyInfo/Rank/Label"));
        Assert.Equal("总功勋值:[32CD32] 12800[-]", TestGame.Label(Screen + "Rank/AllGognxu/Value"));

        // Without ten march orders the march asks to buy them; the server's answer fills them up.
        GameHost.Click(Screen + "Content/Sections/item1");
        Assert.NotNull(TestGame.WaitFor("MsgBox/Btn_Confirm"));
        Assert.Equal("确定花费50元宝补满行军令", TestGame.Label("MsgBox/Content"));
        GameHost.Click("MsgBox/Btn_Confirm");
        // The refill costs the 50 diamonds of the message, so the role's 100 diamonds become 50.
        Assert.Equal("行军令:[32CD32]150/150[-]", TestGame.WaitForLabel(Screen + "Content/Xingjunling/Value", "行军令:[32CD32]150/150[-]"));
        Assert.Equal(50, UIDataManager.Instance.role.RoleInfo.Diamond);

        // A march whose screen is closed while it rolls the enemy goes no further.
        GameHost.Wait(1f);
        GameHost.Click(Screen + "Content/Sections/item1");
        GameHost.Wait(1f);
        Assert.True(GameHost.Click(Screen + "Btn_Close"));
        // Six seconds is longer than the roll of the enemy, so a march still running would have
        // opened Embattle by now.
        GameHost.Wait(6f);
        Assert.Null(GameHost.Find("Embattle"));
        GameHost.Click("MainUI/Btns_Right/UIgridTwo/Intrusion");
        Assert.NotNull(TestGame.WaitFor(Screen + "Rank/ClipView/Panel/ItemRoot/Item2"));

        // The march: the enemy met (the intrusion's own stage list), then the Embattle screen. A button takes one tap
        // a second.
        GameHost.Wait(1f);
        GameHost.Click(Screen + "Content/Sections/item1");
        Assert.Equal("遭遇[32CD32]南蛮先锋[-]", TestGame.WaitForLabel(Screen + "AgainstRole/Namelab", "遭遇[32CD32]南蛮先锋[-]"));
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        Assert.Equal(GameManager.GameMODE.INTRUSION, GameManager.GAMEMODE);
        Assert.Equal("301-1", DataSource.CurrentEnemyZhen._id);
        // The screen takes no commit in its first 0.6 s.
        GameHost.Wait(1f);

        TestGame.TakeTheBag();
        GameManager game = TestGame.Commit();
        Assert.Equal(GameManager.GameMODE.INTRUSION, GameManager.GAMEMODE);
        Assert.Equal(SceneControl.BattleType.INTRUSION, SceneControl.Instance.battleType);

        // The win; the server's answer to its end gives the new feats and takes ten march orders.
        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 40));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
        Assert.Equal(320, IntrusionMediator.Instance.Mydata.mFeats);
        // Ten march orders of the 150 are spent: 150 - 10 = 140.
        Assert.Equal(140, UIDataManager.Instance.role.RoleInfo.Shas);

        // The exit leads back to the intrusion screen, which shows the feats and the ranking of the win.
        GameHost.Click("BattleWin/ExitBotton");
        // The ranking label changes last, after the scene load; up to 15 seconds. The rank goes
        // from 3 to 2.
        Assert.Equal("我的排名:[32CD32] 2[-]", TestGame.WaitForLabel(Screen + "Rank/MyInfo/Name/Label", "我的排名:[32CD32] 2[-]", 15));
        Assert.Equal("MainScene", Application.loadedLevelName);
        // Leaving the battle scene destroys its game manager.
        Assert.Null(GameObject.Find("_GameManager"));
        Assert.Equal("320", TestGame.Label(Screen + "Rank/MyInfo/Rank/Label"));
        // The win's 200 feats (120 to 320) raise the total from 12800 to 13000.
        Assert.Equal("总功勋值:[32CD32] 13000[-]", TestGame.Label(Screen + "Rank/AllGognxu/Value"));
        Assert.Equal("小明", TestGame.Label(Screen + "Rank/ClipView/Panel/ItemRoot/Item1/Name/Label"));
        Assert.Equal("行军令:[32CD32]140/150[-]", TestGame.Label(Screen + "Content/Xingjunling/Value"));
    }
}
