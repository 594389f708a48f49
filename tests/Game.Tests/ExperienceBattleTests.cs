using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ExperienceBattleTests
{
    const string Cave = "NewExperience/";

    [Fact]
    public void FirstStageOfTheCaveIsWonAndTheNextStageOpensBackOnTheCaveScreen()
    {
        TestGame.ToMainUI();

        // The cave building opens the cave screen on its first stage, with the role's three resets.
        GameHost.Click("Map/Experience");
        // AutoEfs_2 marks the stage that is open: IconBg2 for the first stage, IconBg10 for the
        // second.
        Assert.NotNull(TestGame.WaitFor(Cave + "Container2/IconBg2/AutoEfs_2"));
        Assert.Equal("3", TestGame.Label(Cave + "Reword/ExperienceNum/value"));
        Assert.Equal("风中剑客1", TestGame.Label(Cave + "Container2/IconBg2/Label"));
        Assert.Null(GameHost.Find(Cave + "Container2/IconBg10/AutoEfs_2"));
        // MaxLiLian is the cave's progress; it is 0 before the win and 1 after.
        Assert.Equal(0, UIDataManager.Instance.role.RoleInfo.MaxLiLian);

        // The stage's details: its enemy and the way to the Embattle screen.
        GameHost.Wait(1f);
        GameHost.Click(Cave + "Container2/IconBg2");
        Assert.NotNull(TestGame.WaitFor(Cave + "Detail/GoBtn"));
        Assert.Equal("1/15", TestGame.Label(Cave + "Detail/Info/rightInfo/NumLab"));
        Assert.Equal("LV.5", TestGame.Label(Cave + "Detail/Info/rightInfo/LvLab"));
        Assert.Equal(GameManager.GameMODE.EXPERIENCE, GameManager.GAMEMODE);
        Assert.Equal("L1", DataSource.CurrentEnemyZhen._id);
        GameHost.Click(Cave + "Detail/GoBtn");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        // This wait lets the next tap through the one-tap-a-second rule.
        GameHost.Wait(1f);

        // The bag refuses the level-1 card; the level-20 card goes on the cave's team.
        GameHost.Click("Embattle/Trigger_Row1");
        Assert.NotNull(TestGame.WaitFor("BagSelect/ClipView/Panel/ItemRoot/Item1"));
        GameHost.Wait(0.5f);
        GameHost.Click("BagSelect/ClipView/Panel/ItemRoot/Item0");
        Assert.Equal("武将等级不足20级不能选择", TestGame.Label("TipsMsg/Label_tips"));
        GameHost.Click("BagSelect/ClipView/Panel/ItemRoot/Item1");
        Assert.Null(GameHost.Find("BagSelect"));
        // Only one card of leadership 10 is on the team.
        Assert.Equal("10", TestGame.Label("Embattle/LabelLeadshipCurrent"));

        GameManager game = TestGame.Commit();
        Assert.Equal(GameManager.GameMODE.EXPERIENCE, GameManager.GAMEMODE);

        // The win: the health each side keeps for the cave, and the server's answer raising the cave's progress.
        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 30));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
        List<LiLianCardInfoConfig> player = game.GetExpSaveData_Player();
        LiLianCardInfoConfig hero = Assert.Single(player);
        Assert.Equal("card-2", hero._id);
        // The saved health is the hero's health at the battle's end and is above zero. The enemy's
        // saved health is 0.
        Assert.Equal(game.GameSetup.AllPlayerHeros[0].RoleData.Hp, hero.HP);
        Assert.True(hero.HP > 0);
        Assert.Equal(0, Assert.Single(game.GetExpSaveData_Enemy()).HP);
        // A cave win pays no coin.
        Assert.Equal("0", TestGame.Label("BattleWin/CoinNum"));
        Assert.Equal(1, UIDataManager.Instance.role.RoleInfo.MaxLiLian);

        // The exit leads back to the cave screen with the stage's prize; taking it moves the progress to the second stage.
        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor(Cave + "Reward/Button"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        // The battle's GameManager does not outlive the return to MainScene.
        Assert.Null(GameObject.Find("_GameManager"));
        GameHost.Wait(1f);
        GameHost.Click(Cave + "Reward/Button");
        Assert.NotNull(TestGame.WaitFor(Cave + "Container2/IconBg10/AutoEfs_2"));
        Assert.Null(GameHost.Find(Cave + "Reward/Button"));
        Assert.Null(GameHost.Find(Cave + "Container2/IconBg2/AutoEfs_2"));

        // The second stage is the one open to a battle now.
        GameHost.Wait(1f);
        GameHost.Click(Cave + "Container2/IconBg10");
        Assert.NotNull(TestGame.WaitFor(Cave + "Detail/GoBtn"));
        Assert.Equal("2/15", TestGame.Label(Cave + "Detail/Info/rightInfo/NumLab"));
        Assert.Equal("LV.10", TestGame.Label(Cave + "Detail/Info/rightInfo/LvLab"));
        Assert.Equal("L2", DataSource.CurrentEnemyZhen._id);

        // The Embattle screen holds the cave's team of the win, its card's bar at the health the server keeps for it.
        GameHost.Click(Cave + "Detail/GoBtn");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        // GetBattleConfig(3) is the cave's team; exactly one of its places holds a card.
        Assert.Equal("card-2", Assert.Single(UIDataManager.Instance.GetBattleConfig(3), c => c.hero != null).hero._id);
        // The bar stands at half, the health the server keeps for the card.
        Assert.Equal(0.5f, TestGame.WaitFor("UiBloodBar(Clone)").GetComponent<UISlider>().value);
    }
}
