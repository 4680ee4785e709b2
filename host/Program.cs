// The start: plays the engine's part (builds the scene, runs the frames) and the menu movie's part
// (typed callbacks), reading commands from standard input.
using System;
using UnityEngine;

public static class HostProgram
{
    /// <summary>
    /// Builds the scene from the parsed settings, then runs typed lines until input ends or
    /// Commands.Run returns false. Either way Commands.Quit runs, so the game still gets its
    /// background pause and PlayerPrefs are saved. Prints usage and returns 2 when the arguments do
    /// not parse; otherwise returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        HostSettings pSettings = HostSettings.Parse(args);
        if (pSettings == null)
        {
            Console.Error.WriteLine("usage: Host [--platform android|iphone] [--prefs FILE] [--servers http://127.0.0.1:8765] [--relay 127.0.0.1:8766]");
            return 2;
        }
        Scene.Build(pSettings);
        Console.WriteLine("ready: type a menu callback with its arguments, or wait/key/tilt/touch/pause/resume/name/quit");
        string sLine;
        // ReadLine returns null at the end of input, so a piped script ends the loop the same way
        // "quit" does.
        while ((sLine = Console.ReadLine()) != null)
        {
            if (!Commands.Run(sLine))
            {
                break;
            }
        }
        Commands.Quit();
        return 0;
    }
}

public class HostSettings
{
    public RuntimePlatform m_ePlatform = RuntimePlatform.Android;
    public string m_sPrefsFile = "playerprefs.txt";
    public string m_sServers = "http://127.0.0.1:8765";
    public string m_sRelay = "127.0.0.1:8766";

    /// <summary>
    /// Options are read in pairs, a name then its value. An option with no value after it, an
    /// unknown option or an unknown platform makes the whole result null. For example, "--prefs
    /// a.txt" sets m_sPrefsFile and keeps the other defaults, while "--prefs" alone returns null.
    /// </summary>
    public static HostSettings Parse(string[] args)
    {
        HostSettings pResult = new HostSettings();
        for (int i = 0; i < args.Length; i++)
        {
            string sValue = (i + 1 < args.Length) ? args[i + 1] : null;
            if (sValue == null)
            {
                return null;
            }
            switch (args[i])
            {
                case "--platform":
                    if (sValue == "android") pResult.m_ePlatform = RuntimePlatform.Android;
                    else if (sValue == "iphone") pResult.m_ePlatform = RuntimePlatform.IPhonePlayer;
                    else return null;
                    break;
                case "--prefs": pResult.m_sPrefsFile = sValue; break;
                case "--servers": pResult.m_sServers = sValue; break;
                case "--relay": pResult.m_sRelay = sValue; break;
                default: return null;
            }
            // Skips the value just used.
            i++;
        }
        return pResult;
    }
}
