using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a run: steering and dashing, grenades, pickups, damage and revive, pause, missions and
/// the local two-player duel, typed as a person would through the start's commands.
/// </summary>
public class PlayTests
{
    // The on-screen buttons as the HUD registers them (canvas units x100): pause (900,20,50,50),
    // slots s0 (800,500,80,80), s1 (800,400,80,80), s2 (800,300,80,80). A touch is in screen
    // pixels from the bottom left of the 960x640 screen, so slot s0 is touched at 840,100.
    private const string Buttons = "registUIElement 1000 90000 2000 5000 5000 80000 50000 8000 8000 80000 40000 8000 8000 80000 30000 8000 8000 50000 5000 10000 5000";

    private static OGameManager Game { get { return StaticInfo.m_pGame; } }
    private static APlayer Player { get { return StaticInfo.m_pGame.m_pPlayer; } }

    /// <summary>A returning player (training done) with the given extra PlayerPrefs lines.</summary>
    private static GameRun Returning(params string[] sPrefs)
    {
        string sFile = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllLines(sFile, new[] { "TrainningFirstIn\tint\t1" }.Concat(sPrefs));
        return new GameRun(sPrefsFile: sFile);
    }

    /// <summary>PlayerPrefs lines for a saved mission in a slot.</summary>
    private static string[] Mission(string sName, int iSlot, bool bOneGame, int iTarget, int iProgress)
    {
        string s = "missiondata_" + sName + "_";
        return new[] { s + "index\tint\t" + iSlot, s + "onegame\tint\t" + (bOneGame ? 1 : 0), s + "multigame\tint\t0",
            s + "complete\tint\t0", s + "grade\tint\t1", s + "target\tint\t" + iTarget, s + "progress\tint\t" + iProgress };
    }

    private static void Start(GameRun g, string sMode = "1")
    {
        g.Run("startBtnPushed", "startGame " + sMode, "wait 5");
        Assert.Equal(EGameState.EGS_Gaming, Game.GetState());
    }

    /// <summary>
    /// Keeps the player under the first flying item of the type (steering is tested on its own)
    /// until the item is taken; false if none was taken in time.
    /// </summary>
    private static bool Catch(ItemBase.EItemType eType, float fSeconds, APlayer pWho = null)
    {
        pWho = pWho ?? Player;
        ItemBase pItem = null;
        for (int i = 0; i < fSeconds / Time.frameStep; i++)
        {
            pItem = pItem ?? Game.m_pItemPool.FirstOrDefault(p => p.m_eItemType == eType && p.m_eItemState == ItemBase.EItemState.EIS_Flying);
            if (pItem != null)
            {
                if (pItem.m_eItemState != ItemBase.EItemState.EIS_Flying)
                {
                    return true;
                }
                pWho.transform.position = new Vector3(pItem.transform.position.x, Game.GetLevelY(), pItem.transform.position.z);
            }
            EngineLoop.Step();
        }
        return false;
    }

    private static bool Flying(ItemBase.EItemType eType)
    {
        return Game.m_pItemPool.Any(p => p.m_eItemType == eType && p.m_eItemState == ItemBase.EItemState.EIS_Flying);
    }

    /// <summary>A plane climbs 60 to 110 below the player: a grenade thrown now goes off by it.</summary>
    private static bool PlaneBelow()
    {
        return Game.m_pItemPool.Any(p => (p.m_eItemType == ItemBase.EItemType.EIT_Plane || p.m_eItemType == ItemBase.EItemType.EIT_PlaneGroup)
            && p.m_eItemState == ItemBase.EItemState.EIS_Flying && p.transform.position.y - Player.transform.position.y is > -110f and < -60f);
    }

    [Fact]
    public void SteerByTiltDashBySwipeSteerByTouchJoystick()
    {
        using GameRun g = Returning();
        g.Run("joystick 0");
        Start(g);
        Assert.False(Game.m_bTrainningMode);

        g.Run("tilt 0.2 0", "wait 1");
        Assert.Equal(ConstantValues.m_v2PlayerLimit.x, Player.transform.position.x, 2);
        g.Run("tilt 0 -0.2", "wait 1");
        Assert.Equal(-ConstantValues.m_v2PlayerLimit.y, Player.transform.position.z, 2);

        // A swipe to the left dashes left and costs 20 stamina.
        g.Run("tilt 0 0", "touch 800 300", "touch 400 300", "touch up", "wait 0.6");
        Assert.InRange(Player.transform.position.x, 4f, 5f);
        Assert.InRange(Player.m_fPower, 80f, 85f);

        // Touch joystick: the knob 80 px right of its anchor (radius 96) steers right.
        float fX = Player.transform.position.x;
        g.Run("joystick 1", Buttons, "touch 200 320", "touch 280 320", "wait 0.5");
        Assert.EndsWith("1, 20000, 32000, 28000, 32000)", g.LastCall("updateInGameStatus"));
        Assert.True(Player.transform.position.x > fX + 2f);

        // The Back key (Escape) pauses the run.
        g.Run("touch up", "key Escape", "wait 0.1");
        Assert.Equal(EGameState.EGS_Pause, Game.GetState());
        Assert.Equal("changePage(pause)", g.LastCall("changePage"));
    }

    [Fact]
    public void ThrowGrenadesFromTheSlotsAndByUseGrenade()
    {
        using GameRun g = Returning();
        Start(g);
        PropBase pFire = StaticInfo.m_pPropManager.m_pAllProps[5];
        PropBase pIce = StaticInfo.m_pPropManager.m_pAllProps[6];
        Assert.Equal("onEnterGamingTest(4, 5, 100, 1, 0, EIPT_Grenede_Fire, 20, EIPT_Grenede_Ice, 20, EIPT_None, 0)", g.LastCall("onEnterGamingTest"));

        // A tap on slot s0 throws the fire grenade: 20 stamina, 6 s cooldown, one fewer.
        g.Run(Buttons, "touch 840 100", "touch up");
        Assert.Equal("multiTouchesTrigger(s0)", g.LastCall("multiTouchesTrigger"));
        Assert.Equal("refreshGrenade(0,6,EPUR_Done)", g.LastCall("refreshGrenade"));
        Assert.Equal(19, pFire.GetNumber());
        Assert.True(Flying(ItemBase.EItemType.EIT_Bomb_Fire));

        // Slot s0 again at once is still cooling down; the menu's useGrenade throws the ice one.
        g.Run("touch 840 100", "touch up", "useGrenade 1", "wait 0.1");
        Assert.Equal(new[] { "refreshGrenade(0,6,EPUR_Done)", "refreshGrenade(0,6,EPUR_ColdDown)", "refreshGrenade(1,8,EPUR_Done)" }, g.Calls("refreshGrenade"));
        Assert.Equal(19, pFire.GetNumber());
        Assert.Equal(19, pIce.GetNumber());
        Assert.True(Flying(ItemBase.EItemType.EIT_Bomb_Ice));

        // The empty slot s2 only reaches the menu by name; the pause button pauses.
        g.Run("touch 840 300", "touch up", "touch 925 595", "touch up");
        Assert.Equal(new[] { "multiTouchesTrigger(s0)", "multiTouchesTrigger(s0)", "multiTouchesTrigger(s2)", "multiTouchesTrigger(pauseBtn)" }, g.Calls("multiTouchesTrigger"));
        Assert.Equal(3, g.Calls("refreshGrenade").Length);
        Assert.Equal(EGameState.EGS_Pause, Game.GetState());
    }

    [Fact]
    public void PickUpCoinsChickenRingAndFirstAidOnTheWayDown()
    {
        using GameRun g = Returning();
        Start(g);
        Assert.True(Catch(ItemBase.EItemType.EIT_Coin20, 5));
        Assert.Equal(10, Game.GetGainCoin());

        // The chicken (20 s) is struck into meat, then eaten: 4.5 s of stamina regeneration.
        Assert.True(Catch(ItemBase.EItemType.EIT_Bird, 20));
        Assert.Equal(1, Game.m_iEatBirdOneRun);
        Assert.True(Player.m_fMeatTime > 0f);

        // The ring (25 s): a dive, slow motion and its five ring coins.
        Assert.True(Catch(ItemBase.EItemType.EIT_Ring, 15));
        Assert.True(Player.m_fRingTime > 0f);
        g.Run("wait 0.5");
        Assert.True(Time.timeScale < 1f);
        g.Run("wait 1");
        Assert.Equal(35, Game.GetGainCoin());

        // First aid (30 s) heals 4 hearts, up to full.
        Player.BulletHurt();
        Assert.Equal(3, Player.GetHp());
        Assert.True(Catch(ItemBase.EItemType.EIT_FirstAid, 10));
        Assert.Equal(4, Player.GetHp());
        Assert.Equal(1, Game.m_iEatFirstaidOneRun);
        Assert.StartsWith("updateInGameStatus(4, 0, ", g.LastCall("updateInGameStatus"));
    }

    [Fact]
    public void StruckMeatNobodyEatsDriftsOutOfTheSkyAndIsGone()
    {
        using GameRun g = Returning();
        Start(g);
        ItemBird pBird = null;
        for (int i = 0; i < 25 / Time.frameStep && (pBird == null || !pBird.m_pMeat1.renderer.enabled); i++)
        {
            pBird = pBird ?? Game.m_pItemPool.OfType<ItemBird>().FirstOrDefault(p => p.m_eItemState == ItemBase.EItemState.EIS_Flying);
            if (pBird != null)
            {
                Player.transform.position = new Vector3(pBird.transform.position.x, Game.GetLevelY(), pBird.transform.position.z);
            }
            EngineLoop.Step();
        }
        Assert.True(pBird.m_pMeat1.renderer.enabled);
        // Left alone in a corner, the meat bounces, then drifts out of the area and is gone 5 s later.
        Player.transform.position = new Vector3(-ConstantValues.m_v2PlayerLimit.x, Game.GetLevelY(), -ConstantValues.m_v2PlayerLimit.y);
        g.Run("wait 20");
        Assert.Equal(ItemBase.EItemState.EIS_Hide, pBird.m_eItemState);
        Assert.Equal(0, Game.m_iEatBirdOneRun);
    }

    [Fact]
    public void FireGrenadesDownPlanesAndEveryFifthPlaneDropsAGiftBox()
    {
        using GameRun g = Returning();
        Start(g);
        g.Run(Buttons);
        // Slot s0 is tapped whenever it is ready and a plane comes up below.
        for (int i = 0; i < 60 / Time.frameStep && !Flying(ItemBase.EItemType.EIT_XmasBox); i++)
        {
            if (PlaneBelow() && Player.m_pEquipedProps[0].m_fColdDown <= 0f)
            {
                g.Run("touch 840 100", "touch up");
            }
            EngineLoop.Step();
        }
        Assert.Equal(EGameState.EGS_Gaming, Game.GetState());
        Assert.Equal(5, Game.m_iHitPlaneNumberOneRun);
        Assert.Equal(5, g.Calls("showMyGamingScore").Length);
        Assert.Single(g.Calls("onPowerFull"));
        Assert.True(Catch(ItemBase.EItemType.EIT_XmasBox, 6));
        Assert.Single(g.Calls("updateXMasBox"));
    }

    [Theory]
    [InlineData(ItemBase.EItemType.EIT_Star)]
    [InlineData(ItemBase.EItemType.EIT_Case)]
    public void PickUpAStarOrACrate(ItemBase.EItemType eType)
    {
        using GameRun g = Returning();
        Start(g);
        // Launched as their spawners do: a star at a random time, a crate from one downed plane in
        // fifty.
        Game.FireBullet(eType == ItemBase.EItemType.EIT_Star ? BulletPathPrepare.GetStarPosOutsideStorm()
            : BulletPathPrepare.GetCasePath(new Vector3(0f, Game.GetLevelY() - 40f, 0f)));
        Assert.True(Catch(eType, 6));
        g.Run("wait 0.2", "pauseGame", "exitGame");
        if (eType == ItemBase.EItemType.EIT_Star)
        {
            // The star is kept even though the run was abandoned.
            Assert.Equal(1, ODataManager.GetStar());
        }
        else
        {
            Assert.True(Game.m_bLuckBoxEat);
            g.Run("getHasCrate");
            Assert.Equal("updateHasCrate(1)", g.LastCall("updateHasCrate"));
        }
    }

    [Fact]
    public void HitByBulletsDieAndComeBackWithABirdOfParadise()
    {
        using GameRun g = Returning();
        Start(g);
        // Standing still in the middle, the planes' bullets take the hearts one by one.
        g.PlayUntilOver(60);
        Assert.Equal(0, Player.GetHp());
        Assert.NotEmpty(g.Calls("addBulletHole"));
        Assert.Equal("changePage(gameOver)", g.LastCall("changePage"));

        g.Run("getGameStatus", "saveMe 1");
        Assert.Equal("updateGameStatus(1,5)", g.LastCall("updateGameStatus"));
        Assert.Equal(4, StaticInfo.m_pPropManager.m_pAllProps[14].GetNumber());
        g.Run("wait 5.5");
        Assert.Equal(EGameState.EGS_GameOver, Game.GetState());
        g.Run("wait 1");
        Assert.Equal(EGameState.EGS_Gaming, Game.GetState());
        Assert.Equal(4, Player.GetHp());
        Assert.Equal("onGetAchievement(EAT_cheating_death)", g.LastCall("onGetAchievement"));
        Assert.Equal(2, g.Calls("onEnterGamingTest").Length);
    }

    [Fact]
    public void PauseResumeBackgroundExitAndNewGame()
    {
        using GameRun g = Returning();
        Start(g);
        g.Run("pauseGame");
        Assert.Equal("changePage(pause)", g.LastCall("changePage"));
        float fTime = Game.m_fLevelTime;
        float fY = Player.transform.position.y;
        g.Run("wait 2");
        Assert.Equal(fTime, Game.m_fLevelTime);
        Assert.Equal(fY, Player.transform.position.y);

        // Resume: a short slowed countdown, then full speed.
        g.Run("resume");
        Assert.Equal(EGameState.EGS_Gaming, Game.GetState());
        Assert.Equal(0.05f, Time.timeScale);
        g.Run("wait 4");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.m_fLevelTime > fTime + 0.5f);

        // The app to the background pauses; back in front it stays paused until resumed.
        g.Run("pause", "resume");
        Assert.Equal("goPause()", g.LastCall("goPause"));
        Assert.Equal(EGameState.EGS_Pause, Game.GetState());
        g.Run("resume");
        Assert.Equal(EGameState.EGS_Gaming, Game.GetState());

        g.Run("wait 4", "pauseGame", "exitGame");
        Assert.Equal(EGameState.EGS_WaitForStart, Game.GetState());
        Assert.Equal(1, PlayerPrefs.GetInt("TrainningFirstIn", 0));

        Start(g);
        g.Run("newGame");
        Assert.Equal(EGameState.EGS_WaitForStart, Game.GetState());
        Assert.DoesNotContain(Game.m_pItemPool, i => i.m_eItemState == ItemBase.EItemState.EIS_Flying);
    }

    [Fact]
    public void MissionsProgressInPlayRaiseTheGradeAndTheScoreMultiplier()
    {
        // Play 3 games (2 played), 15 dashes (14 done), 1000 points in one game.
        using GameRun g = Returning(Mission("play", 0, false, 3, 2).Concat(Mission("dash", 1, false, 15, 14)).Concat(Mission("score", 2, true, 1000, 0)).ToArray());
        g.Run("getCurrentMission", "getScoreMultiplier");
        Assert.Equal("updateCurrentMission(EMT_Play,0,2,3,Nothing,0;EMT_Dash,0,14,15,Nothing,0;EMT_Score,1,0,1000,Nothing,0;)", g.LastCall("updateCurrentMission"));
        Assert.Equal("updateScoreMultiplier(1)", g.LastCall("updateScoreMultiplier"));

        Start(g);
        g.Run("touch 600 300", "touch 300 300", "touch up", "wait 10");
        Assert.Equal(new[] { "showTaskCompleteInGame(EMT_Play,0,3,3,Nothing,0)", "showTaskCompleteInGame(EMT_Dash,0,15,15,Nothing,0)", "showTaskCompleteInGame(EMT_Score,1,1000,1000,Nothing,0)" },
            g.Calls("showTaskCompleteInGame"));

        // Only a finished run counts: all three done raises the grade, which multiplies the score.
        g.PlayUntilOver(60);
        g.Run("noSave", "getCurrentMissionGameOver", "getScoreMultiplier", "gameOver");
        Assert.Equal("updateHasMissionComplete(1)", g.LastCall("updateHasMissionComplete"));
        Assert.StartsWith("updateCurrentMission(EMT_Play,0,3,3,Nothing,1;EMT_Dash,0,15,15,Nothing,1;EMT_Score,1,1000,1000,Nothing,1;&&", g.LastCall("updateCurrentMission"));
        Assert.Equal("updateScoreMultiplier(2)", g.LastCall("updateScoreMultiplier"));
        Assert.Equal(2, PlayerPrefs.GetInt("Mission_Grade", 0));
        Start(g);
        Assert.Equal(2, ConstantValues.m_iPlayerMutiplayer);
        Assert.Contains(", 2, 0, EIPT_Grenede_Fire,", g.LastCall("onEnterGamingTest"));
    }

    [Fact]
    public void SkipTheUnfinishedMissionsAndTakeTheMillionReward()
    {
        using (GameRun g = Returning("Mission_Grade\tint\t5"))
        {
            g.Run("getSkipMissionCost");
            Assert.Equal("updateSkipMissionCost(900)", g.LastCall("updateSkipMissionCost"));
            g.Run("skipMission 0,900");
            Assert.Empty(g.Calls("refreshMission"));

            ODataManager.AddCoin(1000);
            g.Run("getCurrentMission", "skipMission 0,900");
            string sOld = g.LastCall("updateCurrentMission").Substring("updateCurrentMission(".Length).TrimEnd(')');
            // The three unfinished missions are replaced by three others.
            Assert.StartsWith("refreshMission(" + sOld + "&&", g.LastCall("refreshMission"));
            Assert.DoesNotContain(sOld.Substring(0, sOld.IndexOf(',')), g.LastCall("refreshMission").Split("&&")[1]);
            Assert.Equal("updateUserCoins(100, 0)", g.LastCall("updateUserCoins"));
        }
        // Above grade 31 each step is a reward: grade 33 pays (10 + 2 * 33)^2 and goes back to 31,
        // with one mission at a time.
        using (GameRun g = Returning("Mission_Grade\tint\t33"))
        {
            g.Run("takeMillionReward");
            Assert.Equal(31, StaticInfo.m_pMission.m_iCurrentGrade);
            Assert.Equal("updateUserCoins(5776, 0)", g.LastCall("updateUserCoins"));
            Assert.Equal("updateSkipMissionCost(1000)", g.LastCall("updateSkipMissionCost"));
        }
    }

    [Fact]
    public void LocalDuelTheSecondPlayerOnTheKeyboard()
    {
        using GameRun g = Returning();
        g.Run("joystick 0");
        Start(g, "3");
        APlayer p2 = Game.m_pOpPlayer;
        Assert.Equal("changePage(gamingLocal)", g.LastCall("changePage"));
        Assert.Equal(EPlayerRole.EPR_DualNative, p2.m_eRole);
        Assert.Equal(new[] { 10, 10 }, new[] { Player.GetHp(), p2.GetHp() });
        Assert.Equal(-3f, Player.transform.position.x, 2);
        Assert.Equal(3f, p2.transform.position.x, 2);

        // The arrows steer player 2 only; the tilt steers player 1 only.
        g.Run("key LeftArrow", "key UpArrow", "wait 0.5", "key LeftArrow up", "key UpArrow up", "tilt 0 -0.2", "wait 0.5", "tilt 0 0");
        Assert.True(p2.transform.position.x < 2f && p2.transform.position.z > 1f);
        Assert.Equal(-3f, Player.transform.position.x, 2);
        Assert.True(Player.transform.position.z < -1f);

        // Player 2 takes a prop into the first of four slots and throws it with keypad 5.
        Assert.True(Catch(ItemBase.EItemType.EIT_ConsoleProp, 10, p2));
        string sTaken = g.LastCall("updatePlayAgainstArmory");
        Assert.Matches(@"^updatePlayAgainstArmory\(2,1,EIPT_\w+,1\)$", sTaken);
        g.Run("key Keypad5", "wait 0.1", "key Keypad5 up");
        Assert.Equal(sTaken.Replace(",1)", ",0)"), g.LastCall("updatePlayAgainstArmory"));

        // The one left with hearts wins.
        g.PlayUntilOver(120);
        string sResult = Player.GetHp() > 0 && p2.GetHp() <= 0 ? "ERT_NativeDeul1P" : Player.GetHp() <= 0 && p2.GetHp() > 0 ? "ERT_NativeDeul2P" : "ERT_NativeDeulDeuce";
        Assert.Equal("onLocalGameOver(" + sResult + ")", g.LastCall("onLocalGameOver"));
    }

    [Fact]
    public void LocalDuelTheSecondPlayerOnAPad()
    {
        using GameRun g = Returning();
        g.Run("joysticks OUYA Game Controller,OUYA Game Controller", "getHas2P",
              "sendJoystickAxisState 1", "axis j11 0.5", "wait 0.1", "sendJoystickAxisState 0", "axis j11 0");
        Assert.Equal("updateJoyAxisState(0.5, 0)", g.LastCall("updateJoyAxisState"));

        Start(g, "3");
        APlayer p2 = Game.m_pOpPlayer;
        g.Run("axis j21 -1", "wait 0.5", "axis j21 0");
        Assert.True(p2.transform.position.x < 2f);
        Assert.Equal(-3f, Player.transform.position.x, 2);
    }

    // ---- Rules and refusals the jobs rest on

    [Theory]
    [InlineData(30, 100, false)]    // under 5 % of the width: no dash
    [InlineData(200, 100, true)]
    [InlineData(200, 15, false)]    // under the 20 stamina a dash costs
    public void ASwipeDashesWhenLongEnoughAndWithStamina(int iLength, int iPower, bool bDash)
    {
        using GameRun g = Returning();
        g.Run("joystick 0");
        Start(g);
        Player.m_fPower = iPower;
        g.Run("touch 600 300", "touch " + (600 - iLength) + " 300", "touch up");
        Assert.Equal(bDash, Player.m_fDashTime > 0f);
        Assert.Equal(!bDash && iLength > 48, g.Calls("onEnergyNotEnough").Length > 0);
    }

    [Fact]
    public void TheJoystickSteersTowardTheKnobFromTheFirstFrame()
    {
        using GameRun g = Returning();
        g.Run("joystick 1");
        Start(g);
        // Near the top edge the anchor is held lower than the finger, so the knob is above it.
        g.Run("touch 200 620");
        Assert.True(StaticInfo.m_pInput.m_v2ArrawAxe.y > 0f);
        Assert.True(Player.transform.position.z > 0f);
    }

    [Theory]
    [InlineData("NoStamina")]
    [InlineData("UnableToThrow")]
    [InlineData("UnableToMove")]
    [InlineData("EPUR_Number")]
    public void AGrenadeIsRefused(string sResult)
    {
        using GameRun g = Returning();
        Start(g);
        PropBase pFire = StaticInfo.m_pPropManager.m_pAllProps[5];
        if (sResult == "NoStamina") Player.m_fPower = 10f;
        if (sResult == "UnableToThrow") Player.m_fConfuseOn = 3f;
        if (sResult == "UnableToMove") Player.m_fStumOn = 3f;
        if (sResult == "EPUR_Number") pFire.SetNumber(0);
        int iBefore = pFire.GetNumber();
        g.Run("useGrenade 0", "wait 0.1");
        Assert.Equal("refreshGrenade(0,6," + sResult + ")", g.LastCall("refreshGrenade"));
        Assert.Equal(iBefore, pFire.GetNumber());
        Assert.False(Flying(ItemBase.EItemType.EIT_Bomb_Fire));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheSlotsDoNothingInTheDuelOrWhileTheResumeCountsDown(bool bDuel)
    {
        using GameRun g = Returning();
        Start(g, bDuel ? "3" : "1");
        if (!bDuel)
        {
            g.Run("pauseGame", "resume");
        }
        g.Run(Buttons, "touch 840 100", "touch up");
        Assert.Empty(g.Calls("multiTouchesTrigger"));
        Assert.Equal(20, StaticInfo.m_pPropManager.m_pAllProps[5].GetNumber());
    }

    // A Bird of Paradise is offered first (HitByBulletsDieAndComeBackWithABirdOfParadise).
    [Theory]
    [InlineData("1", 0, 2, "2,2")]  // else a star
    [InlineData("1", 0, 0, "0")]
    [InlineData("3", 5, 2, "0")]    // never in the duel
    public void TheReviveOnOffer(string sMode, int iBirds, int iStars, string sStatus)
    {
        using GameRun g = Returning();
        StaticInfo.m_pPropManager.m_pAllProps[14].SetNumber(iBirds);
        ODataManager.SetStar(iStars);
        Start(g, sMode);
        g.Run("getGameStatus");
        Assert.Equal("updateGameStatus(" + sStatus + ")", g.LastCall("updateGameStatus"));
        if (sStatus == "2,2")
        {
            // Paid with a star: the player comes back after 6 s.
            g.PlayUntilOver(60);
            g.Run("saveMe 2", "wait 6.5");
            Assert.Equal(1, ODataManager.GetStar());
            Assert.Equal(EGameState.EGS_Gaming, Game.GetState());
        }
    }

    [Theory]
    [InlineData(true, "ERT_NativeDeul2P")]
    [InlineData(false, "ERT_NativeDeul1P")]
    public void TheDuelIsWonByThePlayerLeftStanding(bool bPlayer1Hit, string sResult)
    {
        using GameRun g = Returning();
        Start(g, "3");
        // A rocket strikes one of them.
        (bPlayer1Hit ? Player : Game.m_pOpPlayer).HitToCamera(true);
        g.PlayUntilOver(5);
        Assert.Equal("onLocalGameOver(" + sResult + ")", g.LastCall("onLocalGameOver"));
    }

    [Fact]
    public void AnAbandonedRunOrADuelDoesNotCountForTheMissions()
    {
        using GameRun g = Returning(Mission("play", 0, false, 3, 0).Concat(Mission("dash", 1, false, 15, 0)).Concat(Mission("score", 2, true, 1000, 0)).ToArray());
        Start(g);
        Assert.Equal(1, StaticInfo.m_pMission.m_pCurrentMissions[0].m_iProgress);
        g.Run("pauseGame", "exitGame", "getCurrentMission");
        Assert.StartsWith("updateCurrentMission(EMT_Play,0,0,3,", g.LastCall("updateCurrentMission"));

        Start(g, "3");
        g.Run("touch 600 300", "touch 300 300", "touch up", "wait 10");
        Game.m_pOpPlayer.HitToCamera(true);
        g.PlayUntilOver(5);
        g.Run("getCurrentMission");
        Assert.Equal("updateCurrentMission(EMT_Play,0,0,3,Nothing,0;EMT_Dash,0,0,15,Nothing,0;EMT_Score,1,0,1000,Nothing,0;)", g.LastCall("updateCurrentMission"));
        Assert.Empty(g.Calls("showTaskCompleteInGame"));
    }

    [Fact]
    public void NewMissionsStartFromNothing()
    {
        using GameRun g = new GameRun();
        UnityEngine.Random.seed = 2;
        g.Start();
        g.Run("getCurrentMission");
        Assert.Contains("EMT_Score,0,0,10000,", g.LastCall("updateCurrentMission"));
    }
}
