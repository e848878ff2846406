/*
 * Plays the Gameplay scene through text commands sent to Play.Do (scene, wait, show, move, hit,
 * click, type), then checks the returned text together with static game state. The tests cover
 * enemy approach and attack, damage, combo and healing, kill counting and exp, wave and mission
 * progress, survival best wave, crits, freezing, and per-row enemy stats. Helpers find the active
 * enemies in Engine.Objects, build the TYPE#N address that move and hit need, read an enemy's
 * health slider by reflection, and set mission 0 through the menu's test table. Every test starts
 * from Play.NewGame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    /// <summary>The enemies on screen, in the order the host numbers them.</summary>
    static List<EnemyController> Alive()
    {
        // Inactive (pooled or dead) objects drop out, so the list shrinks as enemies die and index
        // 0 is the earliest active enemy in Engine.Objects.
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<EnemyController>()).Where(e => e != null).ToList();
    }

    /// <summary>TYPE#N as the host's hit and move commands address the enemy.</summary>
    static string Address(EnemyController e)
    {
        // The index is taken over all objects, active or not, whose type is exactly the same (a
        // subclass does not count). For example, with an inactive Enemy1, then an Enemy2, then an
        // active Enemy1, the active one is "Enemy1#1".
        var all = Engine.Objects.SelectMany(o => o.GetComponents<EnemyController>()).Where(c => c.GetType() == e.GetType()).ToList();
        return e.GetType().Name + "#" + all.IndexOf(e);
    }

    static Slider Health(EnemyController e)
    {
        // The field name is "healthEne" plus the type name without its first five characters, so
        // Enemy3 reads healthEne3. A type without that public field makes GetField return null and
        // the GetValue call throw.
        return (Slider)e.GetType().GetField("healthEne" + e.GetType().Name.Substring(5)).GetValue(e);
    }

    /// <summary>Each enemy on screen is moved apart from the others and hit with fireballs until it dies.</summary>
    static void KillAll()
    {
        var alive = Alive();
        // Enemy i goes to x 0, y 4i+4, so three enemies stand at (0,4), (0,8) and (0,12).
        for (int i = 0; i < alive.Count; i++) Play.Do("move " + Address(alive[i]) + " 0 " + (4 * i + 4));
        // Each enemy gets at most 10 fireballs and stops once its slider reaches 0. One that
        // survives all 10 is left alive without any failure here.
        foreach (var e in alive)
            for (int i = 0; i < 10 && Health(e).value > 0; i++) Play.Do("hit FireBall " + Address(e));
    }

    /// <summary>Mission 0 becomes one wave of `count` enemies of table row `row`, through the menu's test table.</summary>
    static void PlayRow(int row, int count)
    {
        // The row number and the count are typed as text into the first name and number fields.
        // SaveMission stores them before Gameplay loads.
        Play.Do("scene MainMenu", "click MenuController.ClearAll", "type MenuController.nameeIF#0 " + row,
                "type MenuController.numbereIF#0 " + count, "click MenuController.SaveMission", "scene Gameplay");
    }

    [Fact]
    public void AnEnemyAppearsApproachesAttacksAndTakesChar1HitsUntilItDiesOnce()
    {
        Play.NewGame();
        Assert.Contains("appear", Play.Do("scene Gameplay", "wait 0.5", "show Enemy1"));
        var enemy = Alive()[0];
        string at = Address(enemy);
        // The second enemy is sent off to (0,5) so that only the first acts near the hero. The
        // first starts at x 8, and after 1.5 s it must have walked in to between 2 and 7.9.
        Play.Do("move " + Address(Alive()[1]) + " 0 5", "move " + at + " 8 0", "wait 1.5");
        Assert.Contains("walk_tien", Play.Do("show " + at));
        Assert.InRange(enemy.transform.position.x, 2f, 7.9f);
        string seen = "";
        // 25 polls of 0.2 s cover 5 s of play. The outputs are joined, so one attack animation
        // seen at any poll satisfies the match.
        for (int i = 0; i < 25; i++) seen += Play.Do("wait 0.2", "show " + at);
        Assert.Matches("attack_1|attack_2|jump_attack", seen);

        // A crit rate of -1 rules out crits, so every hit deals exactly `damage`. With passive
        // healing at 0.5, each hit heals half of it.
        CharControl._char.critRate = -1;
        GameControler._gc.chkAddHpPssive = true;
        GameControler._gc.addHpPssive = 0.5f;
        var hero = WaveController.charinfos[0];
        // Expected hit is the hero's base damage plus 80% of the equipped weapon's damage,
        // truncated to int before the integer math. For example, base 20 and weapon 10.9 give 20 +
        // 10*80/100 = 28.
        float damage = hero.damage + (int)WaveController.liecs[0].itemSelectedChar[0].damage * 80 / 100;
        float health = CharControl._char.currentHealth, exp = hero.exp;
        Play.Do("hit Char1 " + at);
        // Enemy health starts at 100 in this wave.
        Assert.Equal(100 - damage, Health(enemy).value);
        Assert.Equal(health + damage * 0.5f, CharControl._char.currentHealth);
        Assert.Contains("\"1 HIT\"", Play.Do("show txtCombo"));
        Assert.Contains(SoundManager._sound.hitCharacter1, SoundManager._sound.au.played);
        while (Health(enemy).value > damage) Play.Do("hit Char1 " + at);
        // The loop above stops once one more hit is lethal, so both enemies still count and no exp
        // has been given yet.
        Assert.Contains("txtNumberEnemy: \"2/2\"", Play.Do("show txtNumber"));
        Assert.Equal(exp, hero.exp);
        // The first hit kills. The second lands on the dying enemy and must not count a second
        // kill or give exp twice.
        Play.Do("hit Char1 " + at, "hit Char1 " + at, "wait 2");
        Assert.Contains("txtNumberEnemy: \"1/2\"", Play.Do("show txtNumber"));
        Assert.Equal(exp + WaveController.enemys[0].exp, hero.exp);
        Assert.DoesNotContain(at, Play.Do("show " + at));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ClearingEveryWaveReturnsToTheMapWithTheNextMissionOpen()
    {
        Play.NewGame();
        // Mission 0 is chosen on the map. Waiting 4 s lets the first wave of two enemies spawn.
        Play.Do("click MissionPoint#0.BtnSelect", "click MissionInfoPanel.BtnPlay", "wait 4");
        Assert.Contains("txtNumberEnemy: \"2/2\"", Play.Do("show txtNumber"));
        KillAll();
        Play.Do("wait 4");
        Assert.Contains("txtNumberEnemy: \"3/3\"", Play.Do("show txtNumber"));
        // The second wave is two Enemy1 and one Enemy2. Names are sorted so spawn order does not
        // matter.
        Assert.Equal(new[] { "Enemy1", "Enemy1", "Enemy2" }, Alive().Select(e => e.GetType().Name).OrderBy(n => n));
        KillAll();
        Play.Do("wait 1");
        // Clearing the last wave returns to MainMenu with mission 2's info shown and mission index
        // 1 unlocked.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Contains("MissionInfoPanel/nameText: \"MISSION 2\"", Play.Do("show MissionInfoPanel"));
        Assert.Equal(1, WaveController.missions[1].unlock);
        Assert.Equal(1, DataString.missionpass);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASurvivalRunRaisesTheBestWave()
    {
        Play.NewGame();
        Play.Do("click MenuController.BtnSurvivalMode", "click MissionInfoPanel.BtnPlay", "wait 4");
        KillAll();
        Play.Do("wait 4");
        // bestwave is raised as soon as the next wave starts, before the run ends.
        Assert.Equal(1, DataString.bestwave);
        KillAll();
        Play.Do("wait 1");
        Assert.Contains("infoText: \"BEST WAVE 2\"", Play.Do("click MenuController.BtnSurvivalMode", "show MissionInfoPanel"));
        // A survival run leaves mission progress untouched.
        Assert.Equal(0, DataString.missionpass);
    }

    /// <summary>
    /// With these heroes, a normal hit deals 20 and a crit deals 50. A rate of -1 never crits and
    /// 99 always does, which picks the popup prefab named in each row.
    /// </summary>
    [Theory]
    [InlineData(-1, 20, "NumBerHit(Clone)")]
    [InlineData(99, 50, "NumBerCritHit(Clone)")]
    public void ACritAddsCritHitPercentAndShowsTheCritNumber(float critRate, float damage, string number)
    {
        Play.NewGame();
        Play.Do("scene Gameplay", "wait 4");
        var enemy = Alive()[0];
        Play.Do("move " + Address(Alive()[1]) + " 0 5");
        CharControl._char.critRate = critRate;
        // "show Clone" lists the spawned clones, which include the damage popup.
        string shown = Play.Do("hit Char1 " + Address(enemy), "show Clone");
        Assert.Equal(damage, CharControl._char.dameChar);
        Assert.Equal(100 - damage, Health(enemy).value);
        Assert.Contains(number, shown);
    }

    [Fact]
    public void AFrozenEnemyHoldsStillAndTakesItsIceDamageOneSecondLater()
    {
        Play.NewGame();
        Play.Do("scene Gameplay", "wait 4");
        var enemy = Alive()[0];
        Play.Do("move " + Address(Alive()[1]) + " 0 5", "move " + Address(enemy) + " 8 0", "wait 1.5");
        CharControl._char.critRate = -1;
        // The hit tag boxSkill1Char2 is the freezing skill's hit box.
        Play.Do("hit boxSkill1Char2 " + Address(enemy));
        float x = enemy.transform.position.x;
        // 0.9 s after the freeze, the ice effect exists, the enemy has not moved and no damage has
        // landed yet.
        Assert.Contains("ice_skill_area(Clone)", Play.Do("wait 0.9", "show Clone"));
        Assert.Equal(x, enemy.transform.position.x);
        Assert.Equal(100, Health(enemy).value);
        Play.Do("wait 0.2");
        // 0.2 s later (1.1 s in), the ice damage of 4 × 20 lands at once, leaving 20, and the
        // enemy plays its fall animation.
        Assert.Equal(100 - 4 * 20, Health(enemy).value);
        Assert.Contains("fall", Play.Do("show " + Address(enemy)));
    }

    /// <summary>Enemy3 (row 7) frozen with the player on its left, in its attack range, starts no
    /// attack until the ice is gone.</summary>
    [Fact]
    public void AFrozenEnemyDoesNotAttackAPlayerOnItsLeft()
    {
        Play.NewGame();
        PlayRow(7, 1);
        Play.Do("wait 4");
        var enemy = (Enemy3)Alive().Single();
        // Health is raised so that ten rounds of freezing cannot kill the enemy.
        Health(enemy).maxValue = 100000;
        Health(enemy).value = 100000;
        string at = Address(enemy);
        for (int i = 0; i < 10; i++)
        {
            // Each round puts the enemy one unit right of the hero at its own height, so the hero
            // is on its left and in range.
            Play.Do("move " + at + " " + (CharControl._char.transform.position.x + 1) + " " + enemy.transform.position.y, "wait 0.5", "hit boxSkill1Char2 " + at);
            Assert.True(enemy.chkAtLeft);
            // 27 frames of 1/30 s are 0.9 s, all inside the freeze. Stepping frame by frame
            // catches even a one-frame attack start.
            for (int frame = 0; frame < 27; frame++)
            {
                Engine.Frame();
                Assert.Equal(enemy.idleAnimation, enemy.allAnimEne.AnimationName);
            }
            // One second more lets the ice end before the next round.
            Play.Do("wait 1");
        }
    }

    /// <summary>For each enemy type, two on screen: `kill` kills the first until it dies through its die
    /// animation (the other death hides it at once). One kill is counted, its exp given once, and the wave goes on.</summary>
    static void EachTypeDiesOnce(System.Action<EnemyController> kill)
    {
        Play.NewGame();
        // Rows 0 to 14 are the enemy table rows, one enemy type each.
        for (int row = 0; row < 15; row++)
        {
            bool dying = false;
            // A row is retried up to 20 times until a kill leaves the object active, meaning the
            // enemy died through its die animation rather than being hidden at once.
            for (int attempt = 0; attempt < 20 && !dying; attempt++)
            {
                PlayRow(row, 2);
                Play.Do("wait 4");
                var enemy = Alive()[0];
                Play.Do("move " + Address(Alive()[1]) + " 0 5");
                float exp = WaveController.charinfos[0].exp;
                kill(enemy);
                dying = enemy.gameObject.activeSelf;
                Play.Do("wait 1.5");
                string name = enemy.GetType().Name;
                // The type name sits in the tuples so that a failing row names its enemy. One of
                // the two enemies must remain.
                Assert.Equal((name, 1), (name, SpawnEnemyCtrl.sec.currentNumberEnemy));
                // Exp must rise by exactly that row's exp, once.
                Assert.Equal((name, exp + WaveController.enemys[row].exp), (name, WaveController.charinfos[0].exp));
            }
            Assert.True(dying);
        }
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A frozen enemy killed by another hit before its ice damage lands.</summary>
    [Fact]
    public void EachEnemyTypeKilledWhileFrozenIsCountedOnce()
    {
        EachTypeDiesOnce(enemy =>
        {
            Play.Do("hit boxSkill1Char2 " + Address(enemy));
            for (int i = 0; i < 5 && Health(enemy).value > 0; i++) Play.Do("hit FireBall " + Address(enemy));
        });
    }

    /// <summary>Enemy6 (row 3) always dies through its die animation, so the second fireball of the
    /// same frame reaches the dying enemy; its pooled object comes back in the next wave.</summary>
    [Fact]
    public void TwoFireballsAtOnceCountAKillOncePerLife()
    {
        Play.NewGame();
        // Both waves use row 3: two Enemy6 in wave 0 and one in wave 1.
        Play.Do("click MenuController.ClearAll", "type MenuController.nameeIF#0 3", "type MenuController.numbereIF#0 2",
                "type MenuController.nameeIF#1 3", "type MenuController.numbereIF#1 1", "click MenuController.SaveMission", "scene Gameplay", "wait 4");
        CharControl._char.critRate = -1;
        var a = Alive()[0];
        var b = Alive()[1];
        Play.Do("move " + Address(b) + " 0 5", "hit FireBall " + Address(a));
        // After the fireball command, two more fireballs reach the same enemy in one frame, yet
        // only one kill is counted.
        Hits(a, "FireBall");
        Assert.Equal(1, SpawnEnemyCtrl.sec.currentNumberEnemy);
        Play.Do("wait 2", "hit FireBall " + Address(b));
        Hits(b, "FireBall");
        Play.Do("wait 4");
        // After wave 1 starts, a's pooled object is active again as a new enemy, and killing it
        // brings the count to 0.
        Assert.True(a.gameObject.activeSelf);
        Assert.Equal(1, SpawnEnemyCtrl.sec.currentNumberEnemy);
        Play.Do("hit FireBall " + Address(a));
        Hits(a, "FireBall");
        Assert.Equal(0, SpawnEnemyCtrl.sec.currentNumberEnemy);
    }

    /// <summary>Two hits with that tag reach the enemy in the same frame.</summary>
    static void Hits(EnemyController e, string tag)
    {
        // The boxes are triggers at the enemy's position, so both overlap it in the single
        // Engine.Frame below. They are then deactivated so they hit nothing later.
        var boxes = Enumerable.Range(0, 2).Select(i => new GameObject("hit") { tag = tag }).ToList();
        foreach (var box in boxes)
        {
            box.transform.position = e.transform.position;
            box.AddComponent<BoxCollider2D>().isTrigger = true;
        }
        Engine.Frame();
        boxes.ForEach(box => box.SetActive(false));
    }

    /// <summary>Two lethal hits of one frame on an enemy with 1 health left.</summary>
    [Fact]
    public void EachEnemyTypeHitTwiceAtDeathIsCountedOnce()
    {
        EachTypeDiesOnce(enemy =>
        {
            // At 1 health, either hit of the frame is lethal on its own.
            Health(enemy).value = 1;
            Hits(enemy, "Char1");
        });
    }

    [Fact]
    public void EachEnemyTypeTakesItsHealthAndExpFromItsOwnTableRow()
    {
        Play.NewGame();
        for (int row = 0; row < 15; row++)
        {
            PlayRow(row, 1);
            // A tenth of a second is enough for the single enemy to spawn. Its slider maximum and
            // exp are then compared with its table row.
            Play.Do("wait 0.1");
            var enemy = Alive().Single();
            var info = WaveController.enemys[row];
            Assert.Equal((row, info.HP, info.exp), (row, Health(enemy).maxValue, enemy.exp));
        }
    }
}
