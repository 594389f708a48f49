/*
 * Drives the game's UI with GameHost clicks and TestGame label reads to check the bag, card
 * detail, equipment and compound screens against the server's answers. Each test first reaches the
 * main UI, most of them through OpenBag. It then taps nodes by scene path and asserts the labels,
 * tips, toggles and role fields that follow. Paths are built by joining the constants with item
 * names, so BagItems + "Item1" names the bag's second card. Repeated taps on one button are spaced
 * by waits, because a button takes one tap a second.
 */
using Xunit;

// The bag's cards (sale, slots, detail), a card's equipment slots, a friend's card and the equipment bag's compound.
public class CardAndEquipTests
{
    /// <summary>
    /// BagItems is built from this path by concatenation, so renaming a node in it breaks every
    /// path under it.
    /// </summary>
    const string Bag = "Charactar/Tab/Bag/";
    const string BagItems = Bag + "ClipView/Panel/ItemRoot/";
    const string Equipment = "CardAttribute/Tab/Equipment/";

    // The main menu's bag, on the player's three cards.
    static void OpenBag()
    {
        TestGame.ToMainUI();
        GameHost.Click("Menu/Item0");
        // The third card's name appearing is the sign that the bag's list has filled. The half
        // second after it passes before the caller taps.
        Assert.NotNull(TestGame.WaitFor(BagItems + "Item2/Detials/Item1/Name"));
        GameHost.Wait(0.5f);
    }

    [Fact]
    public void SaleOfTheChosenCardPaysItsWorth()
    {
        OpenBag();
        // The first tap on the sell button turns on selling, where tapping a card chooses it and
        // shows its price. The second tap, a second later, opens the confirm box.
        GameHost.Click(Bag + "Btn_Sell");
        GameHost.Click(BagItems + "Item1");
        Assert.Equal("400", TestGame.Label(Bag + "SellDetails/Price"));
        // A button takes one tap a second.
        GameHost.Wait(1f);
        GameHost.Click(Bag + "Btn_Sell");
        Assert.Equal("400", TestGame.Label("PopBox/SellCard/Money"));

        GameHost.Click("PopBox/SellCard/SellBtn");

        // The coin goes from 5000 to 5400 once the 400 price is added. The label is waited for
        // rather than read at once.
        Assert.Equal("5400", TestGame.WaitForLabel("MainUI/Data/Coin/Label", "5400"));
        GameHost.Click(Bag + "SellDetails/Btn_Cancel");
        // Leaving selling shows the count fallen from the three cards to 2 out of 50 slots.
        Assert.Equal("2/50", TestGame.Label(Bag + "Count/Label"));
    }

    [Fact]
    public void SaleWithNoCardChosenIsRefused()
    {
        OpenBag();
        GameHost.Click(Bag + "Btn_Sell");
        GameHost.Wait(1f);
        // With no card chosen, the second tap gives only a tip and opens no confirm box.
        GameHost.Click(Bag + "Btn_Sell");

        Assert.Equal("请选择要出售的卡牌", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Null(GameHost.Find("PopBox/SellCard"));
    }

    // The bag's slots as a buy of type BuyMaxBag (answers/ShopItemBuy-BuyMaxBag.json).
    [Fact]
    public void BagSlotsBoughtWithDiamondsEnlargeTheBag()
    {
        OpenBag();
        GameHost.Click(Bag + "Count/Btn_Add");
        // The confirm text carries the price of 50 diamonds and the 5 slots bought, inside colour
        // markup.
        Assert.Equal("确定花费 [ff0000]50 [-]元宝购买 [00ff00]5[-]个 格子?", TestGame.Label("MsgBox/Content"));

        GameHost.Click("MsgBox/Btn_Confirm");

        // The capacity rises from 50 to 55 while the 3 cards stay, and the diamonds fall from 100
        // to 50.
        Assert.Equal("3/55", TestGame.WaitForLabel(Bag + "Count/Label", "3/55"));
        Assert.Equal("购买成功", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Equal("50", TestGame.Label("MainUI/Data/Gold/Label"));
    }

    [Fact]
    public void BagSlotsAreRefusedWhenDiamondsAreShort()
    {
        OpenBag();
        // Setting the role's diamonds to 10, below the 50 price, directly in the data makes the
        // confirm refuse the buy, so the count stays 3/50.
        UIDataManager.Instance.role.RoleInfo.Diamond = 10;
        GameHost.Click(Bag + "Count/Btn_Add");
        GameHost.Click("MsgBox/Btn_Confirm");

        Assert.Equal("元宝不足来一发", TestGame.Label("MsgBox/Content"));
        Assert.Equal("3/50", TestGame.Label(Bag + "Count/Label"));
    }

    [Fact]
    public void CardOfQualityThreeOpensItsDetailWhereUpgradeAsksForMaterial()
    {
        OpenBag();
        GameHost.Click(BagItems + "Item1");
        // Tapping the first card only shows a tip and opens no detail screen; the second card's
        // tap does open it.
        Assert.Equal("战斗力只有5", TestGame.Label("TipsMsg/Label_tips"));
        Assert.Null(GameHost.Find("CardAttribute"));

        GameHost.Click(BagItems + "Item2");

        Assert.Equal("魏.Zhao Yun", TestGame.WaitForLabel("CardAttribute/InfoSprite/name", "魏.Zhao Yun"));
        // Confirming an upgrade with no material card chosen is refused with a tip.
        GameHost.Click("CardAttribute/Tab/CardUpgrade(Clone)/Btn/Btn_Confirm");
        Assert.Equal("请选择强化的素材卡", TestGame.Label("TipsMsg/Label_tips"));
    }

    [Fact]
    public void EmptySlotOfTheEquipmentTabShowsItsDefaultEquipment()
    {
        OpenBag();
        GameHost.Click(BagItems + "Item2");
        Assert.NotNull(TestGame.WaitFor("CardAttribute/Btn/TabBtn_Equipment"));
        GameHost.Click("CardAttribute/Btn/TabBtn_Equipment");

        // Slot 0's default equipment shows in its own node, while slot 1's shows as the first
        // entry of the equipment bag's list.
        GameHost.Click(Equipment + "EquipGrid/Item0");
        Assert.Equal("Wooden Sword", TestGame.Label(Equipment + "EquipBag/DefaultEquip/Name"));
        GameHost.Click(Equipment + "EquipGrid/Item1");
        Assert.Equal("Leather Armor", TestGame.Label(Equipment + "EquipBag/ClipView/Panel/ItemRoot/Item0/Name"));
    }

    [Fact]
    public void FriendsCardOpensOnItsEquipmentTab()
    {
        TestGame.ToMainUI();
        GameHost.Click("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item3");
        Assert.NotNull(TestGame.WaitFor("Friend/Tab/Friend/Panel/ItemRoot/Item0"));

        GameHost.Click("Friend/Tab/Friend/Btn/Detail");

        Assert.Equal("魏.Guan Yu", TestGame.WaitForLabel("CardAttribute/InfoSprite/name", "魏.Guan Yu"));
        Assert.Equal("LV.5", TestGame.Label("CardAttribute/InfoSprite/Level"));
        // The friend's card opens with the equipment tab's toggle already on.
        Assert.True(GameHost.Find("CardAttribute/Btn/TabBtn_Equipment").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void ChainMailIsCompoundedFromTwoLeatherArmours()
    {
        TestGame.ToMainUI();
        GameHost.Click("Menu/Item4");
        Assert.NotNull(TestGame.WaitFor("EquipBag/TabBtns/Tab1"));
        GameHost.Click("EquipBag/TabBtns/Tab1");
        // The first item of the second tab is held twice, which is enough for the chain mail
        // chosen next.
        Assert.Equal("2", TestGame.Label("EquipBag/ClipView/Panel/ItemRoot/Item0/Count"));
        GameHost.Click("EquipBag/ClipView/Panel/ItemRoot/Item1");
        GameHost.Click("EquipBag/Info/Btn_Compound");
        Assert.Equal("2/2", TestGame.WaitForLabel("Equip/Compound/Materials/Item0/Count", "2/2"));

        GameHost.Click("Equip/Compound/Btn_Compound");

        // Compounding costs coin, taking it from 5000 to 4000, and uses both armours, so the
        // material count goes from 2/2 to 0/2. After that the bag holds one chain mail.
        Assert.Equal("4000", TestGame.WaitForLabel("MainUI/Data/Coin/Label", "4000"));
        Assert.Equal("0/2", TestGame.Label("Equip/Compound/Materials/Item0/Count"));
        GameHost.Click("Equip/Btn_Close");
        Assert.Equal("拥有：1", TestGame.Label("EquipBag/Info/Count"));
    }

    [Fact]
    public void JadePendantIsCompoundedFromItsFragmentsThenTooFewAreRefused()
    {
        const string Fragments = "Compound/Tab/PartEquip/ClipView/Panel/ItemRoot/Item0/";
        TestGame.ToMainUI();
        GameHost.Click("Menu/Item5");
        Assert.NotNull(TestGame.WaitFor("Compound/TabBtns/PartEquip"));
        GameHost.Click("Compound/TabBtns/PartEquip");
        // All ten of ten fragments are held. One compound uses the whole ten, so a second try,
        // made after the one-second wait, is refused.
        Assert.Equal("10/10", TestGame.WaitForLabel(Fragments + "Count", "10/10"));

        GameHost.Click(Fragments + "CompoundBtn");

        Assert.Equal("0/10", TestGame.WaitForLabel(Fragments + "Count", "0/10"));
        Assert.Equal("成功合成[4EFEB3]1[-]件[FF8000]玉佩[-]", TestGame.Label("TipsMsg/Label_tips"));
        GameHost.Wait(1f);
        GameHost.Click(Fragments + "CompoundBtn");
        Assert.Equal("碎片不足", TestGame.Label("TipsMsg/Label_tips"));
    }
}
