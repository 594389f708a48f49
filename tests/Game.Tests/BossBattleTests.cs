using UnityEngine;
using Xunit;

public class BossBattleTests
{
    const string Bosses = "Boss/BossList/Panel/ItemRoot/";

    [Fact]
    public void TheBossFoughtToItsEndLosesTheDamageFromItsHealthOnTheBossScreen()
    {
        TestGame.ToMainUI();

        // The main UI's Boss button opens the list of strong enemies; the boss has 6000 of its 8000 health left.
        GameHost.Click("MainUI/Btns_Right/UIgridOne/Boss");
        Assert.NotNull(TestGame.WaitFor(Bosses + "Item0/Btns/Fight"));
        Assert.Equal("Lv.10关羽", TestGame.Label(Bosses + "Item0/Label/Boss"));
        // The fight waits for the boss's challenge time, read each second.
        GameHost.Wait(1.5f);
        // A negative span means the challenge time has come; the fight button is clicked only
        // after that.
        Assert.True(BossMediator.Instance.tspan.Ticks < 0);

        // The boss's fight opens the Embattle screen; its commit starts the battle in mode BOSS.
        GameHost.Click(Bosses + "Item0/Btns/Fight");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        Assert.Equal(GameManager.GameMODE.BOSS, GameManager.GAMEMODE);
        Assert.Equal(SceneControl.BattleType.Boss, SceneControl.Instance.battleType);
        GameHost.Wait(1f);
        TestGame.TakeTheBag();
        GameManager game = TestGame.Commit();
        Assert.NotNull(TestGame.WaitFor("FightUi/PlotManagerBoss/BossnameLabel"));
        Assert.Equal("LV10 关羽", TestGame.Label("FightUi/PlotManagerBoss/BossnameLabel"));
        // The battle's boss starts at the full 8000, not at the 6000 shown on the list.
        Assert.Equal(8000, DataSource.Boss.RoleData.HpMax);

        // The team (关羽 of level 20 among them) beats the boss within its 90 seconds: the result panel, and the
        // damage done sent to the server.
        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 120));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
        // A count above zero: the win came before the 90 seconds ran out.
        Assert.NotEqual("0", TestGame.Label("FightUi/TimeCount/UiLabel"));
        // Truncated to a whole number; the checks below use this int.
        int damage = (int)DataSource.MakeDamageBoss;
        Assert.True(damage > 0);
        // In the battle itself the boss's health reaches zero or below, whatever the list keeps.
        Assert.True((int)DataSource.Boss.RoleData.Hp_Current <= 0);

        // The exit leads back to the main UI; the boss screen shows the boss's health less the damage.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor("MainUI/Btns_Right/UIgridOne/Boss"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find("_GameManager"));
        GameHost.Wait(1f);
        GameHost.Click("MainUI/Btns_Right/UIgridOne/Boss");
        Assert.NotNull(TestGame.WaitFor(Bosses + "Item0/Btns/Detail"));
        GameHost.Click(Bosses + "Item0/Btns/Detail");
        // The list keeps 6000 less the damage, never below 0: a damage of 2500 shows 3500/8000,
        // one of 7000 shows 0/8000.
        Assert.Equal("剩余血量: " + System.Math.Max(0, 6000 - damage) + "/8000", TestGame.Label("Boss/BossDetail/BossInfo/Label/HP"));
        // The same value as a share of 8000, compared to three decimals: 3500 / 8000 = 0.4375.
        Assert.Equal((float)System.Math.Max(0, 6000 - damage) / 8000, UIDataManager.Instance.bossList[0].CurrHealth / 8000, 3);
    }
}
