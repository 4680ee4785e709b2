// Stand-in for the Photon networking client (PUN): a two-player room on the match relay at 127.0.0.1, reached over TCP with one text line per message.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>What the relay reported; ANetworkObj drains these on the main thread.</summary>
public enum PhotonEventType
{
    JoinedRoom,         // iValue = players in the room after joining (1: wait, 2: paired)
    PlayerConnected,    // the other player joined this room
    PlayerDisconnected, // the other player left this room
    Message,            // byCode + sContent from the other player
    PlayerProperties,   // pProperties of the other player
    Disconnected        // the connection to the relay was lost
}

public class PhotonEvent
{
    public PhotonEventType eType;
    public int iValue;
    public byte byCode;
    public string sContent;
    public System.Collections.Hashtable pProperties;
}

/// <summary>
/// Wire format (UTF-8, one line each, fields split by single spaces, the last field may be empty):
/// to the relay   JOIN region | MSG code content | PROPS k=v;k=v | PING ticks | LEAVE
/// from the relay JOINED actor players | ENTER actor | LEFT actor | MSG code content | PROPS k=v;k=v | PONG ticks serverPlayers
/// Property keys and values are escaped with Uri.EscapeDataString. Actor 1 is the master client.
/// </summary>
public static class PhotonNetwork
{
    /// <summary>Address of the match relay, "host:port" (loopback only).</summary>
    public static string RelayAddress = "127.0.0.1:8766";

    static readonly object s_pLock = new object();
    static readonly ConcurrentQueue<PhotonEvent> s_pEvents = new ConcurrentQueue<PhotonEvent>();
    static readonly System.Collections.Hashtable s_pLocalProperties = new System.Collections.Hashtable();
    static TcpClient s_pClient;
    static StreamWriter s_pWriter;
    static int s_iGeneration;
    static int s_iActor;
    static int s_iRoomPlayers;
    static int s_iPing;
    static int s_iServerPlayers;

    public static bool connected { get { lock (s_pLock) { return null != s_pClient; } } }
    public static bool inRoom { get { return connected && s_iActor > 0; } }
    public static bool isMasterClient { get { return inRoom && s_iActor == 1; } }
    /// <summary>Players in the current room (0 outside a room).</summary>
    public static int playerCount { get { return inRoom ? s_iRoomPlayers : 0; } }
    /// <summary>Players connected to the relay, as its last PONG said.</summary>
    public static int countOfPlayers { get { return s_iServerPlayers; } }

    /// <summary>Connects to the relay; false (and a log line) when it cannot be reached.</summary>
    public static bool ConnectUsingSettings(string sRegion)
    {
        Disconnect();
        string sHost = "127.0.0.1";
        int iPort = 8766;
        int iColon = RelayAddress.LastIndexOf(':');
        if (iColon > 0)
        {
            sHost = RelayAddress.Substring(0, iColon);
            int.TryParse(RelayAddress.Substring(iColon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out iPort);
        }
        TcpClient pClient = new TcpClient();
        try
        {
            if (!pClient.ConnectAsync(sHost, iPort).Wait(3000))
            {
                throw new IOException("timed out");
            }
        }
        catch (Exception e)
        {
            pClient.Dispose();
            Console.WriteLine("[photon] cannot reach the relay at " + RelayAddress + ": " + (e.InnerException ?? e).Message);
            return false;
        }
        pClient.NoDelay = true;
        int iGeneration;
        lock (s_pLock)
        {
            s_pClient = pClient;
            s_pWriter = new StreamWriter(pClient.GetStream(), new UTF8Encoding(false));
            s_pWriter.NewLine = "\n";
            s_pWriter.AutoFlush = true;
            iGeneration = ++s_iGeneration;
            s_iActor = 0;
            s_iRoomPlayers = 0;
        }
        Thread pReader = new Thread(() => ReadLoop(pClient, iGeneration));
        pReader.IsBackground = true;
        pReader.Name = "photon-reader";
        pReader.Start();
        Console.WriteLine("[photon] connected to the relay at " + RelayAddress + " (region " + sRegion + ")");
        return true;
    }

    /// <summary>Joins a waiting room of the region or opens a new one (the relay pairs players in order).</summary>
    public static void JoinRandomRoom(string sRegion)
    {
        Send("JOIN " + sRegion);
    }

    /// <summary>Sends one message to the other player of the room.</summary>
    public static void RaiseEvent(byte byCode, string sContent)
    {
        if (inRoom)
        {
            Send("MSG " + byCode.ToString(CultureInfo.InvariantCulture) + " " + (sContent ?? string.Empty));
        }
    }

    /// <summary>Sets (merges) the local player's properties; the other player of the room receives them.</summary>
    public static void SetPlayerCustomProperties(System.Collections.Hashtable pProperties)
    {
        System.Collections.Generic.List<string> pShown = new System.Collections.Generic.List<string>();
        lock (s_pLock)
        {
            foreach (System.Collections.DictionaryEntry pEntry in pProperties)
            {
                s_pLocalProperties[pEntry.Key] = pEntry.Value;
                pShown.Add(pEntry.Key + "=" + pEntry.Value);
            }
        }
        pShown.Sort(StringComparer.Ordinal);
        Console.WriteLine("[photon] player properties: " + string.Join(", ", pShown));
        if (playerCount == 2)
        {
            SendProperties();
        }
    }

    /// <summary>Last measured round trip to the relay in milliseconds; also sends a new measurement.</summary>
    public static int GetPing()
    {
        Send("PING " + Stopwatch.GetTimestamp().ToString(CultureInfo.InvariantCulture));
        return s_iPing;
    }

    /// <summary>Next event from the relay, or false when none is queued.</summary>
    public static bool TryGetEvent(out PhotonEvent pEvent)
    {
        return s_pEvents.TryDequeue(out pEvent);
    }

    /// <summary>Leaves the room and closes the connection; queued events are dropped.</summary>
    public static void Disconnect()
    {
        TcpClient pClient;
        lock (s_pLock)
        {
            pClient = s_pClient;
            if (null != s_pWriter)
            {
                try { s_pWriter.WriteLine("LEAVE"); } catch (Exception) { }
            }
            s_pClient = null;
            s_pWriter = null;
            s_iActor = 0;
            s_iRoomPlayers = 0;
            ++s_iGeneration;
            PhotonEvent pDrop;
            while (s_pEvents.TryDequeue(out pDrop)) { }
        }
        if (null != pClient)
        {
            pClient.Dispose();
        }
    }

    static void Send(string sLine)
    {
        lock (s_pLock)
        {
            if (null == s_pWriter)
            {
                return;
            }
            try
            {
                s_pWriter.WriteLine(sLine);
            }
            catch (Exception)
            {
                // the reader thread reports the loss
            }
        }
    }

    static void SendProperties()
    {
        StringBuilder pText = new StringBuilder();
        lock (s_pLock)
        {
            foreach (System.Collections.DictionaryEntry pEntry in s_pLocalProperties)
            {
                if (pText.Length > 0)
                {
                    pText.Append(';');
                }
                pText.Append(Uri.EscapeDataString(Convert.ToString(pEntry.Key, CultureInfo.InvariantCulture)));
                pText.Append('=');
                pText.Append(Uri.EscapeDataString(Convert.ToString(pEntry.Value, CultureInfo.InvariantCulture) ?? string.Empty));
            }
        }
        Send("PROPS " + pText);
    }

    static void ReadLoop(TcpClient pClient, int iGeneration)
    {
        try
        {
            StreamReader pReader = new StreamReader(pClient.GetStream(), new UTF8Encoding(false));
            string sLine;
            while (null != (sLine = pReader.ReadLine()))
            {
                string[] sParts = sLine.Split(new char[] { ' ' }, 3);
                lock (s_pLock)
                {
                    if (iGeneration != s_iGeneration)
                    {
                        return;
                    }
                    Handle(sParts);
                }
            }
        }
        catch (Exception)
        {
        }
        lock (s_pLock)
        {
            if (iGeneration != s_iGeneration)
            {
                return;
            }
            s_pClient = null;
            s_pWriter = null;
            s_iActor = 0;
            s_iRoomPlayers = 0;
            s_pEvents.Enqueue(new PhotonEvent { eType = PhotonEventType.Disconnected });
        }
        pClient.Dispose();
    }

    static int ToInt(string[] sParts, int iIndex)
    {
        int iResult = 0;
        if (iIndex < sParts.Length)
        {
            int.TryParse(sParts[iIndex], NumberStyles.Integer, CultureInfo.InvariantCulture, out iResult);
        }
        return iResult;
    }

    // Called under s_pLock (re-entrant, so SendProperties may lock again).
    static void Handle(string[] sParts)
    {
        switch (sParts[0])
        {
        case "JOINED":
            s_iActor = ToInt(sParts, 1);
            s_iRoomPlayers = ToInt(sParts, 2);
            s_pEvents.Enqueue(new PhotonEvent { eType = PhotonEventType.JoinedRoom, iValue = s_iRoomPlayers });
            if (s_iRoomPlayers == 2)
            {
                SendProperties();
            }
            break;
        case "ENTER":
            s_iRoomPlayers = 2;
            s_pEvents.Enqueue(new PhotonEvent { eType = PhotonEventType.PlayerConnected, iValue = ToInt(sParts, 1) });
            SendProperties();
            break;
        case "LEFT":
            s_iRoomPlayers = 1;
            s_pEvents.Enqueue(new PhotonEvent { eType = PhotonEventType.PlayerDisconnected, iValue = ToInt(sParts, 1) });
            break;
        case "MSG":
            s_pEvents.Enqueue(new PhotonEvent { eType = PhotonEventType.Message, byCode = (byte)ToInt(sParts, 1), sContent = sParts.Length > 2 ? sParts[2] : string.Empty });
            break;
        case "PROPS":
            {
                System.Collections.Hashtable pProperties = new System.Collections.Hashtable();
                string sText = sParts.Length > 1 ? sParts[1] : string.Empty;
                foreach (string sPair in sText.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int iEqual = sPair.IndexOf('=');
                    if (iEqual > 0)
                    {
                        pProperties[Uri.UnescapeDataString(sPair.Substring(0, iEqual))] = Uri.UnescapeDataString(sPair.Substring(iEqual + 1));
                    }
                }
                s_pEvents.Enqueue(new PhotonEvent { eType = PhotonEventType.PlayerProperties, pProperties = pProperties });
            }
            break;
        case "PONG":
            {
                long lSent = 0;
                if (sParts.Length > 1 && long.TryParse(sParts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out lSent))
                {
                    s_iPing = (int)((Stopwatch.GetTimestamp() - lSent) * 1000 / Stopwatch.Frequency);
                }
                s_iServerPlayers = ToInt(sParts, 2);
            }
            break;
        }
    }
}

namespace ExitGames.Client.Photon
{
    /// <summary>Placeholder so that the game's `using ExitGames.Client.Photon;` resolves.</summary>
    public class Hashtable : System.Collections.Generic.Dictionary<object, object>
    {
    }
}
