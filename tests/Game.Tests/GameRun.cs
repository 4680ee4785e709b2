using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Scaleform.GFx;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the host does (scene, frames, typed commands), with its own PlayerPrefs file
/// and the servers stand-in in this process on free loopback ports.
/// </summary>
public class GameRun : IDisposable
{
    public readonly string m_sPrefsFile;
    public readonly int m_iHttpPort;
    public readonly int m_iRelayPort;
    private bool m_bServers;

    public GameRun(string sPlatform = "android", bool bServers = true, string sPrefsFile = null, int iRelayPort = 0)
    {
        m_sPrefsFile = sPrefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        m_iHttpPort = FreePort();
        m_iRelayPort = iRelayPort != 0 ? iRelayPort : FreePort();
        m_bServers = bServers;
        if (bServers)
        {
            Http.Start("127.0.0.1", m_iHttpPort, null, 1);
        }
        UnityEngine.Random.seed = 1;
        Start(sPlatform);
    }

    /// <summary>Builds the scene again on the same PlayerPrefs file, as a restart would.</summary>
    public void Start(string sPlatform = "android")
    {
        Value.Calls.Clear();
        HostSettings pSettings = HostSettings.Parse(new string[] {
            "--platform", sPlatform, "--prefs", m_sPrefsFile,
            "--servers", "http://127.0.0.1:" + m_iHttpPort, "--relay", "127.0.0.1:" + m_iRelayPort });
        Scene.Build(pSettings);
    }

    /// <summary>Runs typed commands, one a line, as the host reads them ("quit" leaves the app).</summary>
    public void Run(params string[] sLines)
    {
        foreach (string sLine in sLines)
        {
            if (!Commands.Run(sLine))
            {
                Commands.Quit();
                return;
            }
        }
    }

    /// <summary>Runs the lines and returns what the program printed meanwhile (bridges and services log there).</summary>
    public string Printed(params string[] sLines)
    {
        TextWriter pOld = Console.Out;
        StringWriter pOut = new StringWriter();
        Console.SetOut(pOut);
        try
        {
            Run(sLines);
        }
        finally
        {
            Console.SetOut(pOld);
        }
        return pOut.ToString();
    }

    /// <summary>
    /// Runs game time frame by frame until the run is over (EGS_GameOver, a little after the player
    /// is down: a single run's game-over page or a duel's result is shown by then) and asserts it
    /// came within fSeconds. A player left falling without steering is shot down in about a minute.
    /// </summary>
    public void PlayUntilOver(float fSeconds = 300f)
    {
        for (int i = 0; i < fSeconds / Time.frameStep && StaticInfo.m_pGame.GetState() != EGameState.EGS_GameOver; i++)
        {
            EngineLoop.Step();
        }
        Assert.Equal(EGameState.EGS_GameOver, StaticInfo.m_pGame.GetState());
    }

    /// <summary>The calls the game made to the menu movie whose name is sName, newest last.</summary>
    public string[] Calls(string sName)
    {
        return Value.Calls.Where(c => c.StartsWith(sName + "(")).ToArray();
    }

    public string LastCall(string sName)
    {
        return Calls(sName).LastOrDefault();
    }

    public void Dispose()
    {
        Commands.Quit();
        if (m_bServers)
        {
            Http.Stop();
        }
        EngineLoop.Reset();
        File.Delete(m_sPrefsFile);
    }

    public static int FreePort()
    {
        TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
        pListener.Start();
        int iPort = ((IPEndPoint)pListener.LocalEndpoint).Port;
        pListener.Stop();
        return iPort;
    }
}
