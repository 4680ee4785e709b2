/*
 * Drives whole runs through GameRun. Commands go in as strings through Run, and the movie calls
 * they cause are read back with LastCall and Calls. Results are checked against StaticInfo
 * singletons and PlayerPrefs, which persist between steps and across Start within one GameRun.
 * Tests that depend on chance set UnityEngine.Random.seed just before the command whose draw
 * decides the outcome. PlayTraining, SeedWhoseFirstDraw and Arg are the shared helpers: one steers
 * and throws through the lessons, one searches for a seed, one parses a one-number call.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Launch, a single-player run to its results, save and load, training (first run and menu
/// tutorial), master mode and the weather, typed into the game as the host takes them.
/// </summary>
public class RunTests
{
    // ---- The jobs, one test each

    [Fact]
    public void Launch_FirstStartLoadsProfileGrantsKitRegistersMovieAndPlaysMenuMusic()
    {
        // No prefs file is passed, so the asserts below see what a first start writes: launch
        // count 1 and the starting kit.
        using var g = new GameRun();

        Assert.Equal(1, PlayerPrefs.GetInt("player_launchtime"));
        // Each of the six grenade kinds is granted 20.
        foreach (string sGrenade in new[] { "fire", "ice", "flash", "confuse", "poison", "stum" })
        {
            Assert.Equal(20, PlayerPrefs.GetInt("propdata_grenede_" + sGrenade + "_number"));
        }
        // The equip values 0 and 1 put fire in the first slot and ice in the second, the order
        // onEnterGamingTest reports in a run.
        Assert.Equal(0, PlayerPrefs.GetInt("propdata_grenede_fire_equip"));
        Assert.Equal(1, PlayerPrefs.GetInt("propdata_grenede_ice_equip"));
        Assert.Equal(5, PlayerPrefs.GetInt("propdata_paradise_bird_number"));
        Assert.Equal(2, PlayerPrefs.GetInt("propdata_powerup_suppernature_number"));
        Assert.Contains(ScaleFormMainMenu.GetMenu(), SFCamera.SFMgr.Movies);
        Assert.Equal(EAmbiState.EAS_MainMenu, StaticInfo.m_pSound.m_eCurrentAmbiState);
        Assert.Same(StaticInfo.m_pSound.m_pMainMenuMusic, StaticInfo.m_pSound.m_pMusicSound.clip);
        Assert.True(StaticInfo.m_pSound.m_pMusicSound.isPlaying);
        Assert.Equal(EGameState.EGS_WaitForStart, StaticInfo.m_pGame.GetState());
        g.Run("getUserCoins");
        Assert.Equal("updateUserCoins(0, 0)", g.LastCall("updateUserCoins"));
    }

    [Fact]
    public void SinglePlayerRun_FromArmouryThroughDeathAndResultsBackToArmoury()
    {
        using var g = new GameRun();
        // With training marked done, startBtnPushed opens the armoury ("player()") instead of the
        // first-run lessons.
        PlayerPrefs.SetInt("TrainningFirstIn", 1);

        g.Run("startBtnPushed");
        Assert.Equal("player()", g.LastCall("player"));
        g.Run("startGame 1");
        Assert.Equal(EGameState.EGS_StartMovie, State());
        // The start movie has to finish before the state becomes Gaming.
        g.Run("wait 5");
        Assert.Equal(EGameState.EGS_Gaming, State());
        Assert.Equal("changePage(gamingTest)", g.LastCall("changePage"));
        g.PlayUntilOver();
        Assert.Equal("changePage(gameOver)", g.LastCall("changePage"));

        // noSave declines the revive. The 5 in updateGameStatus(1,5) matches the five birds of
        // paradise granted at launch.
        g.Run("getGameStatus", "noSave", "getCurrentScore", "getCurrentEarn", "getScoreDetails");
        Assert.Equal("updateGameStatus(1,5)", g.LastCall("updateGameStatus"));
        Assert.Equal("updateGameResult(ERT_SinglePlayer)", g.LastCall("updateGameResult"));
        int iScore = Arg(g.LastCall("updateCurrentScore"));
        int iEarn = Arg(g.LastCall("updateCurrentEarn"));
        Assert.True(iScore > 1000, "score " + iScore);
        // Coins for the fall are a quarter of the metres fallen (ESR_Down,metres,score,coins).
        string[] sDown = g.LastCall("updateScoreDetails").Split('(', ';')[1].Split(',');
        Assert.Equal("ESR_Down", sDown[0]);
        // Integer division: for example, 403 metres gives 403 / 4 = 100 coins.
        Assert.Equal(int.Parse(sDown[1]) / 4, int.Parse(sDown[3]));
        // The run's earnings are the fall coins plus the coins held in m_iCoinBeforeDown.
        Assert.Equal(iEarn, int.Parse(sDown[3]) + StaticInfo.m_pGame.m_iCoinBeforeDown);

        g.Run("gameOver");
        Assert.Equal(EGameState.EGS_WaitForStart, State());
        Assert.Equal(iScore, PlayerPrefs.GetInt("player_bestscore"));
        Assert.Equal(iScore, PlayerPrefs.GetInt("player_lastscore"));
        Assert.Equal(iEarn, PlayerPrefs.GetInt("player_currentcoin"));
    }

    [Fact]
    public void SaveAndLoad_NextStartShowsWhatTheLastRunSavedAndGrantsNoSecondKit()
    {
        using var g = new GameRun();
        // One fire grenade is thrown so the count drops from 20 to 19, which shows whether props
        // survive a relaunch.
        g.Run("startGame 1", "wait 5", "useGrenade 0");
        Assert.Equal(19, StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].GetNumber());
        g.PlayUntilOver();
        g.Run("noSave", "getCurrentScore", "getCurrentEarn", "gameOver", "quit");
        int iScore = Arg(g.LastCall("updateCurrentScore"));
        int iEarn = Arg(g.LastCall("updateCurrentEarn"));

        // Start relaunches with the same PlayerPrefs, so the launch count becomes 2 and the kit is
        // not granted again: fire stays at 19.
        g.Start();
        g.Run("getUserCoins", "getCareer", "getBestScore");
        Assert.Equal("updateUserCoins(" + iEarn + ", 0)", g.LastCall("updateUserCoins"));
        // best score, jumps, best coins in one run, seconds played, total coins, ...
        Assert.StartsWith("updateCareer(" + iScore + ",1," + iEarn + ",", g.LastCall("updateCareer"));
        Assert.Equal("updateBestScore(" + iScore + ")", g.LastCall("updateBestScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("player_launchtime"));
        Assert.Equal(19, StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].GetNumber());
    }

    [Fact]
    public void Quit_SavesAsLeavingTheAppDoes()
    {
        using var g = new GameRun();
        // exitGame leaves the run without results, so only quit can have persisted the thrown
        // grenade.
        g.Run("startGame 1", "wait 5", "useGrenade 0", "exitGame", "quit");
        g.Start();
        Assert.Equal(19, StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].GetNumber());
    }

    [Fact]
    public void FirstRunTraining_TeachesTiltCoinsBombsAndTheAiThenKeepsPlaying()
    {
        using var g = new GameRun();
        g.Run("startBtnPushed");
        PlayTraining(g);

        string[] sSteps = g.Calls("updateTrainningStep");
        Assert.Equal(new[] { "updateTrainningStep(ETS_Move,2)", "updateTrainningStep(ETS_Move,3)" }, sSteps.Take(2));
        // Range(2, 7) expects the bomb lesson steps 2 through 8, in order and with none skipped.
        Assert.Equal(Enumerable.Range(2, 7).Select(i => "updateTrainningStep(ETS_Bomb," + i + ")"), sSteps.Skip(2));
        Assert.Equal("updateTrainningProgress(ETS_Move,2,1)", g.Calls("updateTrainningProgress").First(c => c.Contains("ETS_Move,2,1")));
        Assert.Contains("updateTrainningProgress(ETS_Bomb,3,0)", g.Calls("updateTrainningProgress"));
        Assert.Equal(new[] { "endTrainning(ETS_Move)", "endTrainning(ETS_Bomb)" }, g.Calls("endTrainning"));
        Assert.Equal("showTrainning(ETS_Over,1)", g.LastCall("showTrainning"));
        // Finishing the first-run lessons records training as done, and play then continues as a
        // normal run.
        Assert.Equal(1, PlayerPrefs.GetInt("TrainningFirstIn"));
        Assert.Equal(EGameState.EGS_Gaming, State());
        Assert.False(StaticInfo.m_pGame.m_bTrainningMode);

        g.PlayUntilOver();
        g.Run("noSave", "gameOver", "startBtnPushed");
        // After that, startBtnPushed goes straight to the armoury.
        Assert.Equal("player()", g.LastCall("player"));
    }

    [Fact]
    public void MenuTutorial_EndsOnGameOverPageWithoutReviveAndRestoresGrenades()
    {
        using var g = new GameRun();
        g.Run("tutorail");
        PlayTraining(g);
        // The menu tutorial ends the run itself instead of handing over to normal play.
        Assert.Equal(EGameState.EGS_BeforeQuit, State());
        Assert.Equal("changePage(gameOver)", g.LastCall("changePage"));
        // Grenades thrown in the tutorial come back.
        Assert.Equal(20, StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].GetNumber());
        Assert.Equal(20, StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].GetNumber());
        // Unlike the first-run lessons, the menu tutorial leaves TrainningFirstIn unset.
        Assert.Equal(0, PlayerPrefs.GetInt("TrainningFirstIn"));
        g.Run("getGameStatus");
        // updateGameStatus(0): no revive is offered.
        Assert.Equal("updateGameStatus(0)", g.LastCall("updateGameStatus"));
    }

    [Fact]
    public void MasterMode_ChosenByChanceHasNoGrenadesNoReviveAndItsOwnBestScore()
    {
        // On iPhone, where Game Center takes the score to the survival board.
        using var g = new GameRun("iphone");
        g.Run("startGame 1");
        g.PlayUntilOver();
        g.Run("noSave");
        int iBest = PlayerPrefs.GetInt("player_bestscore");

        // The seed is set right before playAgain so that the draw deciding master mode falls below
        // 5 %.
        UnityEngine.Random.seed = SeedWhoseFirstDraw(bBelowFivePercent: true);
        g.Run("playAgain");
        Assert.Equal(EGameState.EGS_StartMovieMasterMode, State());
        // The master-mode start movie ends within 4.5 s, sooner than the normal 5 s wait.
        g.Run("wait 4.5");
        Assert.Equal(EGameState.EGS_Gaming, State());
        Assert.True(StaticInfo.m_pGame.m_bMasterMode);
        Assert.Equal(4, StaticInfo.m_pGame.m_pPlayer.GetHp());
        // In master mode useGrenade causes no refreshGrenade call at all, so the call count stays
        // the same.
        int iThrows = g.Calls("refreshGrenade").Length;
        g.Run("useGrenade 0");
        Assert.Equal(iThrows, g.Calls("refreshGrenade").Length);

        g.PlayUntilOver();
        g.Run("getGameStatus", "noSave", "getCurrentScore");
        Assert.Equal("updateGameStatus(0)", g.LastCall("updateGameStatus"));
        Assert.Equal("updateGameResult(ERT_MasterMode)", g.LastCall("updateGameResult"));
        Assert.Equal(Arg(g.LastCall("updateCurrentScore")), PlayerPrefs.GetInt("player_masterbestscore"));
        // A master run leaves the normal best score untouched.
        Assert.Equal(iBest, PlayerPrefs.GetInt("player_bestscore"));
        Assert.Equal("ELB_survival_mode=" + StaticInfo.m_pGame.m_iLastScore, GameCenterService.ReportedScores.Last());
    }

    [Fact]
    public void Weather_EachRunStartsSunnyOrSnowyAndTheMenuIsSunny()
    {
        using var g = new GameRun();
        OWeatherMananger pWeather = StaticInfo.m_pWeather;
        // Indexed by the EWeather value. After eight runs only the first two kinds must have
        // appeared, never the third.
        bool[] bSeen = new bool[3];
        for (int i = 0; i < 8; i++)
        {
            g.Run("startGame 1", "wait 5");
            EWeather eWeather = pWeather.m_eCurrentWeather;
            bSeen[(int)eWeather] = true;
            bool bSnow = eWeather == EWeather.EW_Snow;
            Assert.Equal(bSnow, pWeather.m_pSnow1.emit);
            // Snow swaps the ground texture and shortens the fog end distance from 500 to 350.
            Assert.Equal(bSnow ? "XmasEarth_SSD" : "Earth_SSD", pWeather.m_pGound.material.GetTexture("_MainTex").name);
            Assert.Equal(bSnow ? 350f : 500f, RenderSettings.fogEndDistance);
            // Going back to the armoury always resets the weather, whatever the run had.
            g.Run("gotoArmory");
            Assert.Equal(EWeather.EW_Sunny, pWeather.m_eCurrentWeather);
        }
        Assert.Equal(new[] { true, true, false }, bSeen);
    }

    // ---- Rules the jobs rest on

    [Fact]
    public void BestScore_KeepsTheHighestAndFlagsOnlyABeatenEarlierBest()
    {
        using var g = new GameRun();
        int[] iScores = new int[3];
        // Seeded so that the second run scores more than the first, the third less.
        int[] iSeeds = { 1, 2, 1 };
        for (int i = 0; i < 3; i++)
        {
            // Counted before the run, so only this run's hasNewRecord calls are compared.
            int iRecords = g.Calls("hasNewRecord").Length;
            UnityEngine.Random.seed = iSeeds[i];
            g.Run("startGame 1");
            g.PlayUntilOver();
            g.Run("noSave", "getCurrentScore", "gameOver");
            iScores[i] = Arg(g.LastCall("updateCurrentScore"));
            // Only the second run flags a record: the first has no earlier best to beat, and the
            // third scores less.
            Assert.Equal(i == 1 ? 1 : 0, g.Calls("hasNewRecord").Length - iRecords);
            Assert.Equal(iScores.Max(), PlayerPrefs.GetInt("player_bestscore"));
            Assert.Equal(iScores[i], PlayerPrefs.GetInt("player_lastscore"));
        }
        Assert.True(iScores[1] > iScores[0] && iScores[2] < iScores[1]);
    }

    [Theory]
    [InlineData("playAgain", false, EGameState.EGS_StartMovie)]
    [InlineData("restart", true, EGameState.EGS_StartMovieMasterMode)]
    [InlineData("restart", false, EGameState.EGS_StartMovie)]
    public void PlayAgainAndRestart_PickMasterModeOnlyBelowFivePercent(string sCallback, bool bBelow, EGameState eState)
    {
        using var g = new GameRun();
        g.Run("startGame 1", "wait 5");
        // restart comes from the pause page; playAgain comes from the results page after declining
        // the revive.
        if (sCallback == "restart")
        {
            g.Run("pauseGame");
        }
        else
        {
            g.PlayUntilOver();
            g.Run("noSave");
        }
        UnityEngine.Random.seed = SeedWhoseFirstDraw(bBelow);
        g.Run(sCallback);
        Assert.Equal(eState, State());
        g.Run("wait 5");
        Assert.Equal(EGameState.EGS_Gaming, State());
        Assert.Equal(bBelow, StaticInfo.m_pGame.m_bMasterMode);
    }

    [Fact]
    public void AfterMenuTutorial_ALaterRunsRestartKeepsTheGrenadesItThrew()
    {
        using var g = new GameRun();
        g.Run("tutorail");
        PlayTraining(g);
        g.Run("noSave", "gameOver", "startGame 1", "wait 5", "useGrenade 0", "pauseGame", "restart");
        Assert.Equal(19, StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].GetNumber());
    }

    // ---- Helpers

    private static EGameState State()
    {
        return StaticInfo.m_pGame.GetState();
    }

    /// <summary>
    /// Plays the training as a person would: tilts toward the coin closest to the player's height,
    /// and in the bomb lesson throws from the slot the step asks for, twice a second. Stops when
    /// the lessons are over (first run) or the run has ended (menu tutorial).
    /// </summary>
    private static void PlayTraining(GameRun g)
    {
        OGameManager pGame = StaticInfo.m_pGame;
        // Waits up to 150 × 0.1 s = 15 s for the run to reach Gaming.
        for (int i = 0; i < 150 && State() != EGameState.EGS_Gaming; i++)
        {
            g.Run("wait 0.1");
        }
        // Caps the lessons at 6000 steps of 0.03 s, about 180 s.
        for (int i = 0; i < 30 * 200 && State() == EGameState.EGS_Gaming && pGame.m_eTrainningState != ETrainningState.ETS_Over; i++)
        {
            Vector3 vPlayer = pGame.m_pPlayer.transform.position;
            // Orders by height and takes the last one, so it is the flying coin with the highest
            // y. With no coin, the tilt is zero.
            ItemBase pCoin = pGame.m_pItemPool
                .Where(p => p != null && p.m_eItemType == ItemBase.EItemType.EIT_Coin20 && p.m_eItemState == ItemBase.EItemState.EIS_Flying)
                .OrderBy(p => p.transform.position.y).LastOrDefault();
            Vector3 vTo = pCoin != null ? pCoin.transform.position - vPlayer : Vector3.zero;
            // Tilt is 0.05 per unit of offset, clamped to ±0.1. A coin 1 unit right gives 0.05,
            // and 4 units right gives 0.2, clamped to 0.1. InvariantCulture keeps the decimal
            // point a dot.
            g.Run(string.Format(CultureInfo.InvariantCulture, "tilt {0} {1}",
                Mathf.Clamp(vTo.x * 0.05f, -0.1f, 0.1f), Mathf.Clamp(vTo.z * 0.05f, -0.1f, 0.1f)));
            // Every 15th step of 0.03 s throws, about every 0.45 s. Slot 0 is used until
            // sub-progress 5, then slot 1.
            if (pGame.m_eTrainningState == ETrainningState.ETS_Bomb && i % 15 == 0)
            {
                g.Run("useGrenade " + (pGame.m_iTrainSubProgress < 5 ? 0 : 1));
            }
            g.Run("wait 0.03");
        }
        // Levels the tilt so later commands in the test do not keep steering.
        g.Run("tilt 0 0");
        Assert.True(State() != EGameState.EGS_Gaming || pGame.m_eTrainningState == ETrainningState.ETS_Over, "training did not end");
    }

    /// <summary>A seed whose first Random.Range(0,1) is below 5 % (or not).</summary>
    private static int SeedWhoseFirstDraw(bool bBelowFivePercent)
    {
        // Searches upward from seed 0 with no bound and returns the first match. The caller sets
        // the seed again before the draw that counts.
        for (int iSeed = 0; ; iSeed++)
        {
            UnityEngine.Random.seed = iSeed;
            // < binds tighter than ==, so the draw's below-5 % result is compared with the wanted
            // flag.
            if (UnityEngine.Random.Range(0f, 1f) < 0.05f == bBelowFivePercent)
            {
                return iSeed;
            }
        }
    }

    /// <summary>The number in a one-argument movie call, e.g. 5968 from "updateCurrentScore(5968)".</summary>
    private static int Arg(string sCall)
    {
        // Splitting on '(', ')' and ',' puts the first argument at index 1:
        // "updateCurrentEarn(312)" gives ["updateCurrentEarn", "312", ""], so 312.
        return int.Parse(sCall.Split('(', ')', ',')[1], CultureInfo.InvariantCulture);
    }
}
