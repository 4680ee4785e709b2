/*
 * Xunit tests that drive a GameRun through text commands, then check the menu callbacks it
 * recorded, the saved prefs and static game state, for the jobs that need the game's HTTP servers.
 * Each test builds its own GameRun in a using block. The "wait" steps give HTTP answers time to
 * arrive before anything is asserted. LastCall gives the latest callback with a name and Calls
 * gives all of them in order. Http.ClockOffset shifts the clock by whole days so one test can walk
 * the bonus cycle. GameRun(bServers: false) runs the same jobs with the servers stopped.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs that rest on the game's servers: daily bonus, news, Android ranking, activation, and
/// the error paths when the servers are not there.
/// </summary>
public class ServersTests
{
    // One single-player run, from the armoury until the player is shot down, through the game-over page.
    static void PlayARun(GameRun g)
    {
        // The run starts in single-player mode, and PlayUntilOver plays it until the player is
        // shot down.
        g.Run("startGame 1");
        g.PlayUntilOver();
        // The one-second wait after gameOver lets run-end work happen before the caller asserts;
        // the activation tests rely on this when they count showActivationDialog.
        g.Run("getGameStatus", "noSave", "getCurrentScore", "gameOver", "wait 1");
    }

    // The four-day cycle: consecutive days give rewards 1..4 (100 coins, crate, bird, 5000 coins)
    // and start again; a missed day starts again at 1.
    [Fact]
    public void Bonus_TakenOnceAndThenSaysTaken_ConsecutiveDaysCycle_MissedDayRestarts()
    {
        using var g = new GameRun();
        g.Run("wait 1");
        // The count of prop 14 is taken before any bonus, so the last assert can check that the
        // whole cycle gave exactly one more.
        int iBirds = StaticInfo.m_pPropManager.m_pAllProps[14].GetNumber();
        g.Run("getBonus", "wait 0.2");
        // In "(1,1)" the first field marks a bonus as due and the second is the day in the cycle.
        // Taking day 1 gives 100 coins.
        Assert.Equal("updateBonus(1,1)", g.LastCall("updateBonus"));
        g.Run("takeBonus", "wait 0.2", "getUserCoins");
        Assert.Equal("updateTakeBonusResult(1,1)", g.LastCall("updateTakeBonusResult"));
        Assert.Equal("updateUserCoins(100, 0)", g.LastCall("updateUserCoins"));
        Assert.Equal(100, ODataManager.m_iTotalCoin);

        // A second ask on the same day answers "(0)", and the coins stay at 100.
        g.Run("getBonus", "wait 0.2", "getUserCoins");
        Assert.Equal("updateBonus(0)", g.LastCall("updateBonus"));
        Assert.Equal("updateUserCoins(100, 0)", g.LastCall("updateUserCoins"));

        // Offsets 1, 2 and 3 give days 2, 3 and 4 (crate, bird, 5000 coins). Offset 4 wraps the
        // cycle back to day 1. Offset 6 skips a day, so the cycle restarts at day 1.
        foreach (int iDay in new[] { 1, 2, 3, 4, 6 })
        {
            Http.ClockOffset = TimeSpan.FromDays(iDay);
            g.Run("getBonus", "wait 0.2", "takeBonus", "wait 0.2");
        }
        Assert.Equal(new[] { "updateBonus(1,1)", "updateBonus(0)", "updateBonus(1,2)", "updateBonus(1,3)", "updateBonus(1,4)", "updateBonus(1,1)", "updateBonus(1,1)" },
            g.Calls("updateBonus"));
        Assert.Equal(g.Calls("updateBonus").Where(s => s != "updateBonus(0)").Select(s => s.Replace("updateBonus", "updateTakeBonusResult")), g.Calls("updateTakeBonusResult"));
        // Coins: 100 from the first day 1, plus 5000 from day 4, plus 100 from each of the two
        // later day-1 rewards, gives 5300.
        Assert.Equal(5300, ODataManager.GetCoin());
        Assert.Equal(iBirds + 1, StaticInfo.m_pPropManager.m_pAllProps[14].GetNumber());
        // The last take gave reward 1, and the pref holds 0, so the reward is stored counting from
        // zero.
        Assert.Equal(0, PlayerPrefs.GetInt("reward_last", -1));
    }

    [Fact]
    public void News_ShownWhenNoBonusDue_ReadNewsHidesIt()
    {
        using var g = new GameRun();
        // A bonus is still due on the first ask, so no news is shown.
        g.Run("wait 1", "getBonus", "wait 0.2");
        Assert.Empty(g.Calls("showNews"));
        // After the take, the next ask has nothing due, and the news list follows.
        g.Run("takeBonus", "wait 0.2", "getBonus", "wait 0.2");
        // 101 plain, 102 with its link; 103 is a push whose date is still to come.
        Assert.Equal(new[] { "101", "102" }, NewsIDs(g.LastCall("showNews")));
        // Each entry ends with ";", so the call closes with ";)" after the last entry's link.
        Assert.EndsWith(",http://news.example/event.html;)", g.LastCall("showNews"));

        // readNews saves state 1 for the item, and the next list drops it.
        g.Run("readNews 101", "getBonus", "wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("news_state_101", 0));
        Assert.Equal(new[] { "102" }, NewsIDs(g.LastCall("showNews")));

        // Once every item is read, no showNews call is made at all, not even an empty one.
        int iShown = g.Calls("showNews").Length;
        g.Run("readNews 102", "getBonus", "wait 0.2");
        Assert.Equal(iShown, g.Calls("showNews").Length);
    }

    [Fact]
    public void Rank_ShowsBoardAndGameOverTopFive()
    {
        using var g = new GameRun();
        g.Run("wait 1", "getRankAndroid ELB_bestscore", "wait 0.2");
        // Each entry is "place,name,flag,score;". The part after "&&" is empty here because no own
        // ID is saved.
        Assert.Equal("updateRankAndroid(1,Falcon,0,152300;2,Sky Wolf,0,131050;3,Kestrel,0,98700;4,Nimbus,0,76420;"
            + "5,Gale,0,54010;6,Osprey,0,32990;7,Rookie,0,1200;&&)", g.LastCall("updateRankAndroid"));

        PlayARun(g);
        // After a run, the leaderboard holds only the top five, and each entry puts the score
        // before the flag.
        g.Run("getLeaderBoard", "wait 0.2");
        Assert.Equal("updateLeaderBoard(1,Falcon,152300,0;2,Sky Wolf,131050,0;3,Kestrel,98700,0;4,Nimbus,76420,0;5,Gale,54010,0;)",
            g.LastCall("updateLeaderBoard"));
    }

    [Fact]
    public void Activation_RefusedAndAskedAfter2000LifetimeCoins()
    {
        using var g = new GameRun();
        g.Run("wait 1", "getActivationStatus");
        Assert.Null(AInitializer.m_pGetActivate);   // the server's answer was read, and it refused
        Assert.Equal("updateActivationStatus(0)", g.LastCall("updateActivationStatus"));

        // The lifetime coins are saved just below 2000, then the game restarts so they load from
        // prefs. One run then crosses 2000 and gives exactly one dialog.
        ODataManager.m_iTotalCoin = 1950;
        ODataManager.Save();
        g.Start();
        g.Run("wait 1");
        Assert.Empty(g.Calls("showActivationDialog"));
        PlayARun(g);
        Assert.True(ODataManager.m_iTotalCoin >= 2000);
        Assert.Single(g.Calls("showActivationDialog"));

        // The purchase ends in onActivationFailed(0) with no success. The status reads 1 both
        // before and after it, unlike the 0 seen before the threshold.
        g.Run("getActivationStatus", "buyIAPAndroid 0,1", "wait 0.2", "getActivationStatus");
        Assert.Equal("onActivationFailed(0)", g.LastCall("onActivationFailed"));
        Assert.Empty(g.Calls("onActivationSucceed"));
        Assert.Equal(new[] { "updateActivationStatus(1)", "updateActivationStatus(1)" }, g.Calls("updateActivationStatus"));

        // Until activated, every later run end asks again.
        PlayARun(g);
        Assert.Equal(2, g.Calls("showActivationDialog").Length);
    }

    [Fact]
    public void ServersStopped_EachJobTakesItsErrorPath()
    {
        // With the servers stopped, every job still answers: "-1" for the bonus calls, and empty
        // calls for the ranks and the leaderboard.
        using var g = new GameRun(bServers: false);
        g.Run("wait 1", "getBonus", "wait 0.2", "takeBonus", "wait 0.2", "getRankAndroid ELB_bestscore", "wait 0.2",
            "getActivationStatus", "getUserCoins");
        Assert.Equal("updateBonus(-1)", g.LastCall("updateBonus"));
        Assert.Equal("updateTakeBonusResult(-1)", g.LastCall("updateTakeBonusResult"));
        Assert.Empty(g.Calls("showNews"));
        Assert.Equal("updateRankAndroid()", g.LastCall("updateRankAndroid"));
        Assert.NotNull(AInitializer.m_pGetActivate);   // no answer: the state is left as it was
        Assert.Equal("updateActivationStatus(0)", g.LastCall("updateActivationStatus"));
        // No bonus could be taken, so both totals stay at 0.
        Assert.Equal("updateUserCoins(0, 0)", g.LastCall("updateUserCoins"));

        PlayARun(g);
        g.Run("getLeaderBoard", "wait 0.2");
        Assert.Equal("updateLeaderBoard()", g.LastCall("updateLeaderBoard"));
        Assert.Equal("updateGameResult(ERT_SinglePlayer)", g.LastCall("updateGameResult"));
    }

    [Theory]
    [InlineData("android", 1000)]
    [InlineData("iphone", 5000)]
    public void Activation_NotAskedBelow2000OrOnIPhone(string sPlatform, int iTotalCoin)
    {
        // Android at 1000 is below the threshold. iPhone at 5000 is above it but is never asked.
        using var g = new GameRun(sPlatform);
        g.Run("wait 1");
        ODataManager.m_iTotalCoin = iTotalCoin;
        PlayARun(g);
        g.Run("getActivationStatus");
        Assert.Empty(g.Calls("showActivationDialog"));
        Assert.Equal("updateActivationStatus(0)", g.LastCall("updateActivationStatus"));
    }

    [Theory]
    [InlineData("p1005", "ELB_bestscore", "5,Gale,1,54010;6,Osprey,0,32990;7,Rookie,0,1200;&&5,Gale,1,54010;)")]
    [InlineData("", "ELB_Max", "updateRankAndroid()")]
    public void Rank_OwnPlaceMarkedAndUnknownBoardEmpty(string sMyID, string sBoard, string sEnd)
    {
        using var g = new GameRun();
        // The saved string is the player ID matched against the board. The restart loads it.
        PlayerPrefs.SetString("unity3d_string", sMyID);
        PlayerPrefs.Save();
        g.Start();
        g.Run("wait 1", "getRankAndroid " + sBoard, "wait 0.2");
        // With ID p1005 the fifth entry's flag is 1 and it repeats after "&&". An empty ID with an
        // unknown board gives an empty call.
        Assert.EndsWith(sEnd, g.LastCall("updateRankAndroid"));
    }

    static string[] NewsIDs(string sCall)
    {
        // The text between the first "(" and the trailing ")" is split at ";", which drops the
        // empty piece after the last ";", and the field before each first comma is kept. For
        // example "showNews(101,a;102,b;)" gives 101 and 102.
        string sArgs = sCall.Substring(sCall.IndexOf('(') + 1).TrimEnd(')');
        return sArgs.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(',')[0]).ToArray();
    }
}
