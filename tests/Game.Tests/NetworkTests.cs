using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The online match (J6): one game against the relay in this process, the other player a raw
/// client speaking the relay's line protocol (the game keeps its state in statics, so only one
/// game can run here).
/// </summary>
public class NetworkTests : IDisposable
{
    // The other player: one line a message, as the relay passes them on.
    sealed class Rival : IDisposable
    {
        readonly TcpClient m_pClient = new TcpClient();
        readonly StreamWriter m_pWriter;
        public readonly BlockingCollection<string> m_pLines = new BlockingCollection<string>();

        public Rival(int iPort)
        {
            m_pClient.Connect("127.0.0.1", iPort);
            m_pWriter = new StreamWriter(m_pClient.GetStream()) { NewLine = "\n", AutoFlush = true };
            StreamReader pReader = new StreamReader(m_pClient.GetStream());
            new Thread(() => { try { string s; while ((s = pReader.ReadLine()) != null) m_pLines.Add(s); } catch (Exception) { } }) { IsBackground = true }.Start();
            Send("JOIN ESC_EU");
        }

        public void Send(string sLine) { m_pWriter.WriteLine(sLine); }

        public void Dispose() { m_pClient.Dispose(); }
    }

    readonly int m_iRelayPort = GameRun.FreePort();
    readonly GameRun m_pGame;
    Rival m_pRival;

    public NetworkTests()
    {
        Relay.Start("127.0.0.1", m_iRelayPort);
        m_pGame = new GameRun(iRelayPort: m_iRelayPort);
        m_pGame.Run("wait 1");
    }

    public void Dispose()
    {
        m_pRival?.Dispose();
        PhotonNetwork.Disconnect();
        Relay.Stop();
        m_pGame.Dispose();
    }

    static OGameManager Game { get { return StaticInfo.m_pGame; } }

    // Runs frames until the condition holds (the relay's lines arrive on other threads).
    void Until(Func<bool> pCondition, float fSeconds = 20f)
    {
        for (float f = 0f; f < fSeconds && !pCondition(); f += 0.1f)
        {
            Thread.Sleep(2);
            m_pGame.Run("wait 0.1");
        }
        Assert.True(pCondition());
    }

    // The first line from the game that starts with sPrefix (frames run meanwhile).
    string Received(string sPrefix)
    {
        string sFound = null;
        Until(() =>
        {
            string s;
            while (sFound == null && m_pRival.m_pLines.TryTake(out s))
            {
                if (s.StartsWith(sPrefix)) sFound = s;
            }
            return sFound != null;
        });
        return sFound;
    }

    // The game connects, the rival joins the room: both are paired.
    void Pair()
    {
        m_pGame.Run("connectWithPhoton", "wait 0.1");
        m_pRival = new Rival(m_iRelayPort);
        Assert.Equal("JOINED 2 2", Received("JOINED"));
        m_pRival.Send("PROPS name=Rival;maxscore=321;device=2");
        Until(() => m_pGame.LastCall("updateVSName") != null);
    }

    // Both start: the game jumps, says it is ready, the rival answers ready, the match runs.
    void StartMatch()
    {
        Pair();
        m_pGame.Run("startGame 1");
        Assert.Equal("MSG 0 4", Received("MSG 0 "));
        m_pGame.Run("wait 1");
        Assert.Equal(EGameState.EGS_StartMovie, Game.GetState());   // waits for the rival
        Assert.Equal("waitToStart()", m_pGame.LastCall("waitToStart"));
        Assert.True(Game.m_fBeforeJumpCount < 0f);   // the jump is not replayed while waiting
        m_pRival.Send("MSG 0 4");
        Until(() => Game.GetState() == EGameState.EGS_Gaming);
        m_pGame.Run("wait 1");
    }

    [Fact]
    public void OnlineMatchPairsAndEachSeesTheOthersMoves()
    {
        StartMatch();
        Assert.Equal("photonConnected(1,Player,0)", m_pGame.LastCall("photonConnected"));
        Assert.Equal("updateVSName(1,Rival)", m_pGame.LastCall("updateVSName"));
        Assert.Equal("updateVSHighestScore(1,321)", m_pGame.LastCall("updateVSHighestScore"));
        Assert.True(StaticInfo.m_pNetwork.m_bIsServer);
        Assert.Equal(EPlayerRole.EPR_Dual, Game.m_pOpPlayer.m_eRole);

        // The game's moves reach the rival: x, height over the level, z, animation, flags, HP.
        m_pGame.Run("tilt 0.5 0", "wait 2");
        while (m_pRival.m_pLines.TryTake(out _)) { }
        string[] sPos = Received("MSG 4 ").Substring(6).Split(',');
        Assert.Equal(6, sPos.Length);
        Assert.True(float.Parse(sPos[0], System.Globalization.CultureInfo.InvariantCulture) > 0f);
        Assert.Equal("4", sPos[5]);

        // The rival's moves reach the opponent's controller.
        m_pRival.Send("MSG 4 -7.5,-2,1.5," + (int)APlayer.EAnimationState.EAS_Right + ",1,3");
        ONetworkController pController = (ONetworkController)Game.m_pOpPlayer.m_pController;
        Until(() => pController.m_iPlayerHP == 3);
        Assert.Equal(-7.5f, pController.m_vLastPos.x);
        Assert.Equal(1.5f, pController.m_vLastPos.z);
        Assert.Equal(APlayer.EAnimationState.EAS_Right, pController.m_eLastAnim);
        Assert.True(pController.m_bMagOn);
    }

    // "disconnect" takes the same way out without the surrender message.
    [Fact]
    public void GivingUpSendsTheSurrenderAndLeavesTheRoom()
    {
        StartMatch();
        m_pGame.Run("giveUp");
        Assert.Equal("MSG 8 ", Received("MSG 8"));
        Assert.Equal("LEFT 1", Received("LEFT"));
        Assert.False(StaticInfo.m_pNetwork.m_bConnected);
        Assert.Equal(EGameState.EGS_WaitForStart, Game.GetState());
        Assert.Equal(0, ODataManager.m_iRowWin + ODataManager.m_iRowLose + ODataManager.m_iRowDisconnet);
    }

    // How the rival's side ends a running match, and what this side counts.
    [Theory]
    [InlineData("MSG 8 ", EResultType.ERT_Win)]        // the rival gave up
    [InlineData("MSG 5 ", EResultType.ERT_Win)]        // the rival was killed first
    [InlineData(null, EResultType.ERT_Disconnet)]      // the rival's program went away
    public void TheRivalEndingTheMatchGivesTheResult(string sLine, EResultType eResult)
    {
        StartMatch();
        if (sLine != null) m_pRival.Send(sLine);
        else m_pRival.Dispose();
        Until(() => Game.m_bResultCalced);
        m_pGame.Run("wait 1");

        Assert.NotNull(m_pGame.LastCall("onAnemyFail"));
        Assert.Equal(eResult, Game.m_eGameResult);
        Assert.Equal("changePage(gameOver)", m_pGame.LastCall("changePage"));
        Assert.True(Game.m_iCoinAfterPiggy > 0);
        // Coins are doubled on a win only; each result counts its own streak.
        Assert.Equal((eResult == EResultType.ERT_Win ? 2 : 1) * Game.m_iCoinAfterPiggy, PlayerPrefs.GetInt("player_currentcoin"));
        Assert.Equal(eResult == EResultType.ERT_Win ? 1 : 0, PlayerPrefs.GetInt("newwork_rwin"));
        Assert.Equal(eResult == EResultType.ERT_Disconnet ? 1 : 0, PlayerPrefs.GetInt("newwork_rdisconnet"));
    }

    [Fact]
    public void TheRivalLeavingBeforeTheStartTellsTheMenu()
    {
        Pair();
        Assert.Null(m_pGame.LastCall("onConnectFailed"));
        m_pRival.Send("LEAVE");
        Until(() => m_pGame.LastCall("onConnectFailed") != null);
        Assert.False(StaticInfo.m_pNetwork.m_bConnected);
    }

    [Fact]
    public void WithNoRelayConnectingFailsAndTheMenuIsTold()
    {
        Relay.Stop();
        m_pGame.Run("connectWithPhoton", "wait 0.5");
        Assert.Equal("onConnectFailed()", m_pGame.LastCall("onConnectFailed"));
        Assert.False(StaticInfo.m_pNetwork.m_bConneting);
        Assert.False(StaticInfo.m_pNetwork.m_bConnected);
        Assert.Null(m_pGame.LastCall("photonConnected"));
    }
}
