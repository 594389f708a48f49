using UnityEngine;
using Xunit;

public class FiefWarBattleTests
{
    const string Fief = "NationalWar/MyTerritory/";

    [Fact]
    public void APlunderIsWonAndItsCoinAndTheNextPlundersPriceAreReadBack()
    {
        TestGame.ToMainUI();
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));

        // The national war building opens the player's fief: its yield, the price of a plunder, its defence.
        GameHost.Click("Map/NationalWar");
        Assert.Equal("1000", TestGame.WaitForLabel(Fief + "CostLab/Cost", "1000"));
        Assert.Equal("600/小时", TestGame.Label(Fief + "Yield/Label_1"));
        Assert.Equal(0, FengFieldData.Instance.myRoleFiefConfig.Num);

        // Plunder: the server's opponent with his defence, then the Embattle screen in mode FIELD.
        GameHost.Click(Fief + "Button_Plunder");
        Assert.Equal("张角", TestGame.WaitForLabel("NationalWar/Plunder/Label_Name", "张角"));
        Assert.Equal("Lv.8", TestGame.Label("NationalWar/Plunder/Label_Level"));
        Assert.Equal("800", TestGame.Label("NationalWar/Plunder/Label_Coin"));
        GameHost.Click("NationalWar/Plunder/Button_Plunder");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        Assert.Equal(GameManager.GameMODE.FIELD, GameManager.GAMEMODE);
        Assert.Equal(-1, FengFieldData.Instance.isRevenge);
        // The screen takes no commit in its first 0.6 s.
        GameHost.Wait(1f);

        for (int i = 0; i < 2; i++)
        {
            GameHost.Click("Embattle/Trigger_Row1");
            Assert.NotNull(TestGame.WaitFor("BagSelect/ClipView/Panel/ItemRoot/Item" + i));
            GameHost.Wait(0.5f);
            GameHost.Click("BagSelect/ClipView/Panel/ItemRoot/Item" + i);
        }
        GameHost.Click("Embattle/Trigger_Commit");
        for (int i = 0; i < 100 && GameObject.Find("_GameManager") == null; i++)
        {
            GameHost.Wait(0.1f);
        }
        Assert.Equal(SceneControl.SCENE_FIGHT, Application.loadedLevelName);
        GameManager game = GameObject.Find("_GameManager").GetComponent<GameManager>();
        Assert.Equal(GameManager.GameMODE.FIELD, GameManager.GAMEMODE);
        Assert.Equal(1, DataSource.MyFieldEnemys.Count);
        Assert.Equal("enemy-card-1", DataSource.MyFieldEnemys[1]._id);

        // The win: the server's answer to the plunder gives its coin, counted on the result panel and into the role;
        // the count of plunders goes up.
        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 120));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
        Assert.Equal("800", TestGame.WaitForLabel("BattleWin/CoinNum", "800"));
        Assert.Equal(5800, UIDataManager.Instance.role.RoleInfo.Coin);
        Assert.Equal(1, FengFieldData.Instance.myRoleFiefConfig.Num);
        Assert.False(FengFieldData.Instance.myRoleFiefConfig.IsProtect);

        // The exit leads to the main UI with the coin; the fief, opened again, asks the price of a second plunder.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor("MainUI/Data/Coin/Label"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find("_GameManager"));
        Assert.Equal("5800", TestGame.WaitForLabel("MainUI/Data/Coin/Label", "5800"));
        GameHost.Click("Map/NationalWar");
        Assert.Equal("2000", TestGame.WaitForLabel(Fief + "CostLab/Cost", "2000"));
    }
}
