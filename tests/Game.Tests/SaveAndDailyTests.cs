/*
 * Drives the menu through Play's text commands to check the saved game, the daily gift cycle, the
 * countdown text, the daily quests and the achievements. Each test starts from Play.NewGame, which
 * points PlayerPrefs at a fresh file and reloads the tables. It then stages state in static fields
 * such as DataString and the WaveController lists, and reads the joined output of click, wait and
 * show commands. Persistence is checked with a quit command followed by Play.Restart, which resets
 * the menu statics but keeps the same prefs file.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The saved game, the daily gift, the daily quests and the achievements.</summary>
public class SaveAndDailyTests
{
    /// <summary>
    /// Counts literal occurrences of row in the output. Regex.Escape stops characters such as the
    /// parentheses in bdg(Clone) from being read as pattern syntax.
    /// </summary>
    static int Count(string shown, string row) => Regex.Matches(shown, Regex.Escape(row)).Count;

    [Fact]
    public void ClaimPaysTheDaysGiftOnceAndTheSavedGameKeepsIt()
    {
        Play.NewGame();
        // The expected balance is taken before Start is clicked. A new game is on day 1, so the
        // claim pays gifts[0] and the day counter then reads 2.
        int coin = DataString.coin + WaveController.dailygifts[0].numberreward;
        string shown = Play.Do("click MenuController.BtnStart", "wait 3", "click DailyGiftPanel.BtnGetReward", "show");
        Assert.Contains("coinText: \"" + coin + "\"", shown);
        Assert.Contains("warningText: \"SUCCESS\"", shown);
        Assert.Equal(1, Count(shown, "Grid/bdg(Clone)/doneObj"));
        Assert.Equal(1, WaveController.dailygifts[0].done);
        Assert.Equal(2, DataString.currentday);
        // The next claim time is stored under TIMEDAILY one day ahead, which is 86400 seconds. The
        // ten seconds of slack allow for the time spent running the commands.
        Assert.InRange(DateTimeUtils.GetInstance().GetDurationSeconds(DataString.TIMEDAILY), 86390, 86400);
        Assert.Contains("warningText: \"DAILY GIFT NOT AVAILABLE\"", Play.Do("wait 2", "click DailyGiftPanel.BtnGetReward", "show warningText"));

        // The quit runs before Restart so that the state is written to the prefs file first.
        // Restart then reloads it from that same file.
        Play.Do("quit");
        Play.Restart();
        // After the restart the same coin total and a single doneObj must appear. This shows the
        // claim was kept and not paid a second time.
        shown = Play.Do("click MenuController.BtnStart", "wait 3", "click MenuController.BtnDailyGift 0", "click DailyGiftPanel.BtnGetReward", "show");
        Assert.Contains("coinText: \"" + coin + "\"", shown);
        Assert.Contains("warningText: \"DAILY GIFT NOT AVAILABLE\"", shown);
        Assert.Equal(1, Count(shown, "Grid/bdg(Clone)/doneObj"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CountersAndListsOutliveSceneLoadsAndAreSavedOnQuit()
    {
        Play.NewGame();
        DataString.coin = 777;
        WaveController.archis[3].numbercurrent = 2;
        Assert.Contains("coinText: \"777\"", Play.Do("scene MainMenu", "wait 1", "show coinText"));
        Play.Do("quit");
        // Coin is zeroed in memory before Restart, so a 777 seen afterwards must come from the
        // saved file.
        DataString.coin = 0;
        Play.Restart();
        Assert.Contains("coinText: \"777\"", Play.Do("wait 1", "show coinText"));
        Assert.Equal(2, WaveController.archis[3].numbercurrent);
    }

    [Fact]
    public void AfterDay28IsClaimedTheNextDayStartsANewCycle()
    {
        Play.NewGame();
        // Stages the last day of the cycle with gift 0 already done, so the claim pays gifts[27],
        // the 28th entry, in diamonds.
        DataString.currentday = 28;
        WaveController.dailygifts[0].done = 1;
        int diamond = DataString.diamond + WaveController.dailygifts[27].numberreward;
        Play.Do("click MenuController.BtnStart", "wait 3", "click DailyGiftPanel.BtnGetReward", "wait 2");
        Assert.Equal(1, WaveController.dailygifts[0].done);
        Assert.Equal(diamond, DataString.diamond);
        Assert.Contains("warningText: \"DAILY GIFT NOT AVAILABLE\"", Play.Do("click DailyGiftPanel.BtnGetReward", "show warningText"));

        // A day later.
        DateTimeUtils.GetInstance().PutDateTime(DateTime.Now.AddMinutes(-1), DataString.TIMEDAILY);
        Play.Do("quit");
        Play.Restart();
        string shown = Play.Do("click MenuController.BtnStart", "wait 3", "show DailyGiftPanel");
        // With the stored time now past and day 28 claimed, the day counter wraps back to 1. Every
        // done flag is cleared, so the panel shows no doneObj.
        Assert.Equal(1, DataString.currentday);
        Assert.All(WaveController.dailygifts, g => Assert.Equal(0, g.done));
        Assert.Equal(0, Count(shown, "doneObj"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimesAreSavedAsDateFieldsAndCountDownFromNow()
    {
        Play.NewGame();
        var utils = DateTimeUtils.GetInstance();
        Assert.InRange(utils.GetDurationSeconds("never"), -1, 0);
        utils.PutDateTime(new DateTime(2024, 3, 5, 9, 7, 3), "t");
        // Stores year, month, day, hour, minute and second joined by '#', without zero padding.
        Assert.Equal("2024#3#5#9#7#3", PlayerPrefs.GetString("t"));
        Assert.True(utils.GetDurationSeconds("t") < 0);
        utils.PutDateTime(DateTime.Now.AddSeconds(3725), "t");
        // A time 3725 seconds ahead reads back as 3723 to 3725 seconds, which allows for the time
        // elapsed since it was stored.
        Assert.InRange(utils.GetDurationSeconds("t"), 3723, 3725);
    }

    [Theory]
    [InlineData(3725, "1:02:05")]
    [InlineData(90061, "1:01:01")]
    [InlineData(65, "01:05")]
    [InlineData(-5, "00:00")]
    public void CountdownTextDropsHoursWhenThereAreDays(float seconds, string text)
    {
        // For 3725 s (1 h 2 min 5 s) the text is 1:02:05. For 90061 s (1 day, 1 h, 1 min, 1 s) the
        // hour is dropped, giving 1:01:01. For 65 s there are no hours, giving 01:05. Negative
        // input gives 00:00.
        Assert.Equal(text, DateTimeUtils.GetInstance().GetStringDateTime(seconds));
    }

    [Fact]
    public void BuyingCountsTowardsTheDaysQuestsAndShowsTheBadge()
    {
        Play.NewGame();
        Play.Do("click MenuController.BtnStart", "wait 3", "click MenuController.BtnDailyGift 1");
        Assert.Equal(5, WaveController.dqtemps.Select(q => (q.index, q.total)).Distinct().Count());
        Assert.All(WaveController.dqtemps, q => Assert.Equal(0, q.current));
        // Seeding Unity's Random makes the draw repeatable. With seed 1 the list holds an index-1
        // quest of total 1, and the purchase below completes it.
        UnityEngine.Random.InitState(1);
        WaveController.wc.RandomDailyQuest();
        Assert.Contains(WaveController.dqtemps, q => q.index == 1 && q.total == 1);

        string shown = Play.Do("click MenuController.BtnShowShop", "click ShopPanel.Display 3", "click ItemBouderInShop#0.BtnShowConfirm 1", "click MenuController.BtnBuyNewItem", "show warningdailyquest");
        // The purchase advances only the index-1 quests. Index-2 quests stay at zero.
        Assert.All(WaveController.dqtemps.Where(q => q.index == 1), q => Assert.Equal(1, q.current));
        Assert.All(WaveController.dqtemps.Where(q => q.index == 2), q => Assert.Equal(0, q.current));
        Assert.Contains("warningdailyquest: image", shown);
        // When the badge is hidden by hand, CheckWarningDailyQuest shows it again from the quest
        // state.
        MenuController.mc.warningdailyquest.SetActive(false);
        Assert.Contains("warningdailyquest: image", Play.Do("click MenuController.CheckWarningDailyQuest", "show warningdailyquest"));
    }

    [Fact]
    public void AFinishedQuestIsGotOnceAndCounted()
    {
        Play.NewGame();
        Play.Do("click MenuController.BtnStart", "wait 3", "click MenuController.BtnDailyGift 1");
        UnityEngine.Random.InitState(1);
        WaveController.wc.RandomDailyQuest();
        // This is the position in dqtemps of the one-item BUY ITEMS quest. Its panel row is named
        // dailyquest followed by this number.
        int buy = WaveController.dqtemps.FindIndex(q => q.index == 1 && q.total == 1);
        Play.Do("click MenuController.BtnShowShop", "click ShopPanel.Display 3", "click ItemBouderInShop#0.BtnShowConfirm 1", "click MenuController.BtnBuyNewItem",
                "click MenuController.BtnOknewItem", "click MenuController.BtnExitShop");
        string shown = Play.Do("click MenuController.BtnDailyQuest 0", "show dailyquestPanel");
        Assert.Equal(5, Count(shown, "/nameText: \""));
        Assert.Contains("dailyquest" + buy + "/nameText: \"BUY ITEMS\"", shown);
        Assert.Contains("dailyquest" + buy + "/numberText: \"1/1\"", shown);
        // Only the finished quest offers btnGet, and the two-diamond bonus button stays off.
        Assert.Equal(1, Count(shown, "/btnGet"));
        Assert.Contains("dailyquest" + buy + "/btnGet", shown);
        Assert.Contains("btnget2Diamond: button (off)", shown);

        // Getting the quest marks it done, raises the done total to 1, and removes the button and
        // the menu badge.
        shown = Play.Do("click BouderDailyQuest#" + buy + ".BtnGet", "show");
        Assert.Equal(1, WaveController.dqtemps[buy].done);
        Assert.Equal(1, DataString.totaldailyquestdone);
        Assert.DoesNotContain("btnGet", shown);
        Assert.DoesNotContain("warningdailyquest", shown);
        // A second get on the same row is refused, and the done total stays at 1.
        Assert.StartsWith("refused", Play.Do("click BouderDailyQuest#" + buy + ".BtnGet"));
        Assert.Equal(1, DataString.totaldailyquestdone);
    }

    [Fact]
    public void TheFifthQuestGotTurnsOnTheTwoDiamondBonusPaidOnce()
    {
        Play.NewGame();
        Play.Do("click MenuController.BtnStart", "wait 3", "click MenuController.BtnDailyGift 1");
        Assert.StartsWith("refused", Play.Do("click MenuController.BtnGet2Diamond"));
        // Every quest is completed in memory, so each row can be got in turn.
        foreach (var q in WaveController.dqtemps) q.current = q.total;
        Play.Do("click MenuController.BtnDailyQuest 0");
        for (int i = 0; i < 4; i++) Play.Do("click BouderDailyQuest#" + i + ".BtnGet");
        Assert.Contains("btnget2Diamond: button (off)", Play.Do("show btnget2Diamond"));
        int diamond = DataString.diamond;
        // The fifth get turns the bonus button on. The first bonus click pays 2 diamonds and turns
        // it off again, so the second click is refused.
        string shown = Play.Do("click BouderDailyQuest#4.BtnGet", "show btnget2Diamond", "click MenuController.BtnGet2Diamond", "click MenuController.BtnGet2Diamond", "show diamondText");
        Assert.Contains("btnget2Diamond: button image", shown);
        Assert.Contains("refused: btnget2Diamond is off", shown);
        Assert.Contains("diamondText: \"" + (diamond + 2) + "\"", shown);
        // The done total reads -1 once the bonus has been paid.
        Assert.Equal(-1, DataString.totaldailyquestdone);
    }

    [Fact]
    public void DoArchivmentRaisesTheFiveFromIAndShowsTheBadge()
    {
        Play.NewGame();
        Play.Do("click MenuController.BtnStart", "wait 3", "click MenuController.BtnDailyGift 1", "click MenuController.CheckWarningArchivment");
        Assert.DoesNotContain("warningArchivment", Play.Do("show warningArchivment"));
        // Worked: two calls to DoArchivment(10, 1) raise achievements 10 to 14 by one each. Index
        // 10 stops at its target, showing 1/1, while 11 to 14 show 2, and indexes 9 and 15 stay at
        // 0.
        MenuController.mc.DoArchivment(10, 1);
        MenuController.mc.DoArchivment(10, 1);
        string shown = Play.Do("click MenuController.BtnArchivment 0", "show");
        var rows = Regex.Matches(shown, "Grid/bda\\(Clone\\)/numberText: \"(.*)\"").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(WaveController.archis.Count, rows.Count);
        Assert.Equal(new[] { "0/20", "1/1", "2/3", "2/5", "2/10", "2/20", "0/1" }, rows.Skip(9).Take(7));
        Assert.Contains("warningArchivment: image", shown);
        // Only index 10 has reached its target, so exactly one btnGet is listed.
        Assert.Equal(1, Count(shown, "btnGet"));

        // Getting it sets done on index 10 and clears both the button and the badge.
        shown = Play.Do("click BouderArchivment#10.BtnGet", "show");
        Assert.Equal(1, WaveController.archis[10].done);
        Assert.DoesNotContain("btnGet", shown);
        Assert.DoesNotContain("warningArchivment", shown);
    }
}
