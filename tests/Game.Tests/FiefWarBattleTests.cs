using UnityEngine;
using Xunit;

public class FiefWarBattleTests
{
    const string Fief = "NationalWar/MyTerritory/";
    const string Mines = "NationalWar/NeutralTerritory/Sections/item0";
    const string Foes = "NationalWar/Revenge/ClipView/Panel/ItemRoot/Item0";

    [Fact]
    public void APlunderIsWonAndItsCoinAndTheNextPlundersPriceAreReadBack()
    {
        TestGame.ToMainUI();
        Assert.Equal("5000", TestGame.Label("MainUI/Data/Coin/Label"));

        // The national war building opens the player's fief: its yield, the price of a plunder, its defence.
        GameHost.Click("Map/NationalWar");
        // The first plunder costs 1000. It rises to 2000 after one plunder; a revenge leaves it at
        // 1000.
        Assert.Equal("1000", TestGame.WaitForLabel(Fief + "CostLab/Cost", "1000"));
        Assert.Equal("600/小时", TestGame.Label(Fief + "Yield/Label_1"));
        // Num counts the plunders made. It goes from 0 to 1 only on a plunder.
        Assert.Equal(0, FengFieldData.Instance.myRoleFiefConfig.Num);

        // Plunder: the server's opponent with his defence, then the Embattle screen in mode FIELD.
        GameHost.Click(Fief + "Button_Plunder");
        Assert.Equal("张角", TestGame.WaitForLabel("NationalWar/Plunder/Label_Name", "张角"));
        Assert.Equal("Lv.8", TestGame.Label("NationalWar/Plunder/Label_Level"));
        // The plunder promises 800 coin, the sum the win later pays.
        Assert.Equal("800", TestGame.Label("NationalWar/Plunder/Label_Coin"));
        GameHost.Click("NationalWar/Plunder/Button_Plunder");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        Assert.Equal(GameManager.GameMODE.FIELD, GameManager.GAMEMODE);
        // isRevenge is -1 for a plunder and 1 for a revenge.
        Assert.Equal(-1, FengFieldData.Instance.isRevenge);
        // The screen takes no commit in its first 0.6 s.
        GameHost.Wait(1f);

        GameManager game = CommitTwoCards();
        Assert.Equal(1, DataSource.MyFieldEnemys.Count);
        // The opponent's defence holds one card, read under the key 1.
        Assert.Equal("enemy-card-1", DataSource.MyFieldEnemys[1]._id);

        // The win: the server's answer to the plunder gives its coin, counted on the result panel and into the role;
        // the count of plunders goes up.
        WaitForTheWin(game);
        Assert.Equal("800", TestGame.WaitForLabel("BattleWin/CoinNum", "800"));
        // 5000 + 800 = 5800.
        Assert.Equal(5800, UIDataManager.Instance.role.RoleInfo.Coin);
        Assert.Equal(1, FengFieldData.Instance.myRoleFiefConfig.Num);
        // Protection is off after this plunder.
        Assert.False(FengFieldData.Instance.myRoleFiefConfig.IsProtect);

        // The exit leads to the main UI with the coin; the fief, opened again, asks the price of a second plunder.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor("MainUI/Data/Coin/Label"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find("_GameManager"));
        // The label is polled because the main UI fills it after loading.
        Assert.Equal("5800", TestGame.WaitForLabel("MainUI/Data/Coin/Label", "5800"));
        GameHost.Click("Map/NationalWar");
        Assert.Equal("2000", TestGame.WaitForLabel(Fief + "CostLab/Cost", "2000"));
    }

    [Fact]
    public void ANeutralMineIsTakenAndShownHeldByThePlayer()
    {
        TestGame.ToMainUI();

        // The fief's other tab lists the neutral mines; the mine 铁矿 is held by 董卓.
        GameHost.Click("Map/NationalWar");
        Assert.NotNull(TestGame.WaitFor(Fief + "Sections/itemMy"));
        // This wait lets the tab's tap through the one-tap-a-second rule.
        GameHost.Wait(1f);
        GameHost.Click(Fief + "Sections/itemMy");
        Assert.Equal("铁矿\n300/小时\n董卓", TestGame.WaitForLabel(Mines + "/Label", "铁矿\n300/小时\n董卓"));
        GameHost.Click(Mines);
        Assert.Equal("董卓", TestGame.Label("NationalWar/NeutralMine/Label_Owner"));
        // Only the holder may harvest, so there is no harvest button while 董卓 holds the mine.
        Assert.Null(GameHost.Find("NationalWar/NeutralMine/Button_Harvest"));

        // The attack on the holder: the Embattle screen in mode FIELD against his defence.
        GameHost.Click("NationalWar/NeutralMine/Button_Occupy");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        Assert.Equal(1, FengFieldData.Instance.type);
        // type and FieldNum are both 1 for this mine's attack.
        Assert.Equal(1, FengFieldData.Instance.FieldNum);
        GameHost.Wait(1f);
        GameManager game = CommitTwoCards();
        Assert.Equal("enemy-card-2", DataSource.MyFieldEnemys[1]._id);

        // The win: the server's answer gives the mine to the player; a mine brings no coin in the battle.
        WaitForTheWin(game);
        // The mine under key 1 now names the player's role.
        Assert.Equal("role-1", FengFieldData.Instance.countyFiefConfig.CountyFiefInfoDic[1].PlayerId);
        Assert.Equal("0", TestGame.Label("BattleWin/CoinNum"));

        // Back on the main UI, the fief's neutral tab shows the mine held by the player, who may harvest it.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor("MainUI/Data/Coin/Label"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        GameHost.Click("Map/NationalWar");
        Assert.Equal("铁矿\n300/小时\n小明", TestGame.WaitForLabel(Mines + "/Label", "铁矿\n300/小时\n小明"));
        GameHost.Click(Mines);
        Assert.Equal("小明", TestGame.Label("NationalWar/NeutralMine/Label_Owner"));
        Assert.NotNull(GameHost.Find("NationalWar/NeutralMine/Button_Harvest"));
        Assert.NotNull(GameHost.Find("NationalWar/NeutralMine/Button_GiveUp"));
        // The holder gets harvest and give-up in place of occupy.
        Assert.Null(GameHost.Find("NationalWar/NeutralMine/Button_Occupy"));
    }

    [Fact]
    public void ARevengeIsWonAndDoesNotRaiseThePlundersPrice()
    {
        TestGame.ToMainUI();

        // The revenge list: 袁绍 plundered 500 coin from the player.
        GameHost.Click("Map/NationalWar");
        Assert.Equal("1000", TestGame.WaitForLabel(Fief + "CostLab/Cost", "1000"));
        GameHost.Click(Fief + "Button_Revencge");
        Assert.Equal("袁绍", TestGame.WaitForLabel(Foes + "/Label_Name", "袁绍"));
        Assert.Equal("失败!损失500金币", TestGame.Label(Foes + "/LoseLabel"));

        // His fief from the server, then the Embattle screen in mode FIELD against his defence.
        GameHost.Click(Foes + "/ChangelBtn");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        Assert.Equal(1, FengFieldData.Instance.isRevenge);
        Assert.Equal("袁绍", FengFieldData.Instance.enemyFiefConfig.role.Nick);
        GameHost.Wait(1f);
        GameManager game = CommitTwoCards();
        // The revenge fights the foe's own defence card.
        Assert.Equal("enemy-card-3", DataSource.MyFieldEnemys[1]._id);

        // The win gives the server's coin; a revenge does not count as a plunder.
        WaitForTheWin(game);
        Assert.Equal("800", TestGame.WaitForLabel("BattleWin/CoinNum", "800"));
        Assert.Equal(5800, UIDataManager.Instance.role.RoleInfo.Coin);
        // Num stays 0, which is why the plunder price below stays at 1000.
        Assert.Equal(0, FengFieldData.Instance.myRoleFiefConfig.Num);

        // Back on the main UI with the coin; the fief asks the price of a first plunder still.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.Equal("5800", TestGame.WaitForLabel("MainUI/Data/Coin/Label", "5800"));
        GameHost.Click("Map/NationalWar");
        Assert.NotNull(TestGame.WaitFor(Fief + "CostLab/Cost"));
        // The label exists before its price arrives. Reading it at once could pass on a value the
        // server's answer later changes.
        GameHost.Wait(1f);
        // 1000 is the price of a first plunder, so the revenge did not count.
        Assert.Equal("1000", TestGame.Label(Fief + "CostLab/Cost"));
    }

    // Puts the first two cards of the bag on the Embattle screen's first row and commits: the Fight scene in mode FIELD.
    static GameManager CommitTwoCards()
    {
        TestGame.TakeTheBag();
        GameManager game = TestGame.Commit();
        Assert.Equal(GameManager.GameMODE.FIELD, GameManager.GAMEMODE);
        return game;
    }

    // The result panel opens when the server has answered the win.
    static void WaitForTheWin(GameManager game)
    {
        // Fief battles get up to 120 s, longer than the cave's 30 s.
        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 120));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
    }
}
