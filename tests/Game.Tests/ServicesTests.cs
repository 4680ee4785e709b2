/*
 * Xunit tests that drive a GameRun through menu commands, then check the callbacks sent back to
 * the menu and the requests, posts, scores and notifications recorded by the static service
 * classes. Those classes hold flags and lists shared across tests. The constructor resets them
 * before each test, and Dispose turns payments off and clears follows afterwards. Restart quits
 * and starts again on the saved profile, so a later assert proves that a value was saved and not
 * just held in memory. WaitFor steps game time until an HTTP-driven callback appears. The "iphone"
 * and "android" platform strings choose which store, share and notification paths run.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's services, through the menu callbacks: store packs and restores, local notifications,
/// achievements, leaderboards and career, sharing, following and replays.
/// </summary>
public class ServicesTests : IDisposable
{
    public ServicesTests()
    {
        // Xunit makes a new instance for each test, so this runs before every test. Payments start
        // off, so only tests that set Pays are credited.
        StoreService.Pays = false;
        AndroidWarper.StorePays = false;
        SocialServices.Following.Clear();
        SocialServices.Posts.Clear();
        GameCenterService.ReportedAchievements.Clear();
        GameCenterService.ReportedScores.Clear();
        LocalNotifications.Scheduled.Clear();
        ReplayRecorder.ShowCount = 0;
    }

    public void Dispose()
    {
        // Dispose runs even when a test fails between turning payments on and off, so the next
        // test never starts with payments on.
        StoreService.Pays = false;
        AndroidWarper.StorePays = false;
        SocialServices.Following.Clear();
    }

    // ---- helpers ----

    // The app closes (prefs saved) and starts again on the same profile.
    private static void Restart(GameRun g, string sPlatform)
    {
        Commands.Quit();
        // Start loads the profile from prefs, so anything that was not saved on quit shows up as
        // missing.
        g.Start(sPlatform);
    }

    // One single-player run from the armoury to its results.
    private static void PlayRun(GameRun g)
    {
        g.Run("startGame 1");
        g.PlayUntilOver();
        // The run stops at the results, before gameOver, so callers can read m_iLastScore and the
        // other last-run fields and end the run themselves.
        g.Run("getGameStatus", "noSave");
    }

    // Game time until the menu was told sName (an HTTP answer arrives on its own time).
    private static void WaitFor(GameRun g, string sName)
    {
        Stopwatch pClock = Stopwatch.StartNew();
        // Steps of 0.1 s of game time are bounded by 10 s of real time, so a missing answer fails
        // the assert instead of looping forever.
        while (g.LastCall(sName) == null && pClock.Elapsed.TotalSeconds < 10)
        {
            g.Run("wait 0.1");
        }
        Assert.NotNull(g.LastCall(sName));
    }

    // ---- store ----

    [Fact]
    public void UnpaidPackAndUnfollowedFreeCoinsAddNothing()
    {
        using GameRun g = new GameRun();
        // The store does not pay, so the purchase reports 0 and no coins arrive. Free coins
        // without a follow are refused.
        g.Run("buy EIAPT_3000,2,0,0.99", "wait 0.1", "getFreeCoins EIAPT_Free");

        Assert.Equal("buy EIAPT_3000", StoreService.Requests.Last());
        Assert.Equal("onBuyIAPItemComplete(0,EIAPT_3000,1)", g.LastCall("onBuyIAPItemComplete"));
        Assert.Equal("noFreeCoinsCauseNoFollow(2)", g.LastCall("noFreeCoinsCauseNoFollow"));
        Assert.Equal(0, ODataManager.GetCoin());
    }

    [Fact]
    public void RestoreOfItemNeverBoughtFails()
    {
        using GameRun g = new GameRun();
        g.Run("restoreNonCumsumable ENCIAP_OuyaActivate", "wait 0.1");

        // The callback carries 1, but the restore still fails: the IAP state stays false.
        Assert.Equal("updateAutoRestoreNonCumsumable(ENCIAP_OuyaActivate,1)", g.LastCall("updateAutoRestoreNonCumsumable"));
        Assert.False(StaticInfo.m_pIAPManager.GetNonConsumableState(ENonConsumableIAP.ENCIAP_OuyaActivate));
    }

    [Theory]
    [InlineData("iphone", "buy EIAPT_18000,2,0,4.99", 18000, 0)]
    [InlineData("iphone", "buy EIAPT_Star499,2,0,4.99", 0, 30)]
    [InlineData("android", "buyIAPAndroid 3,1", 0, 5)]
    [InlineData("android", "buy EIAPT_Star20,2,0,2.99", 0, 25)]
    public void PaidPackIsCreditedAndSaved(string sPlatform, string sBuy, int iCoins, int iStars)
    {
        using GameRun g = new GameRun(sPlatform);
        // Payment is on only for the purchase, so the restart and the checks after it run with
        // payments off.
        StoreService.Pays = true;
        AndroidWarper.StorePays = true;
        g.Run(sBuy, "wait 0.1");
        StoreService.Pays = false;
        AndroidWarper.StorePays = false;

        Assert.StartsWith("onBuyIAPItemComplete(1,", g.LastCall("onBuyIAPItemComplete"));
        Restart(g, sPlatform);
        g.Run("getUserCoins");
        // Worked rows: EIAPT_18000 gives 18000 coins and no stars, and EIAPT_Star499 gives 30
        // stars and no coins.
        Assert.Equal("updateUserCoins(" + iCoins + ", " + iStars + ")", g.LastCall("updateUserCoins"));
    }

    [Fact]
    public void AndroidSalesCounterCountsOnlyPaidPayments()
    {
        using GameRun g = new GameRun();
        // The first purchase is unpaid and the second is paid, so the counter should count only
        // the second.
        g.Run("buyIAPAndroid 1,1");
        AndroidWarper.StorePays = true;
        g.Run("buyIAPAndroid 1,1");

        Assert.Equal("onBuyIAPItemComplete(0,EIAPT_Star01,1)", g.Calls("onBuyIAPItemComplete")[0]);
        Assert.Equal("onBuyIAPItemComplete(1,EIAPT_Star01,1)", g.Calls("onBuyIAPItemComplete")[1]);
        // The counter answers its new count; each look adds one.
        string sCounter = "http://127.0.0.1:" + g.m_iHttpPort + "/counter/addcounter.php?name=c" + DateTime.Now.ToString("yyyyMM", CultureInfo.InvariantCulture) + "1";
        using HttpClient pClient = new HttpClient();
        int iCounted = 0;
        // Every request to the counter adds one to it, so the look number is subtracted. One paid
        // sale makes the first look return 2, and 2 − 1 = 1. The loop polls up to 50 times at 100
        // ms until the result is nonzero.
        for (int iLook = 1; iLook <= 50 && iCounted == 0; iLook++)
        {
            Thread.Sleep(100);
            iCounted = int.Parse(pClient.GetStringAsync(sCounter).Result, CultureInfo.InvariantCulture) - iLook;
        }
        Assert.Equal(1, iCounted);
    }

    [Fact]
    public void FreeCoinsForAFollowedPageArePaidOncePerNetwork()
    {
        using GameRun g = new GameRun();
        // Twitter is followed and then paid once, and the repeat claim answers HadGotten. Sina is
        // refused before its follow and paid after it, for a saved total of 3000.
        g.Run("followpage twitter", "getFreeCoins EIAPT_Twitter", "getFreeCoins EIAPT_Twitter", "getFreeCoins EIAPT_Sina",
              "followpage sina", "getFreeCoins EIAPT_Sina");

        Assert.Equal(new[] { "showFreeCoinsResult(1500)", "showFreeCoinsResult(1500)" }, g.Calls("showFreeCoinsResult"));
        Assert.Equal(new[] { "noFreeCoinsCauseHadGotten(1)" }, g.Calls("noFreeCoinsCauseHadGotten"));
        Assert.Single(g.Calls("noFreeCoinsCauseNoFollow"));
        Assert.Equal(3000, PlayerPrefs.GetInt("player_currentcoin", 0));
    }

    [Theory]
    [InlineData("iphone", 1)]
    [InlineData("android", 0)]
    public void PauseSchedulesTheNewsMarkedForPush(string sPlatform, int iScheduled)
    {
        using GameRun g = new GameRun(sPlatform);
        // The news are fetched when the daily bonus has nothing to give (taken today).
        g.Run("getBonus");
        // Each answer comes over HTTP, so WaitFor is used between steps.
        WaitFor(g, "updateBonus");
        g.Run("takeBonus");
        WaitFor(g, "updateTakeBonusResult");
        g.Run("getBonus");
        WaitFor(g, "showNews");
        // Pausing is what schedules the push news. Android schedules nothing.
        g.Run("pause", "resume");

        Assert.Equal(iScheduled, LocalNotifications.Scheduled.Count);
        if (iScheduled > 0)
        {
            Assert.Equal("补给已送达", LocalNotifications.Scheduled[0].Title);
            Assert.Equal(new DateTime(2040, 1, 1, 9, 0, 0), LocalNotifications.Scheduled[0].FireDate);
            // A scheduled item is saved with state 2, while a read item is saved with state 1.
            Assert.Equal(2, PlayerPrefs.GetInt("news_state_103", 0));
        }
    }

    // ---- achievements, leaderboards, career ----

    [Fact]
    public void RunAchievementIsReportedOnceAndListedAfterRestart()
    {
        using GameRun g = new GameRun("iphone");
        // A profile at mission grade 30 (score 30 times faster) with Birds of Paradise to revive.
        PlayerPrefs.SetInt("Mission_Grade", 30);
        // The restart loads the mission grade that was just set in prefs.
        Restart(g, "iphone");
        StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_ParidiseBird].AddNumber(5);
        g.Run("startGame 1");
        g.PlayUntilOver();
        // There are at most five revives, and they stop once the level score passes 100000. The
        // "wait 7" covers the 6 s a revive takes.
        for (int i = 0; i < 5 && StaticInfo.m_pGame.GetLevelScore() <= 100000; i++)
        {
            // The revive takes 6 s to put the player back in the air.
            g.Run("saveMe 1", "wait 7");
            g.PlayUntilOver();
        }
        g.Run("getGameStatus", "noSave", "gameOver");
        PlayRun(g);

        string[] sReported = g.Calls("onGetAchievement");
        Assert.Contains("onGetAchievement(EAT_100000points)", sReported);
        Assert.Contains("onGetAchievement(EAT_jump_training)", sReported);
        // The list equals its distinct values, so no achievement was reported twice, and every one
        // reached GameCenterService.
        Assert.Equal(sReported.Distinct(), sReported);
        Assert.Equal(sReported.Length, GameCenterService.ReportedAchievements.Count);
        Restart(g, "iphone");
        g.Run("getAchievementList");
        // Entries in the list are ";name,flag;", with 1 for earned.
        Assert.Contains(";EAT_100000points,1;", g.LastCall("updateAchievementList"));
        Assert.Contains(";EAT_500000points,0;", g.LastCall("updateAchievementList"));
    }

    [Fact]
    public void RunEndSendsScoreAndCoinsToTheirBoards()
    {
        using GameRun g = new GameRun("iphone");
        PlayRun(g);

        OGameManager pGame = StaticInfo.m_pGame;
        // The coins board is reported before the score board.
        Assert.Equal(new[] { "ELB_most_coins=" + pGame.m_iLastCoin, "ELB_bestscore=" + pGame.m_iLastScore }, GameCenterService.ReportedScores);
    }

    [Fact]
    public void CareerShowsTheTotalsTheRunsSaved()
    {
        using GameRun g = new GameRun();
        // Best score and most coins in one run take the maximum. Seconds and coins are summed.
        // gameOver closes each run before the next one.
        int iBest = 0, iCoinOneRun = 0, iSeconds = 0, iCoins = 0;
        for (int iRun = 0; iRun < 2; iRun++)
        {
            PlayRun(g);
            OGameManager pGame = StaticInfo.m_pGame;
            iBest = Math.Max(iBest, pGame.m_iLastScore);
            iCoinOneRun = Math.Max(iCoinOneRun, pGame.m_iLastCoin);
            iSeconds += pGame.m_iLastRunTime;
            iCoins += pGame.m_iLastCoin;
            g.Run("gameOver");
        }
        Restart(g, "android");
        g.Run("getCareer");

        // Worked example: runs of 900 and 1200 points with 30 and 50 coins over 40 and 55 s give
        // updateCareer(1200,2,50,95,80,…), where 2 is the run count.
        Assert.Equal(string.Format("updateCareer({0},2,{1},{2},{3},0,0,0,0,0)", iBest, iCoinOneRun, iSeconds, iCoins), g.LastCall("updateCareer"));
    }

    [Fact]
    public void AchievementAndRankButtonsReachGameCenter()
    {
        using GameRun g = new GameRun("iphone");
        // Each button is checked through the output the command prints.
        Assert.Contains("[gamecenter] show achievements", g.Printed("achievement"));
        Assert.Contains("[gamecenter] show leaderboard (all)", g.Printed("rank"));
        Assert.Empty(g.Calls("noGameCenter"));
    }

    // ---- share, follow, replays ----

    [Theory]
    [InlineData("android", "facebook", 1)]
    [InlineData("android", "twitter", 1)]
    [InlineData("android", "sina", 1)]
    [InlineData("iphone", "facebook", 0)]
    public void ShareAfterRunPostsTheScore(string sPlatform, string sNetwork, int iConfirm)
    {
        using GameRun g = new GameRun(sPlatform);
        PlayRun(g);
        g.Run("share " + sNetwork);
        // Android asks for a confirmation first and posts only after shareConfirm. iPhone with
        // Facebook posts at once.
        Assert.Equal(iConfirm, g.Calls("socialConfirm").Length);
        if (iConfirm > 0)
        {
            g.Run("shareConfirm");
        }

        // Exactly one post is made, and it carries the last run's score.
        Assert.Equal(new[] { sNetwork + ": 我得了" + StaticInfo.m_pGame.m_iLastScore + "分，你能超过我吗？" }, SocialServices.Posts);
        Assert.Equal(new[] { "showShareResult(1)" }, g.Calls("showShareResult"));
    }

    [Theory]
    [InlineData("", "YOUR_FACEBOOK_PAGE_ID", "facebook")]
    [InlineData("getFreeCoins EIAPT_Twitter", "http://twitter.com/ExampleGame", "twitter")]
    [InlineData("getFreeCoins EIAPT_Sina", "http://weibo.cn/example_studio", "sina")]
    [InlineData("share twitter|shareConfirm", "http://twitter.com/ExampleGame", "twitter")]
    public void FollowAndLogoutGoToTheNetworkLastUsed(string sBefore, string sPage, string sNetwork)
    {
        using GameRun g = new GameRun();
        // Each row may hold several commands split at '|'. With nothing used before, the page
        // opened is the Facebook one.
        g.Run(sBefore.Split('|'));

        Assert.Contains("Open URL: " + sPage, g.Printed("follow"));
        Assert.Contains("[social] " + sNetwork + " log-out", g.Printed("logout"));
    }

    [Theory]
    [InlineData("1", "updateHasReplay(1)", 1)]
    [InlineData("0", "updateHasReplay(0)", 0)]
    public void RunIsRecordedForReplayWhenTheSettingIsOn(string sReplay, string sHasReplay, int iShown)
    {
        using GameRun g = new GameRun();
        // The replay setting is set before the run. ShowCount grows only when a recorded run is
        // shown.
        g.Run("replay " + sReplay);
        PlayRun(g);
        g.Run("getHasReplay", "showReplay");

        Assert.Equal(sHasReplay, g.LastCall("updateHasReplay"));
        Assert.Equal(iShown, ReplayRecorder.ShowCount);
    }
}
