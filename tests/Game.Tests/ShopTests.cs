/*
 * Tests the shop, the raid shop and the diamond pack panels by sending Play's text commands to the
 * menu scene and by calling entry methods directly. Open adds a 0.1-second wait before the first
 * command and after each one, so the menu's first frame runs before any click. Entry and RaidEntry
 * find a built entry by its name text, including hidden entries, and Grids lists which grids a
 * show printed. Tests stage balances, slots and quest lists in static fields, then check the shown
 * text, the balances and WaveController.items. As the assertions show, a new game starts with 500
 * coins and 30 diamonds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shop, the raid shop and the diamond (IAP) shop, through the menu scene as the host builds it.</summary>
public class ShopTests
{
    static MenuController Mc { get { return MenuController.mc; } }

    /// <summary>Runs the menu's first frame (Start builds the shops), then each command and a frame after it.</summary>
    static string Open(params string[] commands)
    {
        // Example: Open("a", "b") runs wait 0.1, a, wait 0.1, b and wait 0.1, and returns their
        // joined output.
        return Play.Do(commands.SelectMany(c => new[] { c, "wait 0.1" }).Prepend("wait 0.1").ToArray());
    }

    static ItemBouderInShop Entry(string name)
    {
        // First throws if no entry has exactly this name. If two entries share a name, the first
        // one found is used.
        return Engine.Objects.SelectMany(o => o.GetComponents<ItemBouderInShop>()).First(e => e.nameText.text == name);
    }

    /// <summary>The grids that a show lists, in order, each once (grid is GridShop or GridShopRaid).</summary>
    static string Grids(string shown, string grid)
    {
        // Matches the prefix followed by a single digit, such as GridShop6, and keeps each name
        // once, in first-seen order.
        return string.Join(",", System.Text.RegularExpressions.Regex.Matches(shown, grid + @"\d").Select(m => m.Value).Distinct());
    }

    static ItemBouderInRaidShop RaidEntry(string name)
    {
        return Engine.Objects.SelectMany(o => o.GetComponents<ItemBouderInRaidShop>()).First(e => e.nameText.text == name);
    }

    [Fact]
    public void DisplayShowsOnlyTheChosenTab()
    {
        Play.NewGame();
        string shown = Open("click ShopPanel.Display 1", "show ShopPanel/");
        // Display 1 leaves only tab 1 of the five active and highlights its button, while the
        // other buttons keep their normal sprite. The first weapon sub-tab is highlighted and
        // scroll view 1 is shown.
        Assert.Equal(new[] { false, true, false, false, false }, Mc.ShopPanel.TabShop.Select(t => t.activeSelf));
        Assert.Contains("ShopPanel/btnTab1: image highlightBtn1", shown);
        Assert.Contains("ShopPanel/btnTab0: image normalBtn0", shown);
        Assert.Contains("ShopPanel/TabWeapon0: image weaponhighlightBtn0", shown);
        Assert.True(Mc.ShopPanel.srs[1].gameObject.activeSelf);
    }

    [Fact]
    public void ChangeTabWeaponShowsOneWeaponGrid()
    {
        Play.NewGame();
        string shown = Open("click ShopPanel.Display 1", "click ShopPanel.ChangeTabWeapon 3", "show ShopPanel/TabWeapon");
        // srs 1 to 5 are the weapon grids' scroll views. ChangeTabWeapon 3 shows only srs[3] but
        // highlights TabWeapon2, so in the main shop the argument is one above the sub-tab
        // button's index.
        Assert.Equal(new[] { false, false, true, false, false }, Mc.ShopPanel.srs.Skip(1).Take(5).Select(s => s.gameObject.activeSelf));
        Assert.Contains("TabWeapon2: image weaponhighlightBtn2", shown);
        Assert.Contains("TabWeapon0: image weaponnormalBtn0", shown);
    }

    [Fact]
    public void ClickCharBrowsesAndSelectCharChoosesACharacterBoughtWithDiamonds()
    {
        Play.NewGame();
        string browsed = Open("click ShopPanel.Display 0", "click ShopPanel.ClickChar 1", "show ShopPanel/");
        // Browsing character 1 shows it as not owned, along with its mission lock and coin price.
        // currentChar stays 0 until SelectChar is called.
        Assert.Contains("nameCharText: \"Lancer Not Owner\"", browsed);
        Assert.Contains("lockCharText: \"PASS MISSION 10\"", browsed);
        Assert.Contains("coinunlockText: \"5000\"", browsed);
        Assert.Equal(0, DataString.currentChar);
        DataString.diamond = 100;
        // Unlock 1 pays with diamonds: here it takes all 100. SelectChar then switches to
        // character 1, and the menu shows that character's name.
        Play.Do("click ShopPanel.Unlock 1", "click ShopPanel.SelectChar");
        Assert.Equal(0, DataString.diamond);
        Assert.Equal(1, DataString.currentChar);
        Assert.Equal("Lancer", Mc.nameCharText.text);
    }

    [Fact]
    public void UnlockByCoinWaitsForTheMissionThenPays()
    {
        Play.NewGame();
        Open("click ShopPanel.Display 0", "click ShopPanel.ClickChar 1");
        DataString.coin = 6000;
        // Unlock 0 pays with coins. With 6000 coins but the mission not passed, it is refused with
        // the mission warning.
        string locked = Play.Do("click ShopPanel.Unlock 0", "show warningText");
        DataString.missionpass = 10;
        // With missionpass at 10, the 5000-coin price is taken, leaving 1000 of the 6000 coins,
        // and charinfos[1] is marked unlocked.
        string paid = Play.Do("wait 3", "click ShopPanel.Unlock 0", "show warningText");
        Assert.Contains("\"YOU MUST PASS MISSION REQUIRE TO UNLOCK\"", locked);
        Assert.Contains("\"SUCCESS\"", paid);
        Assert.Equal(1000, DataString.coin);
        Assert.Contains("coinText: \"1000\"", Play.Do("show MenuController/coinText"));
        Assert.Equal(1, WaveController.charinfos[1].unlock);
    }

    [Fact]
    public void ClickSkillAndClickSpecialShowTheirInfoUntilClosed()
    {
        Play.NewGame();
        string skill = Open("click ShopPanel.Display 0", "click ShopPanel.ClickChar 1", "click ShopPanel.ClickSkill 2", "show skillinfoPanel");
        string special = Play.Do("click ShopPanel.ClickSpecial", "show skillinfoPanel");
        string closed = Play.Do("click ShopPanel.CloseSkillInfo", "show skillinfoPanel");
        // For character 1, skill slot 2 shows activeSkills[7]'s description and unlock level.
        Assert.Contains("skillInfoText: \"" + WaveController.activeSkills[7].des + "\"", skill);
        Assert.Contains("levelunlockInInfoPanelSkill: \"Level unlock:" + WaveController.activeSkills[7].levelunlock + "\"", skill);
        Assert.Contains("skillInfoText: \"" + DataString.SPECIALABI[1] + "\"", special);
        // The special view shows SPECIALABI[1] without a level line. After CloseSkillInfo the
        // panel prints nothing.
        Assert.DoesNotContain("levelunlockInInfoPanelSkill", special);
        Assert.Equal("", closed);
    }

    [Fact]
    public void InitAllSortsEntriesByNameAndHidesTheFamiliesNotSold()
    {
        Play.NewGame();
        // Adds entries whose name families are not sold. The final checks expect each one built
        // under its family's grid (4, 5, 1 and 6) but hidden.
        foreach (var name in new[] { "Fronze Hammer", "Fronze DB", "Chaos Fist" })
            WaveController.allitemInShop[0].alliteminShops.Add(new ItemInShop { name = name, damages = new List<int> { 1, 2 } });
        WaveController.allitemInShop[1].alliteminShops.Add(new ItemInShop { name = "Internal Armor", type = 5 });
        // Each tab shows its own grid alone: the weapon sub-tabs 1 to 3, then the armour and jewellery tabs.
        var tabs = new[] { new[] { "Display 1" }, new[] { "ChangeTabWeapon 2" }, new[] { "ChangeTabWeapon 3" }, new[] { "Display 2" }, new[] { "Display 3" } };
        // Each tab is opened in its own Open call, so each output should list exactly one grid.
        var shownByTab = tabs.Select(t => Open(t.Select(c => "click ShopPanel." + c).Append("show GridShop").ToArray())).ToList();
        string shown = string.Concat(shownByTab);
        // Weapon sub-tabs 1 to 3 map to grids 1 to 3, while the armour and jewellery tabs map to
        // grids 6 and 7.
        Assert.Equal(new[] { "GridShop1", "GridShop2", "GridShop3", "GridShop6", "GridShop7" }, shownByTab.Select(s => Grids(s, "GridShop")));
        Assert.Contains("TabShop1/srs1/GridShop1/ibis(Clone)/nameText: \"Fronze Fist\"", shown);
        Assert.Contains("GridShop2/ibis(Clone)/nameText: \"Fronze Spear\"", shown);
        Assert.Contains("GridShop3/ibis(Clone)/nameText: \"Fronze Sword\"", shown);
        Assert.Contains("TabShop2/srs6/GridShop6/ibis(Clone)/nameText: \"Fronze Armor\"", shown);
        Assert.Contains("TabShop3/srs7/GridShop7/ibis(Clone)/nameText: \"Fronze Necklace\"", shown);
        // 19 entries have a name, whether shown or hidden, and this count includes the four added
        // above.
        Assert.Equal(19, Engine.Objects.SelectMany(o => o.GetComponents<ItemBouderInShop>()).Count(e => e.nameText.text != ""));
        foreach (var (name, grid) in new[] { ("Fronze Hammer", 4), ("Fronze DB", 5), ("Chaos Fist", 1), ("Internal Armor", 6) })
        {
            Assert.DoesNotContain(name, shown);
            Assert.False(Entry(name).gameObject.activeSelf);
            // A hidden entry still sits under its family's grid transform.
            Assert.Same(Mc.ShopPanel.GridShop[grid].transform, Entry(name).transform.parent);
        }
    }

    [Fact]
    public void EntriesShowTheirStatsPricesAndLock()
    {
        Play.NewGame();
        DataString.missionpass = 5;
        Open("click ShopPanel.Display 1");
        var fist = Entry("Fire Dragon's Fist");
        // Ranges print as min-max, with (%) on the crit values. Both prices are shown. With
        // missionpass 5 and a mission-5 lock, neither the lock overlay nor the diamond-only button
        // appears.
        Assert.Equal(new[] { "20-40", "20-40(%)", "2-4(%)", "300", "10", "PASS MISSION 5", "itemSprites0.itemSprite4" },
            new[] { fist.damageText.text, fist.crithitText.text, fist.critrateText.text, fist.coinText.text, fist.diamondText.text, fist.levelunlockText.text, fist.displayImg.sprite.name });
        Assert.False(fist.lockObj.activeSelf || fist.btnbuybydiamond.activeSelf);
        Open("click ShopPanel.Display 2");
        var armor = Entry("Fallen Angel's Armor");
        Assert.Equal("200-400", armor.hpText.text);
        // Armour shows hp in place of damage. This armour is locked and offers only the diamond
        // buy button.
        Assert.True(armor.hpText.gameObject.activeSelf && !armor.damageText.gameObject.activeSelf);
        Assert.True(armor.lockObj.activeSelf && armor.btnbuybydiamond.activeSelf);
        Open("click ShopPanel.Display 3");
        var necklace = Entry("Fronze Necklace");
        Assert.Equal("5-10(%)", necklace.crithitText.text);
        // Jewellery hides both hp and damage and shows its crit values.
        Assert.False(necklace.hpText.gameObject.activeSelf || necklace.damageText.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingAWeaponWithCoinsShowsTheNewItemAndTakesItsPrice()
    {
        Play.NewGame();
        Open("click ShopPanel.Display 1");
        // Replacing dqtemps isolates quest progress. A coin buy adds 1 to the index-1 quest and
        // the 100 coins spent to the index-2 quest.
        WaveController.dqtemps = new List<DailyQuest> { new DailyQuest { index = 1, total = 9 }, new DailyQuest { index = 2, total = 999 } };
        Entry("Fronze Fist").BtnShowConfirm(0);
        Assert.True(Mc.confirmbuyNewitem.activeSelf);
        string shown = Play.Do("click MenuController.BtnBuyNewItem", "show InfoNewitem", "show MenuController/coinText");
        var item = WaveController.items.Single();
        Assert.Contains("nameitemnewText: \"Fronze Fist\"", shown);
        Assert.Contains("damagenewItemText: \"" + item.damage + "\"", shown);
        Assert.Contains("itemnewImg: image itemSprites0.itemSprite0", shown);
        // Fronze Fist costs 100 coins, so 500 becomes 400. The buy also adds 1 to achievement 15.
        Assert.Contains("MenuController/coinText: \"400\"", shown);
        Assert.False(Mc.confirmbuyNewitem.activeSelf);
        Assert.Equal(new[] { 1, 100 }, WaveController.dqtemps.Select(q => q.current));
        Assert.Equal(1, WaveController.archis[15].numbercurrent);
        Play.Do("click MenuController.BtnOknewItem");
        Assert.False(Mc.InfoNewitem.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BuyingWithDiamondsPassesTheMissionLockAndCountsTheRareAchievement()
    {
        Play.NewGame();
        Open("click ShopPanel.Display 1");
        // With a diamond buy, the index-4 quest counts the purchase while the index-2 quest stays
        // at 0.
        WaveController.dqtemps = new List<DailyQuest> { new DailyQuest { index = 2, total = 999 }, new DailyQuest { index = 4, total = 9 } };
        Entry("Fallen Angel's Fist").BtnShowConfirm(1);
        Play.Do("click MenuController.BtnBuyNewItem");
        var item = WaveController.items.Single();
        // The rare-3 item arrives at level 1 with an effect from 1 to 6. It costs 20 diamonds (30
        // becomes 10), and the coins stay at 500.
        Assert.Equal((3, 1), (item.rare, item.level));
        Assert.InRange(item.effect, 1, 6);
        Assert.Equal((500, 10), (DataString.coin, DataString.diamond));
        Assert.Equal(new[] { 0, 1 }, WaveController.dqtemps.Select(q => q.current));
        // Achievement 5 counts the rare purchase.
        Assert.Equal(1, WaveController.archis[5].numbercurrent);
        Assert.True(Mc.InfoNewitem.activeSelf);
    }

    [Fact]
    public void CloseConfirmBuysNothing()
    {
        Play.NewGame();
        Open("click ShopPanel.Display 1");
        Entry("Fronze Fist").BtnShowConfirm(0);
        Play.Do("click MenuController.CloseConfirm");
        Assert.False(Mc.confirmbuyNewitem.activeSelf);
        // Closing the confirm leaves the 500 starting coins and adds no item.
        Assert.Equal(500, DataString.coin);
        Assert.Empty(WaveController.items);
    }

    [Theory]
    [InlineData("Fire Dragon's Fist", 0, 1000, 8, "YOU MUST PASS MISSION REQUIRE TO UNLOCK")]
    [InlineData("Fronze Fist", 0, 99, 8, "NOT ENOUGH")]
    [InlineData("Fronze Fist", 1, 4, 8, "NOT ENOUGH")]
    [InlineData("Fronze Fist", 0, 1000, 0, "INVENTORY IS FULL")]
    [InlineData("Fronze Fist", 1, 1000, 0, "INVENTORY IS FULL")]
    public void RefusedPurchasesWarnAndChargeNothing(string name, int currency, int money, int slots, string warning)
    {
        // The cases are: a locked item below its mission; 99 coins or 4 diamonds, both below the
        // price; and zero unlocked slots with either currency. In each case the balance stays as
        // set and no item appears.
        Play.NewGame();
        Open("click ShopPanel.Display 1");
        if (currency == 0) DataString.coin = money; else DataString.diamond = money;
        DataString.numberslotUnblock = slots;
        Entry(name).BtnShowConfirm(currency);
        string shown = Play.Do("click MenuController.BtnBuyNewItem", "show warningText");
        Assert.Contains("warningText: \"" + warning + "\"", shown);
        Assert.Equal(money, currency == 0 ? DataString.coin : DataString.diamond);
        Assert.Empty(WaveController.items);
        Assert.False(Mc.InfoNewitem.activeSelf);
    }

    [Fact]
    public void RolledStatsStayInTheLowerHalfOfEachRange()
    {
        Play.NewGame();
        Open("click ShopPanel.Display 1");
        DataString.diamond = 1000;
        // Seed 7 makes the eight stat rolls repeatable.
        Random.InitState(7);
        for (int i = 0; i < 8; i++)
        {
            Entry(i % 2 == 0 ? "Fallen Angel's Fist" : "Fallen Angel's Armor").BtnShowConfirm(1);
            Play.Do("click MenuController.BtnBuyNewItem");
        }
        Assert.Equal(8, WaveController.items.Count);
        foreach (var item in WaveController.items)
        {
            // Each stat must fall in the lower half of its listed range. For example, armour
            // listed at 200-400 must roll 200 to 299, below the midpoint of 300.
            Assert.InRange(item.type == 5 ? item.HP : item.damage, item.type == 5 ? 200f : 40f, item.type == 5 ? 299f : 59f);
            Assert.InRange(item.crithit, item.type == 5 ? 20f : 40f, item.type == 5 ? 29f : 59f);
            Assert.InRange(item.critrate, 4f, 5f);
        }
    }

    [Theory]
    [InlineData("Fronze Fist", 1, 0)]
    [InlineData("Darkness Fist", 2, 10)]
    [InlineData("Undead Fist", 3, 14)]
    [InlineData("Ragnarok Fist", 1, 15)]
    public void TheSpriteIndexFollowsTheNameFamilyAndRarity(string name, int rare, int sprite)
    {
        Play.NewGame();
        // indexSprite is preset to 23, and opening the shop must rewrite it from the name family
        // and rarity. For example, Darkness at rare 2 gives 10 and Ragnarok at rare 1 gives 15.
        var data = WaveController.allitemInShop[0].alliteminShops[0];
        data.name = name;
        data.rare = rare;
        data.indexSprite = 23;
        Open("click ShopPanel.Display 1");
        Assert.Equal(sprite, data.indexSprite);
        Assert.Equal("itemSprites0.itemSprite" + sprite, Entry(name).displayImg.sprite.name);
    }

    [Fact]
    public void RaidShopShowsItsPointsAndEachEntryInItsGrid()
    {
        Play.NewGame();
        DataString.raidpoint = 120;
        // In the raid shop, sub-tab 2 shows GridShopRaid2 and highlights TabWeapon2. The argument
        // here equals the index, unlike the main shop.
        string shown = Open("click ShopRaidPanel.Display 0", "click ShopRaidPanel.ChangeTabWeapon 2", "show ShopRaidPanel");
        string armor = Open("click ShopRaidPanel.Display 1", "show ShopRaidPanel");
        string jewelry = Open("click ShopRaidPanel.Display 2", "show ShopRaidPanel");
        Assert.Contains("ShopRaidPanel/raidpointText: \"120\"", shown);
        Assert.Contains("ShopRaidPanel/btnTab0: image highlightBtn0", shown);
        Assert.Contains("ShopRaidPanel/TabWeapon2: image weaponhighlightBtn2", shown);
        Assert.Contains("TabShop0/srs2/GridShopRaid2/ibis(Clone)/nameText: \"Darkness Sword\"", shown);
        Assert.Contains("GridShopRaid2/ibis(Clone)/damageText: \"50-100\"", shown);
        Assert.Contains("GridShopRaid2/ibis(Clone)/displayImg: image itemSprites2.itemSprite11", shown);
        // Armour and jewellery use grids 5 and 6 here, one below the main shop's 6 and 7.
        Assert.Equal(new[] { "GridShopRaid2", "GridShopRaid5", "GridShopRaid6" }, new[] { shown, armor, jewelry }.Select(s => Grids(s, "GridShopRaid")));
        Assert.Contains("TabShop1/srs5/GridShopRaid5/ibis(Clone)/hpText: \"250-500\"", armor);
        Assert.Contains("TabShop2/srs6/GridShopRaid6/ibis(Clone)/critrateText: \"5-10(%)\"", jewelry);
        Assert.Contains("GridShopRaid6/ibis(Clone)/priceText: \"50\"", jewelry);
    }

    [Fact]
    public void RaidChangeTabWeaponShowsOneWeaponGrid()
    {
        Play.NewGame();
        string shown = Open("click ShopRaidPanel.Display 0", "click ShopRaidPanel.ChangeTabWeapon 2", "show ShopRaidPanel/TabWeapon");
        Assert.Equal(new[] { false, false, true, false, false }, Mc.ShopRaidPanel.srs.Take(5).Select(s => s.gameObject.activeSelf));
        Assert.Contains("TabWeapon2: image weaponhighlightBtn2", shown);
    }

    [Fact]
    public void RaidEntriesAreBoughtWithRaidPoints()
    {
        Play.NewGame();
        DataString.raidpoint = 70;
        Open("click ShopRaidPanel.Display 0");
        var sword = RaidEntry("Darkness Sword");
        // Opening a raid confirm sets MenuController.shop to 1 and stores the entry as the raid
        // panel's current pick.
        sword.BtnShowConfirm();
        Assert.Equal(1, MenuController.shop);
        Assert.Same(sword, Mc.ShopRaidPanel.ibis);
        // Darkness Sword costs 50 points: 70 becomes 20, so a second try with 20 points is
        // refused. Coins and diamonds stay at 500 and 30.
        string bought = Play.Do("click MenuController.BtnBuyNewItem", "show InfoNewitem", "show raidpointText");
        sword.BtnShowConfirm();
        string refused = Play.Do("click MenuController.BtnBuyNewItem", "show warningText");
        var item = WaveController.items.Single();
        Assert.Contains("nameitemnewText: \"Darkness Sword\"", bought);
        Assert.Contains("damagenewItemText: \"" + item.damage + "\"", bought);
        Assert.Contains("raidpointText: \"20\"", bought);
        Assert.Contains("warningText: \"NOT ENOUGH\"", refused);
        Assert.Equal((20, 500, 30), (DataString.raidpoint, DataString.coin, DataString.diamond));
        // Damage rolls in the lower half of the 50-100 range.
        Assert.InRange(item.damage, 50f, 74f);
    }

    [Fact]
    public void ChangeTabShowsOneIapTabWithItsPacksAndClosesTheInventory()
    {
        Play.NewGame();
        // Opening IAP tab 2 hides the inventory and shows only that tab's packs.
        string shown = Open("click MenuController.BtnShowInventory", "click MenuController.BtnOpenIAP 2", "show IAPPanel");
        Assert.Equal(new[] { false, false, true, false, false }, Mc.iapPanel.TabIAP.Select(t => t.activeSelf));
        Assert.Contains("IAPPanel/btnTab2: image highlightBtn2", shown);
        Assert.Contains("IAPPanel/TabIAP2/pack0/priceText: \"5\"", shown);
        Assert.Contains("IAPPanel/TabIAP2/pack0/numberText: \"20\"", shown);
        Assert.DoesNotContain("TabIAP0", shown);
        Assert.False(Mc.InventoryPanel.gameObject.activeSelf);
    }

    [Fact]
    public void ACoinPackIsChosenThenConfirmedForDiamonds()
    {
        Play.NewGame();
        Open("click MenuController.BtnOpenIAP 0", "click BouderIAP#0.BtnSelect");
        // BtnSelect stores the first pack of tab 0 as bouderIap and opens the confirm panel.
        Assert.Same(Mc.iapPanel.TabIAP[0].transform.GetChild(0).gameObject.GetComponent<BouderIAP>(), Mc.iapPanel.bouderIap);
        Assert.True(Mc.iapPanel.confirmPanel.activeSelf);
        // Confirming that pack takes the coins from 500 to 1500 and the diamonds from 30 to 20.
        string shown = Play.Do("click IAPPanel.BtnConfirm 0", "show MenuController/");
        Assert.Contains("MenuController/coinText: \"1500\"", shown);
        Assert.Contains("MenuController/diamondText: \"20\"", shown);
        Assert.Contains("warningText: \"SUCCESS\"", shown);
        Assert.False(Mc.iapPanel.confirmPanel.activeSelf);
    }

    [Fact]
    public void TwentyBronzeOnAStackOf42FillItTo50AndStartAStackOf12()
    {
        Play.NewGame();
        // A bronze stack of 42 is already in the inventory, and DataString.bronze matches it.
        WaveController.items.Add(new Item { type = 7, indexSprite = 0, number = 42 });
        DataString.bronze = 42;
        Open("click MenuController.BtnOpenIAP 2", "click BouderIAP#3.BtnSelect");
        // Pack 3 of tab 2 stages type 7, sprite 0 and an amount of 20 in MenuController's temp
        // fields.
        Assert.Equal((7, 0, 20), (MenuController.typetemp, MenuController.indexspritetemp, MenuController.numberaddtemp));
        string shown = Play.Do("click IAPPanel.BtnConfirm 0", "wait 0.5", "show warningText");
        // Worked: 42 + 20 = 62. The old stack fills to 50 and the other 12 start a new stack. The
        // bronze total becomes 62, and the diamonds go from 30 to 25.
        Assert.Equal(new[] { 50, 12 }, WaveController.items.Select(i => i.number));
        Assert.Equal((62, 25), (DataString.bronze, DataString.diamond));
        Assert.Contains("warningText: \"SUCCESS\"", shown);
        Assert.False(Mc.CheckMaterialAndGemPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AFullInventoryRefusesAGemPackAndChargesNothing()
    {
        Play.NewGame();
        DataString.numberslotUnblock = 0;
        string shown = Open("click MenuController.BtnOpenIAP 3", "click BouderIAP#7.BtnSelect", "click IAPPanel.BtnConfirm 0", "wait 0.5", "show warningText");
        Assert.Contains("warningText: \"INVENTORY IS FULL\"", shown);
        // With zero unlocked slots the gem pack is refused, and neither diamonds nor gems change.
        Assert.Equal((30, 0), (DataString.diamond, DataString.gem));
        Assert.Empty(WaveController.items);
        Assert.False(Mc.CheckMaterialAndGemPanel.activeSelf);
    }

    [Fact]
    public void ShowInventoryAndExitLeaveTheIapPanel()
    {
        Play.NewGame();
        Open("click MenuController.BtnOpenIAP 2", "click BouderIAP#3.BtnSelect", "click IAPPanel.BtnShowInventory");
        Assert.True(Mc.InventoryPanel.gameObject.activeSelf);
        // ShowInventory, clicked from the confirm step, closes both the IAP panel and its confirm
        // and opens the inventory.
        Assert.False(Mc.iapPanel.gameObject.activeSelf || Mc.iapPanel.confirmPanel.activeSelf);
        Play.Do("click MenuController.BtnOpenIAP 2", "click IAPPanel.BtnExit");
        Assert.False(Mc.iapPanel.gameObject.activeSelf);
        // Exit hides the panel and every IAP tab.
        Assert.All(Mc.iapPanel.TabIAP, t => Assert.False(t.activeSelf));
    }
}
