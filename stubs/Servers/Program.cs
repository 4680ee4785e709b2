// Stand-in for the game's servers: the program that starts the HTTP services and the match relay on loopback addresses.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

public static class ServersProgram
{
    public static void Main(string[] args)
    {
        string sHttp = "127.0.0.1:8765";
        string sRelay = "127.0.0.1:8766";
        int iAds = 1;
        string sData = Path.Combine(AppContext.BaseDirectory, "data");

        for (int i = 0; i < args.Length; i++)
        {
            string sValue = i + 1 < args.Length ? args[i + 1] : null;
            if (args[i] == "--http" && sValue != null) { sHttp = sValue; i++; }
            else if (args[i] == "--relay" && sValue != null) { sRelay = sValue; i++; }
            else if (args[i] == "--ads" && sValue != null && int.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out iAds)) { i++; }
            else if (args[i] == "--data" && sValue != null) { sData = sValue; i++; }
            else
            {
                Console.Error.WriteLine("usage: Servers [--http 127.0.0.1:8765] [--relay 127.0.0.1:8766] [--ads N] [--data DIR]");
                Environment.Exit(2);
            }
        }

        string sHttpHost, sRelayHost;
        int iHttpPort, iRelayPort;
        bool bHttpOk = ParseLoopback(sHttp, out sHttpHost, out iHttpPort);
        bool bRelayOk = ParseLoopback(sRelay, out sRelayHost, out iRelayPort);
        if (!bHttpOk || !bRelayOk)
        {
            Console.Error.WriteLine("[servers] refused: addresses must be loopback ip:port (e.g. 127.0.0.1:8765)");
            Environment.Exit(2);
        }

        try
        {
            Http.Start(sHttpHost, iHttpPort, sData, iAds);
            Relay.Start(sRelayHost, iRelayPort);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("[servers] cannot listen: " + e.Message);
            Environment.Exit(1);
        }
        Console.WriteLine("[servers] HTTP services on http://" + sHttp + "/ (ads " + iAds.ToString(CultureInfo.InvariantCulture) + ", data " + sData + "), match relay on " + sRelay);

        // Runs until Ctrl+C or SIGTERM; standard input is not read, so it runs as a background job too.
        ManualResetEvent pDone = new ManualResetEvent(false);
        Action<PosixSignalContext> pStop = c => { c.Cancel = true; pDone.Set(); };
        using (PosixSignalRegistration.Create(PosixSignal.SIGINT, pStop))
        using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, pStop))
        {
            pDone.WaitOne();
        }

        Relay.Stop();
        Http.Stop();
        Console.WriteLine("[servers] stopped");
    }

    static bool ParseLoopback(string sAddress, out string sHost, out int iPort)
    {
        sHost = null;
        iPort = 0;
        int iColon = sAddress.LastIndexOf(':');
        if (iColon <= 0) return false;
        sHost = sAddress.Substring(0, iColon).Trim('[', ']');
        IPAddress pAddress;
        if (!IPAddress.TryParse(sHost, out pAddress) || !IPAddress.IsLoopback(pAddress)) return false;
        return int.TryParse(sAddress.Substring(iColon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out iPort) && iPort > 0 && iPort < 65536;
    }
}
