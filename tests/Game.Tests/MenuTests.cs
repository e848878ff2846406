/*
 * Starts a new game, clicks Start and checks that the world map panel shows the first map's name
 * and the first character's level and stats, with no engine errors logged.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsTheWorldMapWithTheFirstCharacter()
    {
        Play.NewGame();
        string shown = Play.Do("click MenuController.BtnStart", "wait 2", "show worldMapPanel");
        var hero = WaveController.charinfos[0];
        Assert.Contains("worldMapPanel/mapnameText: \"Darkess Jungle\"", shown);
        Assert.Contains("levelcharText: \"Lv." + hero.level + "\"", shown);
        // Each stat is cast to int before it is compared, so the panel must show only the whole
        // part, such as 12 for a damage of 12.7.
        Assert.Contains("damageCharText: \"" + (int)hero.damage + "\"", shown);
        Assert.Contains("hpCharText: \"" + (int)hero.hp + "\"", shown);
        Assert.Contains("critrateCharText: \"" + (int)hero.critrate + "%\"", shown);
        Assert.Empty(Engine.Errors);
    }
}
