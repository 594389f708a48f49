using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The objects of the game's scenes that carry its scripts, made as Unity loads each scene: blank placeholders for
// the art, with the scripts on them and their inspector references linked as the code reads them.
public static class Scenes
{
    // The main scene's buildings, in the order of MainSceneManager's menu indexes.
    public static readonly string[] Buildings =
    {
        "Adventure", "Store", "Mail", "Challenge", "Draw", "Talent", "Tower", "Guild",
        "Unopened", "NationalWar", "TimeLimitDup", "Experience", "Oracle", "Rank"
    };

    // The buildings whose button is their "Icon" child, as MainSceneManager.Awake reads them.
    static readonly int[] IconButtons = { 1, 3, 5, 6, 13 };

    public static void Load(string level)
    {
        if (level == SceneControl.SCENE_MAIN)
            MainScene();
        else if (level == SceneControl.SCENE_FIGHT)
            Fight();
    }

    // The Embattle panel of the start scene's UI, with its logic (UiEmbattle) on it.
    public static void Embattle(GameObject uiRoot)
    {
        Transform panel = uiRoot.transform.Find("Camera/CenterAnchor/Embattle");
        panel.gameObject.SetActive(false);
        UiEmbattle embattle = panel.GetComponent<UiEmbattle>();
        embattle.Row1 = panel.Find("Rows/Row1").GetComponent<MyUiGrid>();
        embattle.Row2 = panel.Find("Rows/Row2").GetComponent<MyUiGrid>();
        embattle.Row1.Row = 1;
        embattle.Row2.Row = 2;
        embattle.Row1.GridOhter = embattle.Row2;
        embattle.Row2.GridOhter = embattle.Row1;
        embattle.HintManager = panel.Find("HintManager").GetComponent<HintManager>();
        embattle.HintManager.gameObject.SetActive(false);
        embattle.EmbatPlotWarning = panel.Find("EmbatPlotWarning").GetComponent<EmbatPlotWarning>();
        embattle.AttackModeSeatList = Enumerable.Range(0, 7).Select(i => panel.Find("Seats/Seat" + i).GetComponent<UISprite>()).ToList();
        embattle.Bag.gameObject.tag = "Bag";
        // What the screen sets while it runs is empty in the inspector.
        embattle.CurrentCard = embattle.AidHero = embattle.AidHeroGameObject = embattle.DragObj = embattle.HitOb = null;
        GameObject card = EngineHost.CreatePlaceholderPrefab("CardItem");
        card.GetComponent<CardItem>();
        card.GetComponent<MyDragDrop>();
        embattle.PreCardItem = card;
        GameObject bar = EngineHost.CreatePlaceholderPrefab("UiBloodBar");
        bar.GetComponent<BloodBarExp>();
        embattle.PreBloodBar = bar;
    }

    // The guild panel, which the game finds under the centre anchor, as its prefab (not shipped) holds it: the tab of
    // the guild's own page on, the page a made guild opens on; the inputs' default texts, which the game compares.
    public static void Guild(GameObject uiRoot)
    {
        Transform panel = uiRoot.transform.Find("Camera/CenterAnchor/Guild");
        panel.gameObject.SetActive(false);
        panel.Find("Tab/Myguild/TabBtns/MyGuild").GetComponent<UIToggle>().value = true;
        panel.Find("Tab/GuildList/CreateGuild/Input_Name/Label").GetComponent<UILabel>().text = "请输入公会名称";
        panel.Find("Tab/GuildList/CreateGuild/Input_Description/Label").GetComponent<UILabel>().text = "公会描述不超过50个字";
        panel.Find("Tab/GuildList/SearchGuild/Input_Search/Label").GetComponent<UILabel>().text = "请输入公会名称";
    }

    // The panels of the UI (closed until opened) whose art keeps a part hidden until a tap shows it: the sign-in's
    // reward tips, the level activity's picture and the part-equipment's compound panel.
    public static void HiddenParts(GameObject uiRoot)
    {
        string[,] parts = { { "LoginAward", "SignInTips" }, { "LevelActivity", "Panel_bg" }, { "Compound", "Tab/PartEquip/Compound" } };
        for (int i = 0; i < parts.GetLength(0); i++)
        {
            Transform panel = uiRoot.transform.Find("Camera/CenterAnchor/" + parts[i, 0]);
            panel.gameObject.SetActive(false);
            panel.Find(parts[i, 1]).gameObject.SetActive(false);
        }
    }

    // The main scene: the map's buildings under MainSceneManager, each with its red dot ("News").
    static void MainScene()
    {
        GameObject root = Root("MainScene", "Untagged");
        MainSceneManager manager = root.GetComponent<MainSceneManager>();
        manager.Map = root.transform.Find("Map").GetComponent<DragRotationObject>();
        manager.Sprites = new UISprite[Buildings.Length];
        for (int i = 0; i < Buildings.Length; i++)
        {
            Transform building = manager.Map.transform.Find(Buildings[i]);
            if (IconButtons.Contains(i))
                building.Find("Icon");
            manager.Sprites[i] = building.Find("News").GetComponent<UISprite>();
        }
        manager.Map.transform.Find("Guild/fire_r_003").GetComponent<Renderer>();
        manager.Map.transform.Find("Guild/fire_r_004").GetComponent<Renderer>();
        manager.GuideList = Children(root, "Guide", 4);
        manager.newGuideList = Children(root, "NewGuide", 6);
        manager.GuidelistLabels = manager.GuideList.Select(g => g.transform.Find("Label").GetComponent<UILabel>()).ToArray();
        foreach (GameObject guide in manager.newGuideList)
        {
            guide.SetActive(false);
        }
        root.SetActive(true);
    }

    static GameObject[] Children(GameObject root, string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => root.transform.Find(name + i).gameObject).ToArray();
    }

    // The Fight scene: the battle's managers, the teams with their seats, the camera and the battle UI, and the
    // heroes' art with the events keyed in it.
    static void Fight()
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
        // The arena's enemy team carries its talents' manager.
        setup.EnemyTeam1.TalentSkillManager = setup.EnemyTeam1.GetComponent<TalentSkillManager>();

        UiSkillManager skillUi = setup.UiSkillManager = uiGo.transform.Find("UiSkillManager").GetComponent<UiSkillManager>();
        skillUi.Seats = Enumerable.Range(0, 7).Select(i => skillUi.transform.Find("Seat" + i).GetComponent<UISeat>()).ToArray();
        // The skill bar's seats queue their skills on the bar's manager (the arena's and the fief war's battles use
        // them by themselves); a seat shows once a hero takes it.
        skillUi.GameManager = gm;
        foreach (UISeat seat in skillUi.Seats)
        {
            seat.UiSkillManager = skillUi;
            seat.GameManager = gm;
            seat.gameObject.SetActive(false);
        }
        uiGo.GetComponent<FightWinManager>();
        newBattleWin result = gm.NewBattleWin = uiGo.transform.Find("BattleWin").GetComponent<newBattleWin>();
        result.GameManager = gm;
        result.Starts = Enumerable.Range(0, 3).Select(i => result.WinGameObject.transform.Find("Star" + i).gameObject).ToArray();
        foreach (GameObject hidden in new[] { result.WinGameObject, result.FailGameObject, result.ExitBotton })
        {
            hidden.SetActive(false);
        }
        // The arena's result and its exit show once the server has answered the win.
        result.PvpWinGameObject.SetActive(false);
        result.ExitButton4.SetActive(false);
        uiGo.transform.Find("SpecialSkill").GetComponent<SpecialSkill>();
        uiGo.transform.Find("Energy").GetComponent<EnergyManager>();
        EffectImageManager effects = gm.EffectImageManager = setup.EffectImageManager = uiGo.transform.Find("EffectImage").GetComponent<EffectImageManager>();
        effects.ImageEfIcon = effects.Icon.GetComponent<ImageEfIcon>();

        ShowGame(gm, setup, uiGo);
        Boss(gm, uiGo);

        // The first battle comes before the game's data is read.
        if (DataReader.heroBaseConfigNameDic != null)
        {
            foreach (CardsConfig card in DataReader.heroBaseConfigNameDic.Values)
            {
                HeroArt(card._id);
            }
        }
        foreach (GameObject root in new[] { gmGo, teamGo, cameraGo, uiGo })
        {
            root.SetActive(true);
        }
    }

    // The new player's first battle (SHOWGAME): the guide that opens the scripted scene (the DialogBox prefab with its
    // four animations and its pass button), the dialog box of the battle UI, and the show's teams as the inspector
    // sets them on SetShowGame: the player's 关羽 against 吕布.
    static void ShowGame(GameManager gm, GameSetup setup, GameObject uiGo)
    {
        gm.GuideMameger = gm.transform.Find("GuideMananger").GetComponent<GuideMananger>();
        GameObject box = (GameObject)Resources.Load("DialogBox");
        DialogBox dialogBox = box.GetComponent<DialogBox>();
        dialogBox.PassBtn = box.transform.Find("PassBtn").GetComponent<UIButton>();
        dialogBox.SkeletonAnimations = Enumerable.Range(0, 4).Select(i => box.transform.Find("Animation" + i).GetComponent<SkeletonAnimation>()).ToList();

        // The box's plain parts (ShowOb, BtnMask, and each side's name, words and art) are the placeholders of the
        // inspector; the sides, the player's and the enemy's, are in ShowOb.
        DialogView view = uiGo.transform.Find("Dialog").GetComponent<DialogView>();
        view.Player = view.ShowOb.transform.Find("Player").GetComponent<DialogItemCr>();
        view.Enemy = view.ShowOb.transform.Find("Enemy").GetComponent<DialogItemCr>();
        view.ShowOb.SetActive(false);

        SetShowGame show = setup.SetShowGame = gm.transform.Find("SetShowGame").GetComponent<SetShowGame>();
        show.MyHeroNum = 1;
        show.MyHeroSeats[0] = 1;
        show.MyHeroId[0] = "10503";
        show.MyHeroAtk[0] = 500;
        show.MyHeroLife[0] = 5000;
        show.MyHeroHit[0] = 100;
        show.MyHeroQulity[0] = 5;
        show.MyHeroSkillCd[0] = 10;
        show.MyEnemyHeroNum = 1;
        show.MyEnemySeats[0] = 1;
        show.MyEnemyId[0] = "40506";
        show.MyEnemyAtk[0] = 50;
        show.MyEnemyLife[0] = 1000;
        show.MyEnemyHit[0] = 100;
        show.MyEnemyQulity[0] = 5;
        show.MyEnemySkillCd[0] = 10;
        show.MyEnemyScale[0] = Vector3.one;
        HeroArt("10503");
        HeroArt("40506");
    }

    // The world boss's battle (BOSS): the boss's health bar and skill bar over the battle UI, and the count of its
    // seconds.
    static void Boss(GameManager gm, GameObject uiGo)
    {
        PlotManagerBoss boss = gm.PlotManagerBoss = uiGo.transform.Find("PlotManagerBoss").GetComponent<PlotManagerBoss>();
        boss.GameManager = gm;
        boss.PlotManagerBossCd = boss.transform.Find("PlotManagerBossCd").GetComponent<PlotManagerBossCd>();
        uiGo.transform.Find("TimeCount").GetComponent<TimeCount>();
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
