/*
 * Each test reaches the main UI, opens one screen by a tap or, for the forge, by a PureMVC
 * notification, and reads labels, sprites and components through GameHost to check what the screen
 * shows for the test player. OpenHeroMenu and OpenCompound each wait for a known child before
 * returning. WaitUntil polls a condition and then asserts it, and Sprite reads a UISprite name or
 * gives null. Two tests set state directly, the role's level and a slider's value, to reach a case
 * without its usual path.
 */
using System;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

// The screens of the player's panel, store, battle map, bag, forge and fragments, opened from the main UI.
public class ScreensG1Tests
{
    const string BagItems = "Charactar/Tab/Bag/ClipView/Panel/ItemRoot/";
    const string Fragments = "Compound/Tab/PartCard/ClipView/Panel/ItemRoot/";

    // The player taps the portrait on the main UI: the hero menu of the pop box.
    static void OpenHeroMenu()
    {
        TestGame.ToMainUI();
        GameHost.Click("PlayerInfo/Toggle");
        Assert.NotNull(TestGame.WaitFor("PopBox/HeroMenu/Btn/Item0"));
    }

    // The player taps the forge button of the main menu: the fragments.
    static void OpenCompound()
    {
        TestGame.ToMainUI();
        GameHost.Click("Menu/Item5");
        Assert.NotNull(TestGame.WaitFor(Fragments + "Item0/Name"));
    }

    /// <summary>
    /// Polls in 0.1-second waits for up to the given seconds (5 by default, about 50 checks), then
    /// asserts one last evaluation, so a condition met only on the final wait still passes.
    /// </summary>
    static void WaitUntil(Func<bool> done, float seconds = 5)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f)
        {
            GameHost.Wait(0.1f);
        }
        Assert.True(done());
    }

    static string Sprite(string path)
    {
        GameObject go = GameHost.Find(path);
        // Returning null for a missing object lets WaitUntil keep polling while the object does
        // not exist yet, instead of throwing.
        return go == null ? null : go.GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void PortraitTapShowsThePlayerInTheHeroMenu()
    {
        OpenHeroMenu();

        Assert.Equal("小明", TestGame.Label("PopBox/HeroMenu/Label/Name"));
        Assert.Equal("[32CD32]LV.1[-]", TestGame.Label("PopBox/HeroMenu/Label/Level"));
        Assert.StartsWith("60/60", TestGame.Label("PopBox/HeroMenu/Label/Tili"));
    }

    [Fact]
    public void SystemSliderSetsTheMusicVolumeAndResetRestoresIt()
    {
        OpenHeroMenu();
        GameHost.Click("PopBox/HeroMenu/Btn/Item2");
        UISlider slider = TestGame.WaitFor("System/Setting/Music/Slider").GetComponent<UISlider>();

        // The slider's value is set in code rather than dragged; the music volume must follow it
        // to three decimal places.
        slider.value = 0.3f;
        Assert.Equal(0.3f, AudioTool.musicVolume, 3);
        GameHost.Click("System/Setting/Music/Btn_Reset");

        Assert.Equal(1f, AudioTool.musicVolume);
        Assert.Equal(1f, slider.value);
    }

    [Fact]
    public void HeadCardChangeIsRefusedBeforeLevel6()
    {
        OpenHeroMenu();

        GameHost.Click("PopBox/HeroMenu/Btn/Item0");

        Assert.Equal("该功能未开启,6级后开放！", TestGame.Label("TipsMsg/Label_tips"));
        // With no BagSelect object, the refusal came before the selection screen opened.
        Assert.Null(GameHost.Find("BagSelect"));
    }

    [Fact]
    public void BagSelectMakesTheTappedCardTheHeadCard()
    {
        OpenHeroMenu();
        // Setting the role's level to 6 in the data passes the level check that the previous test
        // runs into, without playing up to level 6.
        UIDataManager.Instance.role.RoleInfo.Level = 6;
        GameHost.Click("PopBox/HeroMenu/Btn/Item0");
        Assert.NotNull(TestGame.WaitFor("BagSelect/ClipView/Panel/ItemRoot/Item0"));
        Assert.Equal("援助武将", TestGame.Label("BagSelect/Title"));
        Assert.Equal("Guan Yu", TestGame.Label("BagSelect/ClipView/Panel/ItemRoot/Item0/Detials/Item1/Name"));

        GameHost.Click("BagSelect/ClipView/Panel/ItemRoot/Item0");

        // The tip is polled rather than read once, because it may not be set right after the tap.
        WaitUntil(() => TestGame.Label("TipsMsg/Label_tips") == "Guan Yu已设置为援助武将");
        Assert.Equal("Guan Yu", TestGame.Label("PlayerInfo/Toggle/Detials/Item1/Name"));
        Assert.Null(GameHost.Find("BagSelect"));
    }

    [Fact]
    public void StoreShowsTheFreeDrawsAndTheLuckOfThePlayer()
    {
        TestGame.ToMainUI();
        GameHost.Click("Map/Store/Icon");
        Assert.NotNull(TestGame.WaitFor("Store/Bar/Point"));

        Assert.Equal("30%", TestGame.Label("Store/Bar/Point"));
        Assert.Equal("免费次数:4/5", TestGame.Label("Store/CoinTimeLabel"));
        // Tapping the coin draw button fills the sub view, whose label then reads 9000.
        GameHost.Click("Store/CoinsItem/BtnCoins");
        Assert.Equal("9000", TestGame.Label("Store/SubView/DesShiLianChou"));
    }

    [Fact]
    public void BattleShowsChapterOneUpToTheReachedStage()
    {
        TestGame.ToMainUI();
        GameHost.Click("Map/Adventure");
        string sections = "Battle/Level/ClipView/Panel/Chapter0/Sections/";

        Assert.NotNull(TestGame.WaitFor(sections + "item1/tips"));
        // The chapter title is a sprite name and is polled, because the sections can exist before
        // the title sprite is set.
        WaitUntil(() => Sprite("Battle/Level/Title/Title") == "第1章-初到乱世");
        Assert.Equal("3/24", TestGame.Label("Battle/Level/ModeBtn/Reword/StarAmount"));
        Assert.Null(GameHost.Find(sections + "item0/tips"));
    }

    [Fact]
    public void CharactarShowsTheBagOfThePlayer()
    {
        TestGame.ToMainUI();
        GameHost.Click("Menu/Item0");
        Assert.NotNull(TestGame.WaitFor(BagItems + "Item1/Detials/Item1/Name"));

        Assert.Equal("3/50", TestGame.Label("Charactar/Tab/Bag/Count/Label"));
        Assert.Equal("援助", TestGame.Label(BagItems + "Item0/Label"));
        Assert.Equal("Zhao Yun", TestGame.Label(BagItems + "Item0/Detials/Item1/Name"));
        Assert.Equal("Guan Yu", TestGame.Label(BagItems + "Item1/Detials/Item1/Name"));
    }

    [Fact]
    public void CompoundListsTheFragmentsWithThePlayersCounts()
    {
        OpenCompound();

        Assert.Equal("Zhao Yun", TestGame.Label(Fragments + "Item0/Name"));
        // 0/30: none of the 30 fragments are held, which the detail test below counts on for its
        // refusal.
        Assert.Equal("0/30", TestGame.Label(Fragments + "Item0/Count"));
        Assert.Equal("Guan Yu", TestGame.Label(Fragments + "Item1/Name"));
    }

    [Fact]
    public void FragmentDetailRefusesToCompoundWithTooFewFragments()
    {
        OpenCompound();
        GameHost.Click(Fragments + "Item0");
        string hero = "CardDetail/Tab/PartCard/ClipView/Panel/Hero/";
        Assert.NotNull(TestGame.WaitFor(hero + "Debris/Label"));
        Assert.Equal("Zhao Yun", TestGame.Label(hero + "Name/Name"));
        Assert.Equal("碎片：[32CD32]0/30[-]", TestGame.Label(hero + "Debris/Label"));

        // With 0 of 30 fragments the compound button gives the tip checked next.
        GameHost.Click("CardDetail/Tab/PartCard/Compound");

        Assert.Equal("碎片不足", TestGame.Label("TipsMsg/Label_tips"));
    }

    [Fact]
    public void ForgeShowsTheEvolutionOfTheCard()
    {
        TestGame.ToMainUI();
        // The forge is opened by sending the notification with the first bag card, as a calling
        // screen would, not by a main UI tap.
        Facade.Instance.SendNotification("OPEN_EVOLVE", UIDataManager.Instance.Bag[0]);
        string detail = "Forge/Tab/Evolve/Detail1/";

        Assert.NotNull(TestGame.WaitFor(detail + "Coin/Label"));
        // The cost label is polled until it reads 2000, because WaitFor only makes sure the label
        // exists.
        WaitUntil(() => TestGame.Label(detail + "Coin/Label") == "2000");
        // StartsWith checks only the current HP of 1600 before the arrow, not the value after it.
        Assert.StartsWith("生命：[e75f5f]1600[-]→", TestGame.Label(detail + "Property/HP"));
    }
}
