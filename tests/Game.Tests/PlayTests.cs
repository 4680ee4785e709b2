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

    private static void Start(GameRun g, string sMode = "1")
    {
        g.Run("startBtnPushed", "startGame " + sMode, "wait 5");
        Assert.Equal(EGameState.EGS_Gaming, Game.GetState());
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
        Assert.Contains(Game.m_pItemPool, i => i.m_eItemType == ItemBase.EItemType.EIT_Bomb_Fire && i.m_eItemState == ItemBase.EItemState.EIS_Flying);

        // Slot s0 again at once is still cooling down; the menu's useGrenade throws the ice one.
        g.Run("touch 840 100", "touch up", "useGrenade 1", "wait 0.1");
        Assert.Equal(new[] { "refreshGrenade(0,6,EPUR_Done)", "refreshGrenade(0,6,EPUR_ColdDown)", "refreshGrenade(1,8,EPUR_Done)" }, g.Calls("refreshGrenade"));
        Assert.Equal(19, pFire.GetNumber());
        Assert.Equal(19, pIce.GetNumber());
        Assert.Contains(Game.m_pItemPool, i => i.m_eItemType == ItemBase.EItemType.EIT_Bomb_Ice && i.m_eItemState == ItemBase.EItemState.EIS_Flying);

        // The empty slot s2 only reaches the menu by name; the pause button pauses.
        g.Run("touch 840 300", "touch up", "touch 925 595", "touch up");
        Assert.Equal(new[] { "multiTouchesTrigger(s0)", "multiTouchesTrigger(s0)", "multiTouchesTrigger(s2)", "multiTouchesTrigger(pauseBtn)" }, g.Calls("multiTouchesTrigger"));
        Assert.Equal(3, g.Calls("refreshGrenade").Length);
        Assert.Equal(EGameState.EGS_Pause, Game.GetState());
    }
}
