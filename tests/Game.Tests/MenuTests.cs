/*
 * Drives the game's menu-facing commands through a GameRun and checks the calls the game makes
 * back to the menu, along with saved prefs and static state. Each test builds a fresh GameRun.
 * Some tests restart it with Start to prove that values survive a reload. The static helpers parse
 * the armoury reply, so tests can read each prop's count and equipped slot.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu's callbacks: settings, sounds, armoury, pads, name, exit, bridges, analytics, walls and ads.</summary>
public class MenuTests
{
    /// The game's last call to the movie function named like sExpected ("name(...)").
    private static string LastLike(GameRun g, string sExpected)
    {
        // The expected text is cut at its first '(' so LastCall searches by function name alone,
        // and the assertion then compares the full call, arguments included.
        return g.LastCall(sExpected.Substring(0, sExpected.IndexOf('(')));
    }

    /// The armoury as the menu gets it: "type,number,price,grid,0,unlocked" per prop.
    private static string[][] Armory(GameRun g)
    {
        g.Run("getUserArmory");
        string sCall = g.LastCall("updateUserArmory");
        // The prefix "updateUserArmory(" is 17 characters, and Length - 18 also drops the closing
        // ')'. Props are ';'-separated with empty entries removed, and fields are ','-separated.
        return sCall.Substring(17, sCall.Length - 18).Split(';', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(',')).ToArray();
    }

    /// <summary>
    /// Returns the grid column of the named prop. Single throws if the prop is absent or listed
    /// twice.
    /// </summary>
    private static string Equip(GameRun g, string sProp)
    {
        return Armory(g).Single(p => p[0] == sProp)[3];
    }

    // ---- one test per job

    [Fact]
    public void Settings_AreSavedAndShownAgainAfterARestart()
    {
        using var g = new GameRun();
        g.Run("music 0", "sound 0", "joystick 0", "server 2", "language 0", "sensitivity 0.9",
              "tilt 0.3 0.2", "resetPoint", "enterCalibrate", "wait 0.1", "leaveCalibrate", "pause");
        // resetPoint ran before the pause, so the menu was told the point is back at 0, 0.
        Assert.Equal("updatePoint(0, 0)", g.LastCall("updatePoint"));
        // Start reloads from the saved prefs, so everything below must have been persisted.
        g.Start();
        g.Run("getSettings", "getSensitivity", "getVersion", "getMaxHp");
        // language, music, joystick, sound, replay, server; the language is forced to 1 on each load.
        Assert.Equal("updateSettings(100002)", g.LastCall("updateSettings"));
        Assert.Equal("updateSensitivity(0.9)", g.LastCall("updateSensitivity"));
        Assert.Equal("updateVersion(1.3,2,2,1)", g.LastCall("updateVersion"));
        Assert.Equal("updateMaxHp(4)", g.LastCall("updateMaxHp"));
        // The calibration tilt of 0.3, 0.2 is stored with its axes swapped and the first negated:
        // x = 0.2, y = -0.3, with z fixed at -1.
        Assert.Equal(new Vector3(0.2f, -0.3f, -1f), new Vector3(ODataManager.m_fGravityZeroX, ODataManager.m_fGravityZeroY, ODataManager.m_fGravityZeroZ));
    }

    [Fact]
    public void SetArmory_IsShownByGetUserArmory()
    {
        using var g = new GameRun();
        // The three comma-separated fields fill slots 0, 1 and 2. An empty field leaves its slot
        // empty, so Flash gets slot 0, Poison slot 2, and the unnamed Fire reads -1.
        g.Run("setArmory EIPT_Grenede_Flash,,EIPT_Grenede_Poison");
        Assert.Equal("0", Equip(g, "EIPT_Grenede_Flash"));
        Assert.Equal("2", Equip(g, "EIPT_Grenede_Poison"));
        Assert.Equal("-1", Equip(g, "EIPT_Grenede_Fire"));
    }

    [Fact]
    public void Shop_TheVeteranFieldPackBoughtWithStarsGivesBirdsShieldsAndGrenades()
    {
        using var g = new GameRun();
        // Twelve stars exactly pays the pack's price of 12, which leaves 0 below.
        ODataManager.SetStar(12);
        g.Run("enterShop", "buy EIPT_SmallCase,0,1,12", "leaveShop");
        string[][] pArmory = Armory(g);
        // The first launch's kit (5 birds, 2 shields, 20 of each grenade) and the pack.
        Assert.Equal("7", pArmory.Single(p => p[0] == "EIPT_ParidiseBird")[1]);
        Assert.Equal("7", pArmory.Single(p => p[0] == "EIPT_SupperNature")[1]);
        Assert.Equal("40", pArmory.Single(p => p[0] == "EIPT_Grenede_Poison")[1]);
        Assert.Equal(0, ODataManager.GetStar());
    }

    [Fact]
    public void ConsolePause_PausesALocalDuel()
    {
        using var g = new GameRun();
        // Mode 3 is the local duel. The 8 s wait lets the start sequence finish before the state
        // is checked.
        g.Run("startGame 3", "wait 8");
        Assert.Equal(EGameState.EGS_Gaming, StaticInfo.m_pGame.GetState());
        g.Run("ouyapause", "wait 0.2");
        Assert.Equal(EGameState.EGS_Pause, StaticInfo.m_pGame.GetState());
        Assert.Equal("changePage(pause)", g.LastCall("changePage"));
        // After the wait the console component's pause flag reads false again, even though the
        // game did pause.
        Assert.False(GameObject.Find("OuyaEvent").GetComponent<OuyaEvent>().m_bPause);
    }

    [Fact]
    public void ChangeName_SavesShowsAndSetsTheOnlineProperties()
    {
        using var g = new GameRun();
        // Printed returns the console output of the commands. The bridges only print what they
        // would do.
        string sOut = g.Printed("changeName", "name Ann ann@x.org");
        Assert.Contains("[android] name dialog (, )", sOut);
        Assert.Contains("[photon] player properties: device=1, gamecenter=0, id=no id, maxscore=0, name=Ann", sOut);
        Assert.Equal("onChangeName(Ann)", g.LastCall("onChangeName"));
        g.Start();
        Assert.Equal("Ann", PlayerPrefs.GetString("user_player_name"));
        Assert.Equal("ann@x.org", StaticInfo.m_pGameCenter.m_sUserEmail);
        Assert.True(StaticInfo.m_pGameCenter.m_bNameSet);
    }

    [Fact]
    public void AndroidExit_SavesAndEnds()
    {
        using var g = new GameRun();
        // Slot 0 is given the stun grenade just before the exit, so the restart shows whether
        // androidExit saved the armoury.
        g.Run("setArmory EIPT_Grenede_Stum,,", "androidExit");
        Assert.True(Application.isQuitRequested);
        g.Start();
        Assert.Equal("0", Equip(g, "EIPT_Grenede_Stum"));
    }

    [Fact]
    public void FeedbackAndMoreGames_ReachTheAndroidBridge()
    {
        using var g = new GameRun();
        string sOut = g.Printed("feedback", "moreGames");
        Assert.Contains("[android] would open the e-mail composer: to feedback@studio.example", sOut);
        Assert.Contains("[android] would open the 'more games' page", sOut);
    }

    [Fact]
    public void RunEnd_LogsTheNormalGameWithItsScore()
    {
        using var g = new GameRun();
        // Events is static and outlives each GameRun, so it is cleared before the run is counted.
        Jumpmaster_Flurry.Events.Clear();
        g.Run("startGame 1");
        g.PlayUntilOver();
        Assert.Equal("changePage(gameOver)", g.LastCall("changePage"));
        // Reaching the game-over page alone logs nothing. The entry appears only after
        // getGameStatus and noSave.
        Assert.DoesNotContain(Jumpmaster_Flurry.Events, e => e.StartsWith("Jumpmaster_LogNormalGame("));
        g.Run("getGameStatus", "noSave");
        int iScore = StaticInfo.m_pGame.m_iLastScore;
        Assert.True(iScore > 0);
        // The logged call begins with the run's last score, then further arguments.
        Assert.StartsWith("Jumpmaster_LogNormalGame(" + iScore + ", ", Jumpmaster_Flurry.Events.Single(e => e.StartsWith("Jumpmaster_LogNormalGame(")));
    }

    [Fact]
    public void DomobWall_EarnThenExchange_AddsNoCoinsAndTellsTheMenu()
    {
        using var g = new GameRun();
        int iCoins = ODataManager.GetCoin();
        g.Run("earnCoins EIAPT_DOMOB", "exchangeCoins EIAPT_DOMOB");
        // Earning and exchanging leave the coin count unchanged.
        Assert.Equal(iCoins, ODataManager.GetCoin());
        Assert.Equal("updateIntegralWallStatus(0,EIAPT_DOMOB)", g.LastCall("updateIntegralWallStatus"));
        // The servers' ad switch (1) leaves the wall disabled: the menu is told it failed.
        Assert.NotNull(g.LastCall("onIntegralWallFailed"));
    }

    [Fact]
    public void PauseAndShop_ShowTheirAdsOnIPhone()
    {
        // The "iphone" platform turns on the full-screen ads checked below.
        using var g = new GameRun("iphone");
        string sOut = g.Printed("enterShop", "leaveShop", "startGame 1", "wait 8", "pauseGame");
        Assert.Contains("[ads] full-screen ad at ECP_ShopEnter", sOut);
        Assert.Contains("[ads] full-screen ad at ECP_PauseEnter", sOut);
        Assert.Equal(EGameState.EGS_Pause, StaticInfo.m_pGame.GetState());
    }

    // ---- rules, branches and errors

    [Theory]
    [InlineData("music 5", "getSettings", "updateSettings(111100)")]
    [InlineData("music -3", "getSettings", "updateSettings(101100)")]
    [InlineData("server 7", "getSettings", "updateSettings(111102)")]
    [InlineData("server x", "getSettings", "updateSettings(111100)")]
    [InlineData("sensitivity 2", "getSensitivity", "updateSensitivity(0.999)")]
    [InlineData("sensitivity abc", "getSensitivity", "updateSensitivity(0.6)")]
    public void Settings_AreClampedAndBadValuesFallBack(string sSet, string sGet, string sExpected)
    {
        using var g = new GameRun();
        // "joystick 1" runs first in every case, so the third digit of each expected settings
        // string is 1. For example, "music 5" clamps to 1 and gives 111100, "music -3" gives
        // 101100, "server 7" clamps to 2, and an unreadable server falls back to 0.
        g.Run("joystick 1", sSet, sGet);
        Assert.Equal(sExpected, LastLike(g, sExpected));
    }

    [Theory]
    [InlineData("0", EAmbiState.EAS_MainMenu, "m_pMainMenuMusic")]
    [InlineData("1", EAmbiState.EAS_MainMenuSlowMusic, "m_pMainMenuSlowMusic")]
    [InlineData("2", EAmbiState.EAS_OutPlane, "m_pGameMusic")]
    [InlineData("3", EAmbiState.EAS_InPlane, "m_pMainMenuSlowMusic")]
    public void ChangeMusic_MapsEachStateToItsMusic(string sMode, EAmbiState eState, string sClip)
    {
        using var g = new GameRun();
        // Each case first switches to mode 2, then to the mode under test. Modes 1 and 3 both end
        // on the slow menu music.
        g.Run("changeMusic 2", "changeMusic " + sMode);
        Assert.Equal(eState, StaticInfo.m_pSound.m_eCurrentAmbiState);
        Assert.Equal(sClip, StaticInfo.m_pSound.m_pMusicSound.clip.name);
        Assert.True(StaticInfo.m_pSound.m_pMusicSound.isPlaying);
    }

    [Theory]
    [InlineData("0,EUIS_Error", true, false)]
    [InlineData("1,EUIS_Error", false, true)]
    [InlineData("2,EUIS_Error", false, false)]
    [InlineData("1,EUIS_NoSuchSound", false, false)]
    [InlineData("EUIS_Error", false, false)]
    public void PlaySound_PicksTheChannelAndIgnoresBadRequests(string sArgs, bool bChannel1, bool bChannel2)
    {
        using var g = new GameRun();
        ASoundManager pSound = StaticInfo.m_pSound;
        // Both UI channels are stopped first, so isPlaying reflects only this request.
        pSound.m_pUISound1.Stop();
        pSound.m_pUISound2.Stop();
        // The first field picks the channel: 0 is channel 1, 1 is channel 2, and 2 plays nothing.
        // An unknown sound name, or a request with no channel field, also plays nothing.
        g.Run("playSound " + sArgs);
        Assert.Equal(bChannel1, pSound.m_pUISound1.isPlaying);
        Assert.Equal(bChannel2, pSound.m_pUISound2.isPlaying);
        if (bChannel1 || bChannel2)
        {
            Assert.Equal("m_pUIError", (bChannel1 ? pSound.m_pUISound1 : pSound.m_pUISound2).clip.name);
        }
    }

    [Fact]
    public void SetArmory_WithoutThreeSlots_UnequipsEverything()
    {
        using var g = new GameRun();
        // Only two fields instead of three, so every prop reads -1.
        g.Run("setArmory EIPT_Grenede_Flash,EIPT_Grenede_Ice");
        Assert.All(Armory(g), p => Assert.Equal("-1", p[3]));
    }

    [Theory]
    [InlineData("OUYA Game Controller", "0")]
    [InlineData("OUYA Game Controller,Unknown Pad", "0")]
    [InlineData("Unknown Pad,OUYA Game Controller,XBOX 360 Wireless Receiver", "0")]
    [InlineData("GameStick Controller 1,PLAYSTATION(R)3 Controller", "1")]
    public void GetHas2P_NeedsTheFirstTwoPadsKnown(string sNames, string sHas2P)
    {
        using var g = new GameRun();
        // Only the first two names count. A known pad in third place does not help, and one
        // unknown name among the first two gives 0.
        g.Run("joysticks " + sNames, "getHas2P");
        Assert.Equal("updateHas2P(" + sHas2P + ")", g.LastCall("updateHas2P"));
    }

    [Fact]
    public void ConsolePause_InTheMenu_DoesNotPause()
    {
        using var g = new GameRun();
        // No run is in progress, so the console pause leaves the state alone and sends no page
        // change.
        g.Run("ouyapause", "wait 0.2");
        Assert.NotEqual(EGameState.EGS_Pause, StaticInfo.m_pGame.GetState());
        Assert.Null(g.LastCall("changePage"));
    }

    [Theory]
    [InlineData("exchangeCoins EIAPT_OTHER", "updateIntegralWallStatus(-1,EIAPT_DOMOB)")]
    [InlineData("exchangeCoins EIAPT_LIME", "updateIntegralWallStatus(-1,EIAPT_LIME)")]
    [InlineData("earnCoins EIAPT_LIME", "onIntegralWallFailed()")]
    public void OfferWalls_AnswerFailuresToTheMenu(string sCommand, string sExpected)
    {
        using var g = new GameRun();
        int iCoins = ODataManager.GetCoin();
        // An unknown wall answers with status -1 under the DOMOB name. Earning from LIME fails at
        // once.
        g.Run(sCommand);
        Assert.Equal(sExpected, LastLike(g, sExpected));
        Assert.Equal(iCoins, ODataManager.GetCoin());
    }

    // Enabled (bit 2 of the ad switch) the wall does not fail; at the servers' switch (1) it does,
    // in DomobWall_EarnThenExchange_AddsNoCoinsAndTellsTheMenu.
    [Fact]
    public void DomobWall_FailsOnlyWhenTheAdSwitchDisablesIt()
    {
        using var g = new GameRun();
        // The value 3 carries the bit of value 2, which the servers' value of 1 lacks. This
        // enables the wall.
        ODataManager.m_iAdsState = 3;
        g.Run("earnCoins EIAPT_DOMOB");
        Assert.Null(g.LastCall("onIntegralWallFailed"));
    }
}
