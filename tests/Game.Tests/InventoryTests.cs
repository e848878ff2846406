/*
 * Plays the menu scene's inventory, skills tab and support-skill shop through Play.Do commands,
 * then checks what show commands print along with the static state in WaveController, DataString
 * and PlayerPrefs. Open sets up the start: a new game, purchases made through the shop entries'
 * BuyItem with the right shop tab shown, then the inventory opened. The tests then read
 * WaveController.items in the order things were bought. The tests cover slots and page wrapping,
 * equipping and replacing gear, stat totals, selling, slot unlocking, the info, upgrade and effect
 * panels, switching heroes, skill upgrades, and buying and selecting support skills.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The inventory, the active skills tab and the support skills, through the menu scene.</summary>
public class InventoryTests
{
    /// <summary>
    /// Each tuple is (shop list, entry index, pay). Pay 0 means coins and 1 means diamonds, so
    /// RareSpear is bought with diamonds and everything else with coins.
    /// </summary>
    static readonly (int list, int index, int pay) Fist = (0, 0, 0), Spear = (0, 1, 0), RareSpear = (0, 4, 1), Armor = (1, 0, 0), Necklace = (2, 0, 0);

    /// <summary>
    /// This is read fresh on each use, so it follows whatever MenuController.mc is current.
    /// </summary>
    static InventoryController Inv => MenuController.mc.InventoryPanel;

    /// <summary>A new game: buys the shop's entries (list, index) with coins (pay 0) or diamonds (1) as
    /// their buy buttons do, on the tab that shows them, then opens the inventory.</summary>
    static void Open(params (int list, int index, int pay)[] buys)
    {
        Play.NewGame();
        // The waits give the menu and then the shop time to appear.
        Play.Do("click MenuController.BtnStart", "wait 2", "click MenuController.BtnShowShop", "wait 0.1");
        foreach (var b in buys)
        {
            // First throws if no shop entry has that list and index.
            var entry = Engine.Objects.SelectMany(o => o.GetComponents<ItemBouderInShop>()).First(s => s.indexlist == b.list && s.index == b.index);
            // This is the position of the grid holding the entry, or -1 if none does.
            int grid = MenuController.mc.ShopPanel.GridShop.FindIndex(g => g.transform == entry.transform.parent);
            // Grids 0 to 5 sit on display 1 and need their weapon tab clicked. A later grid g is
            // on display g-4, with a plain wait in place of the tab click. For example, grid 2
            // gives "Display 1" then "ChangeTabWeapon 2", and grid 6 gives "Display 2" then "wait
            // 0".
            Play.Do(grid <= 5 ? "click ShopPanel.Display 1" : "click ShopPanel.Display " + (grid - 4), grid <= 5 ? "click ShopPanel.ChangeTabWeapon " + grid : "wait 0", "wait 0.1");
            // BuyItem is called directly rather than by a click, with the pay kind from the tuple.
            entry.BuyItem(b.pay);
        }
        Play.Do("click MenuController.BtnExitShop", "click MenuController.BtnShowInventory");
    }

    /// <summary>Adds a stack of 5 bronze (pricesell 10) as CheckMaterialAndGem makes it, and reopens the inventory.</summary>
    static Item AddStack()
    {
        var stack = new Item { type = 7, number = 5, pricesell = 10 };
        WaveController.items.Add(stack);
        // Closing and reopening the inventory redraws the slots so the new stack shows. It is
        // appended after the bought items, so after Open(Fist, Armor) it sits in slot 2.
        Play.Do("click MenuController.BtnExitInventory", "click MenuController.BtnShowInventory");
        return stack;
    }

    static string Warning() => Play.Do("show warningText");

    [Fact]
    public void AnItemBoughtInTheShopShowsInSlotZero()
    {
        Open(Fist);
        string shown = Play.Do("show InventoryController");
        // The bought fist fills slot 0 at level 1. Slot 1 stays empty and there is no second page.
        Assert.Contains("inventoryPanel/pageItem0/inventorySlots0/itemImg: image itemSprites0.itemSprite0", shown);
        Assert.Contains("inventorySlots0/itemImg/numberText: \"Lv.1\"", shown);
        Assert.DoesNotContain("inventorySlots1/itemImg", shown);
        Assert.DoesNotContain("pageItem1", shown);
        Assert.Contains("nameCharText: \"Fighter Lv.1\"", shown);
        Assert.Contains("pageText: \"1/6\"", shown);
        Assert.Same(WaveController.items[0], Inv.itemselectforChange);
        // A new game has slots 0 to 7 open and slot 8 locked.
        Assert.False(Inv.inventorySlots[7].lockObj.activeSelf);
        Assert.True(Inv.inventorySlots[8].lockObj.activeSelf);
        // Opening the inventory for the first time shows the first tutorial image and records tut1
        // = 1.
        Assert.True(MenuController.mc.tutImgs[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("tut1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TabsSwitchAndPagesWrapBothWays()
    {
        Open();
        // Tab 1 is the skills tab, which replaces the item pages.
        Play.Do("click InventoryController.ChangeTab 1");
        Assert.Contains("allBtn1: image btnhilightSp1", Play.Do("show allBtn"));
        Assert.Contains("specialAndActiveSkillPanel/nameSkillText", Play.Do("show InventoryController"));
        Assert.DoesNotContain("pageItem", Play.Do("show InventoryController"));
        // BtnChangePage 1 steps back, so from page 1 it wraps to 6/6. Page 6 starts at slot 40,
        // since each page holds 8 slots.
        Play.Do("click InventoryController.ChangeTab 0", "click InventoryController.BtnChangePage 1");
        string shown = Play.Do("show InventoryController");
        Assert.Contains("pageText: \"6/6\"", shown);
        Assert.Contains("pageItem5/inventorySlots40", shown);
        Assert.DoesNotContain("pageItem0", shown);
        // BtnChangePage 0 steps forward and wraps from 6 back to 1.
        Play.Do("click InventoryController.BtnChangePage 0");
        Assert.Contains("pageText: \"1/6\"", Play.Do("show pageText"));
    }

    [Fact]
    public void ChoosingASlotOrAnEquippedItemSelectsIt()
    {
        Open(Fist, Spear);
        Play.Do("click InventorySlot#1.BtnSelect");
        Assert.Equal(1, Inv.currentSlot);
        Assert.Same(WaveController.items[1], Inv.itemselectforChange);
        // The selection marker is moved under the chosen slot.
        Assert.Same(Inv.inventorySlots[1].transform, Inv.selectObj.transform.parent);
        // An empty slot can be chosen, but it selects no item.
        Play.Do("click InventorySlot#5.BtnSelect");
        Assert.Equal(5, Inv.currentSlot);
        Assert.Null(Inv.itemselectforChange);
        // Choosing equipped gear slot 0 clears the inventory slot (-1), swaps the markers and
        // selects the equipped item. Selling that item is then refused.
        Play.Do("click InventoryController.ClickItemSelected 0");
        Assert.Equal(-1, Inv.currentSlot);
        Assert.False(Inv.selectObj.activeSelf);
        Assert.True(Inv.selectObjItemSelected.activeSelf);
        Assert.Same(WaveController.liecs[0].itemSelectedChar[0], Inv.itemselectforChange);
        Play.Do("click InventoryController.BtnShowPanelSell 0");
        Assert.Contains("\"SELECT ONE\"", Warning());
    }

    [Fact]
    public void AnotherHerosWeaponIsRefusedAndTheOwnOneReplacesTheOld()
    {
        // Slot 0 holds the spear, which the current hero cannot use, so no confirm panel opens.
        // The two fists follow in slots 1 and 2.
        Open(Spear, Fist, Fist);
        Play.Do("click InventorySlot#0.BtnSelect", "click InventoryController.BtnShowConfirmSelectItem 0");
        Assert.Contains("\"THE CHARACTER CAN NOT EQUIP THIS EQUIPMENT\"", Warning());
        Assert.False(Inv.selectconfirmPanel.activeSelf);
        var first = WaveController.items[1];
        Play.Do("click InventorySlot#1.BtnSelect", "click InventoryController.BtnShowConfirmSelectItem 0");
        Assert.Contains("descriptionText: \"DO YOU WANT TO EQUIP THIS EQUIPMENT?\"", Play.Do("show selectconfirmPanel"));
        // Equipping removes the fist from items, so the second fist moves up to index 1.
        Play.Do("click InventoryController.BtnConfirmSelectItem");
        Assert.Same(first, WaveController.liecs[0].itemSelectedChar[0]);
        Assert.Contains("itemselectedImgs0: image itemSprites0.itemSprite0", Play.Do("show itemselectedImgs"));
        var second = WaveController.items[1];
        Play.Do("click InventorySlot#1.BtnSelect", "click InventoryController.BtnShowConfirmSelectItem 0");
        // With a weapon already equipped, the panel asks to change and shows the current item.
        Assert.Contains("DO YOU WANT TO CHANGE EQUIPMENT", Play.Do("show selectconfirmPanel"));
        Assert.True(Inv.displayitemneedselectImg.activeSelf);
        Play.Do("click InventoryController.BtnConfirmSelectItem");
        Assert.Same(second, WaveController.liecs[0].itemSelectedChar[0]);
        // The test expects the replaced fist to be removed from items rather than returned to
        // them, leaving only the spear.
        Assert.DoesNotContain(first, WaveController.items);
        Assert.Single(WaveController.items);
        Assert.Equal(0, Inv.currentSlot);
    }

    [Fact]
    public void EquipmentGoesToTheGearSlotOfItsTypeAndAddsItsShareToTheTotals()
    {
        Open(Fist, Armor, Necklace);
        // A copy is kept because equipping removes each item from items. Each round equips slot 0,
        // which then holds the next item.
        var gear = WaveController.items.ToList();
        for (int i = 0; i < 3; i++)
            Play.Do("click InventorySlot#0.BtnSelect", "click InventoryController.BtnShowConfirmSelectItem 0", "click InventoryController.BtnConfirmSelectItem");
        // Each item lands in the gear slot of its type, so the equipped order is fist, armor,
        // necklace.
        Assert.Equal(gear, WaveController.liecs[0].itemSelectedChar);
        Assert.Empty(WaveController.items);
        var hero = WaveController.charinfos[0];
        string shown = Play.Do("show InventoryController");
        // Totals add truncated shares: 80% of weapon damage, half of the armor's HP, and crit from
        // 50% of the weapon plus 20% each of the armor and necklace. For example, armor HP 101
        // adds 101/2 = 50.
        Assert.Contains("damageText: \"" + (int)(hero.damage + (int)gear[0].damage * 80 / 100) + "\"", shown);
        Assert.Contains("hpText: \"" + (int)(hero.hp + (int)gear[1].HP / 2) + "\"", shown);
        Assert.Contains("crithitText: \"" + (int)(hero.crithit + (int)gear[0].crithit * 50 / 100 + (int)gear[1].crithit * 20 / 100 + (int)gear[2].crithit * 20 / 100) + "%\"", shown);
    }

    [Fact]
    public void EquippingFromAnEmptySlotAsksToSelectOne()
    {
        Open(Fist);
        Play.Do("click InventorySlot#3.BtnSelect", "click InventoryController.BtnShowConfirmSelectItem 0");
        Assert.Contains("\"SELECT ONE\"", Warning());
        Assert.False(Inv.selectconfirmPanel.activeSelf);
    }

    [Fact]
    public void SellingEquipmentPaysPriceTimesLevelTimesRare()
    {
        Open(Fist, RareSpear);
        var spear = WaveController.items[1];
        spear.level = 3;
        // The sale price is pricesell × level 3 × 2 for the rare spear. For example, pricesell 40
        // gives 240.
        int coin = DataString.coin, price = spear.pricesell * 3 * 2;
        Play.Do("click InventorySlot#1.BtnSelect", "click InventoryController.BtnShowPanelSell 0");
        string shown = Play.Do("show sellconfirmPanel");
        Assert.Contains("coinreciveText: \"" + price + "\"", shown);
        // A single piece of equipment is sold whole, so no amount slider is shown.
        Assert.DoesNotContain("slider", shown);
        Play.Do("click InventoryController.BtnSellItem");
        Assert.Equal(coin + price, DataString.coin);
        Assert.Contains("coinText: \"" + (coin + price) + "\"", Play.Do("show coinText"));
        Assert.DoesNotContain(spear, WaveController.items);
        Assert.DoesNotContain("inventorySlots1/itemImg", Play.Do("show pageItem0"));
    }

    [Fact]
    public void AStackSellsTheSliderAmountAndCannotBeEquipped()
    {
        Open();
        var stack = AddStack();
        Play.Do("click InventoryController.BtnShowConfirmSelectItem 0");
        Assert.Contains("\"CAN NOT EQUIP THIS ITEM\"", Warning());
        int coin = DataString.coin;
        Play.Do("click InventoryController.BtnShowPanelSell 0");
        string shown = Play.Do("show sellconfirmPanel");
        // The slider starts at 1 of 5, paying 1 × 10. Sliding to 3 and applying pays 30, and 2
        // pieces remain.
        Assert.Contains("slider: slider 1/5", shown);
        Assert.Contains("coinreciveText: \"10\"", shown);
        Play.Do("slide InventoryController.slider 3", "click InventoryController.DragSlide");
        Assert.Contains("coinreciveText: \"30\"", Play.Do("show sellconfirmPanel"));
        Play.Do("click InventoryController.BtnSellItem");
        Assert.Equal(2, stack.number);
        Assert.Equal(coin + 30, DataString.coin);
        Assert.Contains("inventorySlots0/itemImg/numberText: \"2\"", Play.Do("show pageItem0"));
    }

    [Fact]
    public void ALockedSlotUnlocksFourMoreFor29Diamonds()
    {
        Open();
        Play.Do("click InventorySlot#8.BtnSelect");
        // Choosing a locked slot opens the unlock panel instead of selecting the slot.
        Assert.True(Inv.unlockconfirmPanel.activeSelf);
        Play.Do("click InventoryController.BtnConfirmUnlock 0");
        // One unlock opens four slots (8 to 11) and leaves the new game's diamonds at 1.
        Assert.Equal(12, DataString.numberslotUnblock);
        Assert.Equal(1, DataString.diamond);
        Assert.False(Inv.inventorySlots[11].lockObj.activeSelf);
        Assert.True(Inv.inventorySlots[12].lockObj.activeSelf);
        Assert.Contains("\"SUCCESS\"", Warning());
        Play.Do("click InventorySlot#12.BtnSelect", "click InventoryController.BtnConfirmUnlock 0");
        // A second unlock with 1 diamond changes nothing and leaves the panel open.
        Assert.Equal(12, DataString.numberslotUnblock);
        Assert.True(Inv.unlockconfirmPanel.activeSelf);
    }

    [Theory]
    [InlineData(0, "damageiteminfoText: \"", "hpiteminfoText")]
    [InlineData(1, "hpiteminfoText: \"", "damageiteminfoText")]
    [InlineData(2, "descriptioniteminfoText: \"You can use Material to upgrade level of your equipment\"", "crithititeminfoText")]
    public void ItemInfoShowsTheStatsOfItsType(int slot, string shownLine, string hiddenLine)
    {
        // Slot 0 is the fist (damage, no HP line), slot 1 the armor (HP, no damage line) and slot
        // 2 the stack (material text, no crit line).
        Open(Fist, Armor);
        AddStack();
        Play.Do("click InventorySlot#" + slot + ".BtnSelect", "click InventoryController.BtnShowInfoItem 0");
        string shown = Play.Do("show infoItemPanel");
        Assert.Contains(shownLine, shown);
        Assert.DoesNotContain(hiddenLine, shown);
        Play.Do("click InventoryController.BtnShowInfoItem 1");
        // BtnShowInfoItem 1 closes the panel, so showing it prints nothing.
        Assert.Empty(Play.Do("show infoItemPanel"));
    }

    [Fact]
    public void ChangingHeroWrapsAtBothEnds()
    {
        Open();
        // BtnChangeChar 1 steps back and wraps from hero 0 to hero 4.
        Play.Do("click InventoryController.BtnChangeChar 1");
        Assert.Equal(4, DataString.currentChar);
        string shown = Play.Do("show InventoryController/");
        Assert.Contains("nameCharText: \"Blader Lv.1\"", shown);
        Assert.Contains("damageText: \"" + WaveController.charinfos[4].damage + "\"", shown);
        Assert.Contains("hpText: \"" + WaveController.charinfos[4].hp + "\"", shown);
        // BtnChangeChar 0 steps forward and wraps from hero 4 to hero 0.
        Play.Do("click InventoryController.BtnChangeChar 0");
        Assert.Equal(0, DataString.currentChar);
    }

    [Fact]
    public void UpgradeAndEffectPanelsShowTheChosenItem()
    {
        Open(Fist, Armor);
        // Paging is tried while the upgrade panel is open. The page stays 1/6 although
        // BtnChangePage 0 moves forward elsewhere.
        Play.Do("click InventorySlot#1.BtnSelect", "click InventoryController.BtnShowUpgradePanel 0", "click InventoryController.BtnChangePage 0");
        string shown = Play.Do("show InventoryController");
        Assert.Contains("upgradeItemPanel/nameText: \"Fronze Armor\"", shown);
        // The armor is at level 1, so the panel offers level 2.
        Assert.Contains("upgradeItemPanel/levelText: \"UPGRADDE TO LEVEL 2\"", shown);
        Assert.Contains("pageText: \"1/6\"", shown);
        Assert.False(Inv.BouderBtn.activeSelf);
        Play.Do("click InventoryController.BtnShowUpgradePanel 1", "click InventoryController.BtnShowAddEffectPanel 0");
        // Armor is refused for effects, while the fist opens the effect panel with no effect yet.
        Assert.Contains("\"CAN NOT ADD EFFECT THIS ITEM\"", Warning());
        Play.Do("click InventorySlot#0.BtnSelect", "click InventoryController.BtnShowAddEffectPanel 0");
        shown = Play.Do("show addeffectItemPanel");
        Assert.Contains("nameText: \"Fronze Fist\"", shown);
        Assert.Contains("effectText: \"NONE\"", shown);
    }

    [Fact]
    public void UpgradeRefusesLevel12StacksAndNoChoice()
    {
        Open(Fist);
        AddStack();
        WaveController.items[0].level = 12;
        // No slot was clicked, so the panel opens for slot 0, the level 12 fist, and is refused as
        // maxed. The stack in slot 1 and empty slot 2 are refused too, and the upgrade panel never
        // opens.
        Play.Do("click InventoryController.BtnShowUpgradePanel 0");
        Assert.Contains("\"MAX\"", Warning());
        Play.Do("click InventorySlot#1.BtnSelect", "click InventoryController.BtnShowUpgradePanel 0");
        Assert.Contains("\"CAN NOT UPGRADE THIS ITEM\"", Warning());
        Play.Do("click InventorySlot#2.BtnSelect", "click InventoryController.BtnShowUpgradePanel 0");
        Assert.Contains("\"SELECT ONE\"", Warning());
        Assert.False(Inv.upgradeItemPanel.gameObject.activeSelf);
    }

    [Fact]
    public void TheShopButtonOpensTheShopInPlaceOfTheInventory()
    {
        Open();
        Play.Do("click InventoryController.BtnShowShop");
        Assert.True(MenuController.mc.ShopPanel.gameObject.activeSelf);
        Assert.False(Inv.gameObject.activeSelf);
    }

    [Fact]
    public void TheSkillsTabShowsTheHerosFiveSkillsAndTheChosenOne()
    {
        Open();
        // Stepping forward from hero 0 reaches the hero whose five active skills have indices 5 to
        // 9.
        Play.Do("click InventoryController.BtnChangeChar 0", "click InventoryController.ChangeTab 1");
        var panel = Inv.specialAndActiveSkillPanel;
        Assert.Equal(new[] { 5, 6, 7, 8, 9 }, panel.asbs.Select(a => a.index));
        Assert.Contains("infoText: \"Active skill 1 of Lancer.\"", Play.Do("show specialAndActiveSkillPanel/infoText"));
        Play.Do("click ActiveSkillBouder#1.BtnSelect");
        Assert.Same(panel.asbs[1], panel.asbcurrent);
        Assert.Contains("nameSkillText: \"Skill 2\"", Play.Do("show nameSkillText"));
        // The chosen second skill is still locked, so no upgrade button shows, while the first
        // skill is unlocked.
        Assert.True(panel.asbs[1].lockObj.activeSelf);
        Assert.False(panel.asbs[0].lockObj.activeSelf);
        Assert.False(panel.btnUpgrade.activeSelf);
        Play.Do("click SpecialAndActiveSkillPanel.ClickSpecialAbility");
        // The special ability text is taken from DataString.SPECIALABI at the current hero's
        // index.
        Assert.Contains("infoText: \"" + DataString.SPECIALABI[1] + "\"", Play.Do("show specialAndActiveSkillPanel/infoText"));
    }

    [Fact]
    public void UpgradingSkillZeroTakesTheFirstPriceAndShowsLevel2()
    {
        Open();
        Play.Do("click InventoryController.ChangeTab 1", "click SpecialAndActiveSkillPanel.Upgrade");
        var prices = WaveController.wc.priceUpgardeActiveSkill;
        // A new game has 500 coins, and the first upgrade costs prices[0].
        Assert.Equal(500 - prices[0], DataString.coin);
        Assert.Contains("coinText: \"" + (500 - prices[0]) + "\"", Play.Do("show coinText"));
        Assert.Contains("asbs0/levelText: \"Lv.2\"", Play.Do("show asbs0"));
        Assert.Contains("priceText: \"" + prices[1] + "\"", Play.Do("show priceText"));
        Assert.True(Inv.specialAndActiveSkillPanel.btnUpgrade.activeSelf);
    }

    [Fact]
    public void ASkillCostsThePriceOfItsLevelAndStopsAtLevel3()
    {
        Open();
        // The skill is at level 2 after the first upgrade, so the next one costs prices[1].
        Play.Do("click InventoryController.ChangeTab 1", "click SpecialAndActiveSkillPanel.Upgrade", "wait 3");
        var prices = WaveController.wc.priceUpgardeActiveSkill;
        DataString.coin = prices[1] - 1;
        Play.Do("click SpecialAndActiveSkillPanel.Upgrade");
        Assert.Contains("\"NOT ENOUGH\"", Warning());
        Assert.Equal(2, WaveController.activeSkills[0].level);
        DataString.coin = prices[1];
        // Exactly prices[1] coins raise it to level 3 and leave 0. The extra click changes
        // nothing, and the button hides at level 3.
        Play.Do("wait 3", "click SpecialAndActiveSkillPanel.Upgrade", "wait 3", "click SpecialAndActiveSkillPanel.Upgrade");
        Assert.Equal(0, DataString.coin);
        Assert.Equal(3, WaveController.activeSkills[0].level);
        Assert.False(Inv.specialAndActiveSkillPanel.btnUpgrade.activeSelf);
    }

    [Fact]
    public void ASupportSkillIsBoughtOnlyWhenUnlockedAndPaidFor()
    {
        Play.NewGame();
        Play.Do("click MissionInfoPanel.DisplaySurvivalMode", "wait 0.1");
        var entries = Engine.Objects.SelectMany(o => o.GetComponents<SkillSupportBouder>()).ToList();
        Assert.Equal(WaveController.skillsupports.Count, entries.Count);
        // Entry 1 requires mission 3 to be passed, so it shows locked and buying it is refused.
        Assert.Contains("skillsupports1/unlockText: \"PASS MISSION 3\"", Play.Do("show skillsupports1"));
        Assert.True(entries[1].lockImg.activeSelf);
        Play.Do("click SkillSupportBouder#1.Buy");
        Assert.Contains("\"YOU MUST PASS MISSION REQUIRE TO UNLOCK\"", Warning());
        // Entry 0 costs 200 coins, so 199 is refused and 200 buys it, leaving 0.
        DataString.coin = 199;
        Play.Do("wait 3", "click SkillSupportBouder#0.Buy");
        Assert.Contains("\"NOT ENOUGH\"", Warning());
        DataString.coin = 200;
        Play.Do("wait 3", "click SkillSupportBouder#0.Buy");
        Assert.Equal(0, DataString.coin);
        Assert.Equal(1, WaveController.skillsupports[0].buy);
        Assert.False(entries[0].btnBuy.activeSelf);
        Assert.Contains("skillsupports0/btnSelect: image selectSp", Play.Do("show skillsupports0"));
        // Once bought, Select adds the entry's index to skillsupportselected.
        Play.Do("click SkillSupportBouder#0.Select");
        Assert.Equal(new[] { 0 }, WaveController.skillsupportselected);
        Assert.Contains("skillsupports0/btnSelect: image selectedSp", Play.Do("show skillsupports0"));
    }

    [Fact]
    public void AtMostThreeSupportSkillsAreSelected()
    {
        Play.NewGame();
        // Passed missions and coins are set high enough for the first four entries to be bought.
        DataString.missionpass = 10;
        DataString.coin = 2000;
        Play.Do("click MissionInfoPanel.DisplaySurvivalMode", "wait 0.1");
        for (int i = 0; i < 4; i++) Play.Do("click SkillSupportBouder#" + i + ".Buy", "wait 3");
        Play.Do("click SkillSupportBouder#0.Select", "click SkillSupportBouder#1.Select", "click SkillSupportBouder#2.Select", "click SkillSupportBouder#3.Select");
        // The fourth selection is refused with a warning, keeping the first three.
        Assert.Equal(new[] { 0, 1, 2 }, WaveController.skillsupportselected);
        Assert.Contains("\"YOU ONLY CAN SELECT 3 SKILL\"", Warning());
        Play.Do("click SkillSupportBouder#1.Select", "click SkillSupportBouder#3.Select");
        // Selecting 1 again removes it, which frees room for 3, and the list keeps the order of
        // selection.
        Assert.Equal(new[] { 0, 2, 3 }, WaveController.skillsupportselected);
    }
}
