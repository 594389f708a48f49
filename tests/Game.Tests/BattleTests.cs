using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void StageOfTheChapterMapIsWonAndTheResultLeadsBackToTheMainUI()
    {
        TestGame.ToMainUI();
        GameManager game = ToFight();

        Assert.NotNull(TestGame.WaitFor("BattleWin/WinGameObject", 30));
        Assert.NotNull(TestGame.WaitFor("BattleWin/ExitBotton"));
        Assert.True(game.GameWin);
        Assert.Equal(3, DataSource.Win_star);
        Assert.Equal("100", TestGame.Label("BattleWin/CoinNum"));
        Assert.Equal(9, UIDataManager.Instance.GetLevelLastTimes(1, 1));

        GameHost.Click("BattleWin/ExitBotton");
        Assert.NotNull(TestGame.WaitFor("PlayerInfo/Toggle/Label/Nick"));
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find("_GameManager"));
    }

    [Fact]
    public void EmbattleRefusesToFightWithAnEmptyTeam()
    {
        TestGame.ToMainUI();
        ToEmbattle();

        GameHost.Click("Embattle/Trigger_Commit");
        Assert.Equal("没有能上场的武将", TestGame.Label("Embattle/HintManager/UILabel"));
        Assert.Equal("MainScene", Application.loadedLevelName);

        // The bag closed with no card shows the team's cards again; a second refusal hides them behind its hint.
        GameHost.Click("Embattle/Trigger_Row1");
        Assert.NotNull(TestGame.WaitFor("BagSelect/Btn_Close"));
        GameHost.Click("BagSelect/Btn_Close");
        Assert.True(UITool.camera3D.enabled);
        GameHost.Click("Embattle/Trigger_Commit");
        Assert.False(UITool.camera3D.enabled);
    }

    // From the main UI to the Embattle screen of the first stage: the adventure building, the stage, its Enter.
    static void ToEmbattle()
    {
        GameHost.Click("Map/Adventure");
        Assert.NotNull(TestGame.WaitFor("Chapter0/Sections/item0"));
        GameHost.Click("Chapter0/Sections/item0");
        Assert.NotNull(TestGame.WaitFor("MapMessage/EnterBtn"));
        GameHost.Click("MapMessage/EnterBtn");
        Assert.NotNull(TestGame.WaitFor("Embattle/Trigger_Commit"));
        // The screen takes no commit in its first 0.6 s.
        GameHost.Wait(1f);
    }

    // The Embattle screen: each card of the bag put on the team through a tap on a row, then the commit, to the
    // Fight scene.
    static GameManager ToFight()
    {
        ToEmbattle();
        TestGame.TakeTheBag();
        Assert.Equal("20", TestGame.Label("Embattle/LabelLeadshipCurrent"));
        return TestGame.Commit();
    }
}
