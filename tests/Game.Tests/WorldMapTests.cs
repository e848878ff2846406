/*
 * Drives the main menu scene through the Play helper's text commands (click, type, key, wait,
 * scene, show) and checks the text dump that each show returns. Most tests reach the world map
 * through WorldMap, set static game state in MenuController, DataString and WaveController, and
 * only then click, so the new values are in place when the handler reads them. ToMap builds
 * command scripts that step the map selector forward. BackFromMission sets the statics a mission
 * leaves behind and reloads MainMenu. The tests treat an empty show result as the named object
 * being hidden.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The world map, its modes, the hero's info, settings, tutorial, quit, the enemy test table
/// and the way back from a mission.</summary>
public class WorldMapTests
{
    /// <summary>
    /// Reads the static MenuController.mc on every use, so after a scene reload it gives whatever
    /// instance mc holds at that moment.
    /// </summary>
    static MenuController Menu => MenuController.mc;

    /// <summary>A new game on the world map, the first day's gift panel closed.</summary>
    static void WorldMap()
    {
        Play.NewGame();
        // The gift button's argument 1 closes the first day's panel, so later shows start from the
        // bare world map.
        Play.Do("click MenuController.BtnStart", "wait 3", "click MenuController.BtnDailyGift 1");
    }

    /// <summary>
    /// Opens the selector and then steps forward once per map. For example, ToMap(3, "show") yields
    /// five commands: open, three forward steps and show. The dungeon cases rely on this landing on
    /// map index map from a new game.
    /// </summary>
    static string[] ToMap(int map, params string[] then) =>
        new[] { "click MenuController.BtnShowSelectMap 0" }.Concat(Enumerable.Repeat("click MenuController.BtnChangeMap 0", map)).Concat(then).ToArray();

    /// <summary>As the game does after a mission: the statics set, MainMenu loaded again.</summary>
    static void BackFromMission(int win)
    {
        // Set before the reload because statics outlive the scene. The tests pass 1 for a win and
        // 0 for a loss.
        MenuController.outfromgameplay = 1;
        MenuController.nextmapforwin = win;
        Play.Do("scene MainMenu");
    }

    [Fact]
    public void ChangeMapWrapsAtBothEnds()
    {
        WorldMap();
        // Stepping back once from map 0 wraps to the last map, 7, whose name is "Coming Soon" and
        // whose point is MissionPoint#70.
        string back = Play.Do("click MenuController.BtnShowSelectMap 0", "click MenuController.BtnChangeMap 1", "show");
        Assert.Contains("MenuController/bg: image bgSprite7", back);
        Assert.Contains("mapnameText: \"Coming Soon\"", back);
        Assert.Contains("selectMapPanel/maps7/maps7.0: [MissionPoint#70]", back);
        Assert.DoesNotContain("selectMapPanel/maps0", back);
        // One forward step from map 7 wraps back to map 0. Argument 0 moves forward and 1 moves
        // back.
        string forward = Play.Do("click MenuController.BtnChangeMap 0", "show");
        Assert.Contains("MenuController/bg: image bgSprite0", forward);
        Assert.Contains("mapnameText: \"Darkess Jungle\"", forward);
        Assert.DoesNotContain("selectMapPanel/maps7", forward);
        // Argument 1 to the selector button closes it.
        Assert.DoesNotContain("selectMapPanel", Play.Do("click MenuController.BtnShowSelectMap 1", "show"));
    }

    /// <summary>
    /// The selector opens on map currentMission / 10. For example, mission 35 gives 35 / 10 = 3,
    /// and mission 9 stays on map 0.
    /// </summary>
    [Theory]
    [InlineData(9, 0)]
    [InlineData(10, 1)]
    [InlineData(35, 3)]
    [InlineData(79, 7)]
    public void SelectMapShowsTheMapOfTheCurrentMission(int mission, int map)
    {
        WorldMap();
        // Set before opening the selector, which reads it when it shows.
        MenuController.currentMission = mission;
        string shown = Play.Do("click MenuController.BtnShowSelectMap 0", "show");
        Assert.Contains("MenuController/bg: image bgSprite" + map, shown);
        Assert.Contains("mapnameText: \"" + DataString.NAMEMAP[map] + "\"", shown);
        Assert.Contains("selectMapPanel/maps" + map + "/", shown);
    }

    [Fact]
    public void SurvivalModeShowsTheBestWave()
    {
        WorldMap();
        // Set before the click so the info text picks up 7.
        DataString.bestwave = 7;
        string shown = Play.Do("click MenuController.BtnSurvivalMode", "show MissionInfoPanel/");
        Assert.Contains("MissionInfoPanel/nameText: \"SURVIVAL\"", shown);
        Assert.Contains("MissionInfoPanel/infoText: \"BEST WAVE 7\"", shown);
        // Survival sets mode 2, campaign sets 1 and the dungeon sets 4.
        Assert.Equal(2, MenuController.mode);
    }

    /// <summary>Each map pair has its dungeons; pairs after the first open with missions 20, 40, 60.</summary>
    [Theory]
    [InlineData(1, -1, 0, "DUNGEON 6")]
    [InlineData(3, 20, 1, "DUNGEON 26")]
    [InlineData(2, 20, 0, "Locked")]
    [InlineData(4, 40, 1, "DUNGEON 46")]
    [InlineData(5, 40, -1, "Comming Soon")]
    [InlineData(7, 60, 1, "DUNGEON 66")]
    [InlineData(6, 60, 0, "Locked")]
    public void DungeonChallengerIsGatedPerMapPair(int map, int gate, int unlock, string expected)
    {
        WorldMap();
        // A gate of -1 skips this step for the first pair. An unlock of 1 opens the pair, 0 gives
        // "Locked" and -1 gives "Comming Soon". The dungeon number is 6 + 20 × (map / 2); for
        // example, map 4 gives 6 + 40 = 46.
        if (gate > 0) WaveController.missions[gate].unlock = unlock;
        MenuController.currentDungeonChallenger = 99;
        string shown = Play.Do(ToMap(map, "click MenuController.BtnDungeonChallenger", "show"));
        bool opens = expected.StartsWith("DUNGEON");
        // An open dungeon fills MissionInfoPanel's name, while a closed one only sets the warning
        // text.
        Assert.Contains((opens ? "MissionInfoPanel/nameText: \"" : "warningText: \"") + expected + "\"", shown);
        // The map name appears in the info text exactly when the dungeon opens.
        Assert.Equal(opens, shown.Contains("MissionInfoPanel/infoText: \"" + DataString.NAMEMAP[map] + "\""));
        // The mode changes to 4 even when the dungeon stays closed.
        Assert.Equal(4, MenuController.mode);
    }

    [Fact]
    public void MissionPointsShowTheirStateAndOpenTheCampaignInfo()
    {
        WorldMap();
        // missionpass 10 marks missions 0 to 9 as passed. Unlocking 10 and 19 leaves 11 to 18
        // locked.
        DataString.missionpass = 10;
        WaveController.missions[10].unlock = WaveController.missions[19].unlock = 1;
        string map0 = Play.Do("click MenuController.BtnShowSelectMap 0", "show maps0");
        // Child k of maps m stands for mission 10m + k. The last child on each map (k = 9) takes
        // the miniboss sprites.
        Assert.Contains("maps0.8/img: image missionpassSp", map0);
        Assert.Contains("maps0.9/img: image misionminibosspassSp", map0);
        string map1 = Play.Do("click MenuController.BtnChangeMap 0", "show maps1");
        Assert.Contains("maps1.0/img: image missionunlockSp", map1);
        // A locked point with no pass shows no sprite ("image none").
        Assert.Contains("maps1.1/img: image none", map1);
        Assert.Contains("maps1.9/img: image missionminibossunlockSp", map1);
        Assert.Contains("warningText: \"Locked\"", Play.Do("click MissionPoint#11.BtnSelect", "show warningText"));
        // Clicking a locked point only warns and opens no mission info.
        Assert.DoesNotContain("MissionInfoPanel/nameText", Play.Do("show MissionInfoPanel/"));
        // Moves the point for mission 10 so the test can check that the selection effect follows
        // it to (2, 5).
        Menu.maps[1].transform.GetChild(0).position = new Vector3(2, 5, 0);
        string info = Play.Do("click MissionPoint#10.BtnSelect", "show MissionInfoPanel/");
        // The shown number is the mission index plus one, so index 10 reads "MISSION 11".
        Assert.Contains("MissionInfoPanel/nameText: \"MISSION 11\"", info);
        Assert.Contains("MissionInfoPanel/infoText: \"Darkess Jungle\"", info);
        Assert.Equal((10, 1), (MenuController.currentMission, MenuController.mode));
        Assert.Equal((2f, 5f), (Menu.selectmissionEffect.transform.position.x, Menu.selectmissionEffect.transform.position.y));
    }

    [Fact]
    public void DisplayInfoCharShowsTheCurrentHero()
    {
        WorldMap();
        DataString.currentChar = 1;
        WaveController.charinfos[1].exp = 50;
        // Called directly because the hero and exp were changed after the map was already drawn.
        // An exp of 50 is expected to give a bar fill of 0.50.
        Menu.DisplayInfoChar();
        string shown = Play.Do("show worldMapPanel", "show filllevel");
        Assert.Contains("nameCharText: \"Lancer\"", shown);
        Assert.Contains("damageCharText: \"22\"", shown);
        Assert.Contains("hpCharText: \"220\"", shown);
        Assert.Contains("filllevel: image none fill 0.50", shown);
        // Only the current hero's model and avatar stay active.
        Assert.Equal((false, true), (Menu.chars[0].activeSelf, Menu.chars[1].activeSelf));
        Assert.Equal((false, true), (Menu.charAvatars[0].activeSelf, Menu.charAvatars[1].activeSelf));
    }

    [Fact]
    public void ClickSkillNotesTheUnlockLevelOfTheHerosOwnSkill()
    {
        WorldMap();
        // Slot 1 reads "Skill 2" and shows its unlock level of 2. Slot 0 shows no unlock border.
        string locked = Play.Do("click MenuController.ClickSkill 1", "show skillinfoPanel");
        Assert.Contains("nameskillInInfoPanelSkill: \"Skill 2\"", locked);
        Assert.Contains("unlockbouderInInfoPanelSkill/levelunlockInInfoPanelSkill: \"Level unlock:2\"", locked);
        string open = Play.Do("click MenuController.ClickSkill 0", "show skillinfoPanel");
        Assert.Contains("nameskillInInfoPanelSkill: \"Skill 1\"", open);
        Assert.DoesNotContain("unlockbouder", open);
        DataString.currentChar = 2;
        Menu.DisplayInfoChar();
        // For hero 2, slot 3 is expected to show the description at index 13 of activeSkills.
        Assert.Contains("skillInfoText: \"" + WaveController.activeSkills[13].des + "\"", Play.Do("click MenuController.ClickSkill 3", "show skillinfoPanel"));
    }

    [Fact]
    public void ClickSpecialShowsTheHerosAbility()
    {
        WorldMap();
        DataString.currentChar = 2;
        Menu.DisplayInfoChar();
        // A skill slot is shown first, so the special panel has to replace the name, text and
        // sprite and hide the unlock border.
        string shown = Play.Do("click MenuController.ClickSkill 4", "click MenuController.ClickSpecial", "show skillinfoPanel");
        Assert.Contains("nameskillInInfoPanelSkill: \"Speacial Ability\"", shown);
        Assert.Contains("skillInfoText: \"" + DataString.SPECIALABI[2] + "\"", shown);
        Assert.Contains("avatarSkill: image specialSps2", shown);
        Assert.DoesNotContain("unlockbouder", shown);
    }

    [Fact]
    public void CheckEffectItemLightsTheHeroFromRareTwo()
    {
        WorldMap();
        var weapon = WaveController.liecs[0].itemSelectedChar[0];
        // Rare 2 lights hero 0's child effect and rare 1 removes it. CheckEffectItem has to be
        // called again after each change.
        weapon.rare = 2;
        Menu.CheckEffectItem();
        Assert.Contains("chars0/chars0.0", Play.Do("show chars0"));
        weapon.rare = 1;
        Menu.CheckEffectItem();
        Assert.DoesNotContain("chars0.0", Play.Do("show chars0"));
    }

    [Fact]
    public void SoundButtonsMuteAndShowTheOffSprite()
    {
        WorldMap();
        // BtnSound 0 toggles the effects source in SoundController, and BtnSound 1 toggles the
        // menu's background music. Each button swaps its own on/off sprite.
        string sound = Play.Do("click MenuController.BtnSetting 0", "click MenuController.BtnSound 0", "show settingPanel");
        Assert.Contains("btnsound: image offsp", sound);
        Assert.Contains("btnmusic: image onsp", sound);
        Assert.Equal((true, false), (SoundController.instance.au.mute, Menu.bgmusic.mute));
        // Clicking 0 a second time unmutes the effects before the music is muted.
        string music = Play.Do("click MenuController.BtnSound 0", "click MenuController.BtnSound 1", "show settingPanel");
        Assert.Contains("btnsound: image onsp", music);
        Assert.Contains("btnmusic: image offsp", music);
        Assert.Equal((false, true), (SoundController.instance.au.mute, Menu.bgmusic.mute));
        Assert.Equal("", Play.Do("click MenuController.BtnSetting 1", "show settingPanel"));
    }

    [Fact]
    public void NextTutWrapsToTheFirstImage()
    {
        // Starts from the start screen without WorldMap. ShowTut opens child 1 of the first
        // tutorial image.
        Play.NewGame();
        Assert.Contains("tutImgs0/tutImgs0.1", Play.Do("click MenuController.ShowTut", "show tutImgs"));
        // After two steps the third image (index 2) shows, and the first is hidden.
        string last = Play.Do("click MenuController.NextTut", "click MenuController.NextTut", "show tutImgs");
        Assert.Contains("tutImgs2/tutImgs2.1", last);
        Assert.DoesNotContain("tutImgs0", last);
        // The next step after the last image wraps back to index 0.
        string wrapped = Play.Do("click MenuController.NextTut", "show tutImgs");
        Assert.Contains("tutImgs0/tutImgs0.1", wrapped);
        Assert.DoesNotContain("tutImgs2", wrapped);
    }

    [Fact]
    public void InventoryAndUpgradeHintsShowOnce()
    {
        WorldMap();
        // Adds an item so the inventory has an entry for the upgrade click at index 0.
        WaveController.items.Add(new Item { name = "Sword", type = 0, level = 1, rare = 1, number = 1 });
        string first = Play.Do("click MenuController.BtnShowInventory", "show tutImgs");
        // The first inventory visit shows hint child 0, not tutorial child 1.
        Assert.Contains("tutImgs0/tutImgs0.0", first);
        Assert.DoesNotContain("tutImgs0.1", first);
        Assert.Contains("tutImgs2/tutImgs2.0", Play.Do("click InventoryController.BtnShowUpgradePanel 0", "show tutImgs2"));
        // The player closes the hints and the upgrade panel, then leaves and comes back.
        Menu.tutImgs[0].SetActive(false);
        Menu.tutImgs[2].SetActive(false);
        Menu.InventoryPanel.upgradeItemPanel.gameObject.SetActive(false);
        Play.Do("click MenuController.BtnExitInventory", "click MenuController.BtnShowInventory", "click InventoryController.BtnShowUpgradePanel 0");
        // After the hints are closed once, neither shows again on a later visit.
        Assert.Equal("", Play.Do("show tutImgs"));
    }

    [Fact]
    public void EscapeGoesBackToTheStartScreenThenOpensTheExitDialog()
    {
        WorldMap();
        // Escape with settings open keeps the world map.
        Assert.Contains("worldMapPanel", Play.Do("click MenuController.BtnSetting 0", "key Escape", "show worldMapPanel"));
        // With settings closed, Escape returns to the start panel and does not open the dialog
        // yet.
        string start = Play.Do("click MenuController.BtnSetting 1", "key Escape", "show");
        Assert.Contains("startPanel/btnStart", start);
        Assert.DoesNotContain("worldMapPanel", start);
        Assert.DoesNotContain("DialogTHoatGame/dialog", start);
        // A second Escape on the start screen opens the quit dialog. BtnNo closes it, and Quit
        // opens it again.
        Assert.Contains("DialogTHoatGame/dialog/", Play.Do("key Escape", "show dialog"));
        Assert.Equal("", Play.Do("click DialogTHoatGame.BtnNo", "show dialog"));
        Assert.Contains("DialogTHoatGame/dialog/", Play.Do("click MenuController.Quit", "show dialog"));
    }

    [Fact]
    public void SaveEChangesTheTypedEnemyStats()
    {
        Play.NewGame();
        // Argument 0 opens the enemy table with its input fields, and 1 closes it.
        Assert.Contains("TableTestE/HPIF0: input", Play.Do("click MenuController.BtnTestShowTestE 0", "show TableTestE"));
        float damage = WaveController.enemys[0].damage;
        // Only the typed fields change: enemy 0's HP and enemy 1's level. Enemy 0's untouched
        // damage keeps its old value.
        string shown = Play.Do("type MenuController.HPIF#0 500", "type MenuController.LevelIF#1 3", "click MenuController.SaveE", "show warningText");
        Assert.Contains("warningText: \"Success\"", shown);
        Assert.Equal((500f, damage, 3), (WaveController.enemys[0].HP, WaveController.enemys[0].damage, WaveController.enemys[1].level));
        Assert.Equal("", Play.Do("click MenuController.BtnTestShowTestE 1", "show TableTestE"));
    }

    [Fact]
    public void SaveMissionRefusesAFilledWaveAndSkipsEmptyParts()
    {
        Play.NewGame();
        var before = WaveController.missions[0].waves[0].numberUnit.ToList();
        // A new game's first wave already holds units, so saving is refused and the wave is left
        // as it was.
        Assert.Contains("warningText: \"Clear di da~\"", Play.Do("click MenuController.SaveMission", "show warningText"));
        Assert.Equal(before, WaveController.missions[0].waves[0].numberUnit);
        // ClearAll empties the fields first. Entries are split on '@' and empty parts are dropped,
        // so "3@@5@" gives [3, 5].
        string shown = Play.Do("click MenuController.ClearAll", "type MenuController.numbereIF#0 3@@5@", "type MenuController.nameeIF#0 1@@2@",
            "type MenuController.numbereIF#5 4", "type MenuController.nameeIF#5 7", "click MenuController.SaveMission", "show warningText");
        Assert.Contains("warningText: \"Success\"", shown);
        var waves = WaveController.missions[0].waves;
        // Typing into field 5 leaves the mission with six waves, and the waves with no input are
        // empty.
        Assert.Equal(6, waves.Count);
        Assert.Equal(new[] { 3, 5 }, waves[0].numberUnit);
        Assert.Equal(new[] { 1, 2 }, waves[0].nameUnit);
        Assert.Empty(waves[1].numberUnit);
        Assert.Equal(new[] { 4 }, waves[5].numberUnit);
        Assert.Equal(new[] { 7 }, waves[5].nameUnit);
    }

    [Fact]
    public void EffectBtnHighlightsTheChosenStartButton()
    {
        Play.NewGame();
        // Moves btnrate so the test can check that the highlight effect jumps to its position.
        Menu.btnrate.transform.position = new Vector3(3, 4, 0);
        string shown = Play.Do("click MenuController.EffectBtn 3", "show startPanel");
        // The chosen button gets highlight sprite 3, and every other button gets the disable
        // sprite with its own index.
        Assert.Contains("btnrate: button image highlightbtns3", shown);
        Assert.Contains("btnStart: button image disablebtns0", shown);
        Assert.Contains("btnQuit: button image disablebtns2", shown);
        Assert.Contains("btnshare: button image disablebtns4", shown);
        Assert.Equal((3f, 4f), (Menu.effectbtn.transform.position.x, Menu.effectbtn.transform.position.y));
        // Choosing another button puts btnrate back on its disable sprite.
        Assert.Contains("btnrate: button image disablebtns3", Play.Do("click MenuController.EffectBtn 1", "show startPanel"));
    }

    [Fact]
    public void AWinOpensTheNextMissionOnItsMap()
    {
        Play.NewGame();
        // Unlocking mission 10 lets the win advance to it. Without this, the next test shows that
        // no info panel opens.
        WaveController.missions[10].unlock = 1;
        MenuController.mode = 1;
        MenuController.currentMission = 9;
        BackFromMission(1);
        // The short wait lets the scene finish its return handling before the dump is taken.
        string shown = Play.Do("wait 0.1", "show");
        // A win moves currentMission from 9 to 10 and resets nextmapforwin to 0. It then opens the
        // selector on map 1 with mission 11's info, skipping the start panel.
        Assert.Equal((10, 0), (MenuController.currentMission, MenuController.nextmapforwin));
        Assert.Contains("MenuController/bg: image bgSprite1", shown);
        Assert.Contains("selectMapPanel/maps1/maps1.0: [MissionPoint#10]", shown);
        Assert.Contains("MissionInfoPanel/nameText: \"MISSION 11\"", shown);
        Assert.DoesNotContain("startPanel", shown);
    }

    [Fact]
    public void ALockedNextMissionOrALossOpensNoMissionInfo()
    {
        Play.NewGame();
        MenuController.mode = 1;
        MenuController.currentMission = 9;
        BackFromMission(1);
        string locked = Play.Do("wait 0.1", "show");
        Assert.Contains("selectMapPanel/maps1/", locked);
        Assert.DoesNotContain("MissionInfoPanel/nameText", locked);
        // currentMission is still 10 from the earlier win. A loss shows the world map without the
        // selector and does not advance the mission.
        BackFromMission(0);
        string lost = Play.Do("wait 0.1", "show");
        Assert.Equal(10, MenuController.currentMission);
        Assert.Contains("worldMapPanel/mapnameText", lost);
        Assert.DoesNotContain("selectMapPanel", lost);
        Assert.DoesNotContain("startPanel", lost);
    }

    [Fact]
    public void RatePanelOpensAfterThreeWinsAndExitRateClosesIt()
    {
        Play.NewGame();
        BackFromMission(0);
        // Set after the reload; the wait still brings up the rate panel and resets the counter to
        // 0.
        Menu.winrate = 3;
        Assert.Contains("ratePanel/ratePanel.0", Play.Do("wait 0.1", "show ratePanel"));
        Assert.Equal(0, Menu.winrate);
        // ExitRate hides the rate panel again.
        Assert.Equal("", Play.Do("click MenuController.ExitRate", "show ratePanel"));
    }
}
