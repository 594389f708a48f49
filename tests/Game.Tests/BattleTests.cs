using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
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

    // From the main UI to the first stage's Fight scene: the chapter map (opened by the main scene's adventure
    // building), the stage, its Enter, then what the Embattle screen's commit does for the team of the two cards.
    static GameManager ToFight()
    {
        Facade.Instance.SendNotification("OPEN_BATTLE");
        Assert.NotNull(TestGame.WaitFor("Chapter0/Sections/item0"));
        GameHost.Click("Chapter0/Sections/item0");
        Assert.NotNull(TestGame.WaitFor("MapMessage/EnterBtn"));
        GameHost.Click("MapMessage/EnterBtn");
        Assert.NotNull(TestGame.WaitFor("Embattle"));

        // The Embattle screen's logic (UiEmbattle) is a component of its art, which is not shipped: its commit
        // (OnEnable's mode, MakeNewDate's team, Mode_Normal's load) is done here, with the heroes' values
        // computed as the main UI's fight value computes them for the team.
        GameManager.GAMEMODE = GameManager.GameMODE.NORMAL;
        DataSource.CurrentPlyaerTeam.Clear();
        for (int i = 0; i < 2; i++)
        {
            HeroConfig hero = UIDataManager.Instance.Bag[i];
            hero.ReFreshHeroConfig();
            DataSource.CurrentPlyaerTeam.Add(new BattleConfig { seat = i + 1, heroID = hero._id, hero = hero });
        }
        SceneControl.Instance.LoadFightLevel(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.sectionSelected, null);
        for (int i = 0; i < 100 && Application.loadedLevelName != SceneControl.SCENE_FIGHT; i++)
        {
            GameHost.Wait(0.1f);
        }
        Assert.Equal(SceneControl.SCENE_FIGHT, Application.loadedLevelName);
        return FightScene.Load();
    }
}

// What the Fight scene holds, made as Unity loads it: its objects (placeholders for the art) with the battle's
// components, linked to each other as in the inspector, and the heroes' art with the events keyed in it.
static class FightScene
{
    public static GameManager Load()
    {
        GameObject gmGo = Root("_GameManager", "GameManager");
        GameObject teamGo = Root("Team", "Team");
        GameObject cameraGo = Root("MainCamera", "MainCamera");
        GameObject uiGo = Root("FightUi", "Untagged");

        GameManager gm = gmGo.GetComponent<GameManager>();
        GameSetup setup = gm.GameSetup = gmGo.GetComponent<GameSetup>();
        setup.GameManager = gm;
        setup.SkillBiSha = gmGo.GetComponent<SkillBiSha>();
        setup.SkillLeaderData = gmGo.GetComponent<SkillLeaderData>();
        setup.SkillFuJiangData = gmGo.GetComponent<SkillFuJiangData>();
        setup.SkillLianXie = gmGo.GetComponent<SkillLianXie>();
        setup.DropSystem = gmGo.GetComponent<DropSystem>();
        gmGo.transform.Find("Middle").GetComponent<MiddleManager>();
        MyPoolManager pools = setup.MyPoolManager = gmGo.GetComponent<MyPoolManager>();
        foreach (string pool in new[] { "FlashLabel", "CriLabel", "Hurt1", "Hurt2", "Hurt3", "PreDeath" })
        {
            pools.MyPrePoolNames.Add(pool);
            pools.MyPreGameObjects.Add(EngineHost.CreatePlaceholderPrefab(pool));
            pools.MyNums.Add(3);
            pools.MyParents.Add(pools.PoolParent);
            pools.MyScale.Add(Vector3.one);
        }

        TeamMainManager main = gm.TeamMainManager = setup.TeamMainManager = teamGo.GetComponent<TeamMainManager>();
        main.GameManager = gm;
        cameraGo.GetComponent<Camera>();
        main.MainCameraManager = cameraGo.GetComponent<MainCameraManager>();
        main.MainCameraManager.GameManager = gm;
        main.PlayerTeamManager = setup.PlayerTeam = Team(teamGo, "PlayerTeam", "Player", gm, main);
        main.EnemyTeamsManagers = new[]
        {
            main.EnemyTeamManager1 = setup.EnemyTeam1 = Team(teamGo, "EnemyTeam1", "Enemy", gm, main),
            main.EnemyTeamManager2 = setup.EnemyTeam2 = Team(teamGo, "EnemyTeam2", "Enemy", gm, main),
            main.EnemyTeamManager3 = setup.EnemyTeam3 = Team(teamGo, "EnemyTeam3", "Enemy", gm, main)
        };

        UiSkillManager skillUi = setup.UiSkillManager = uiGo.transform.Find("UiSkillManager").GetComponent<UiSkillManager>();
        skillUi.Seats = Enumerable.Range(0, 7).Select(i => skillUi.transform.Find("Seat" + i).GetComponent<UISeat>()).ToArray();
        uiGo.GetComponent<FightWinManager>();
        newBattleWin result = gm.NewBattleWin = uiGo.transform.Find("BattleWin").GetComponent<newBattleWin>();
        result.GameManager = gm;
        result.Starts = Enumerable.Range(0, 3).Select(i => result.WinGameObject.transform.Find("Star" + i).gameObject).ToArray();
        foreach (GameObject hidden in new[] { result.WinGameObject, result.FailGameObject, result.ExitBotton })
        {
            hidden.SetActive(false);
        }
        uiGo.transform.Find("SpecialSkill").GetComponent<SpecialSkill>();
        uiGo.transform.Find("Energy").GetComponent<EnergyManager>();
        EffectImageManager effects = gm.EffectImageManager = setup.EffectImageManager = uiGo.transform.Find("EffectImage").GetComponent<EffectImageManager>();
        effects.ImageEfIcon = effects.Icon.GetComponent<ImageEfIcon>();

        foreach (CardsConfig card in DataReader.heroBaseConfigNameDic.Values)
        {
            HeroArt(card._id);
        }
        foreach (GameObject root in new[] { gmGo, teamGo, cameraGo, uiGo })
        {
            root.SetActive(true);
        }
        return gm;
    }

    static GameObject Root(string name, string tag)
    {
        GameObject go = EngineHost.CreatePlaceholder(name);
        go.tag = tag;
        go.SetActive(false);
        return go;
    }

    // A team with its six seats, numbered and linked as the editor sets them.
    static TeamManager Team(GameObject parent, string name, string tag, GameManager gm, TeamMainManager main)
    {
        GameObject go = parent.transform.Find(name).gameObject;
        go.tag = tag;
        TeamManager team = go.AddComponent<TeamManager>();
        team.GameManager = gm;
        team.TeamMainManager = main;
        for (int i = 0; i < 6; i++)
        {
            GameObject seat = go.transform.Find("Seat" + i).gameObject;
            seat.tag = tag;
            seat.AddComponent<SeatManager>();
        }
        team.SetupSeatNum();
        team.SetSeat();
        team.SetGetSeatManager();
        team.Seats[0].OtherFightSeat = team.Seats[3];
        team.Seats[3].OtherFightSeat = team.Seats[0];
        return team;
    }

    // A hero's art: the hit keyed in its attack, the effect and the end keyed in its skill.
    static void HeroArt(string cardId)
    {
        GameObject prefab = (GameObject)Resources.Load("Hero/Hero_" + cardId);
        Dictionary<string, List<Spine.Event>> events = prefab.transform.Find("Model").GetComponent<SkeletonAnimation>().skeletonDataAsset.events;
        events["Attack"] = new List<Spine.Event> { new Spine.Event(0.5f, new Spine.EventData("Attack")) };
        events["Skill"] = new List<Spine.Event>
        {
            new Spine.Event(0.4f, new Spine.EventData("Skill")) { Int = 1 },
            new Spine.Event(0.7f, new Spine.EventData("Skill"))
        };
    }
}
