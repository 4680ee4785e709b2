// Stand-in for the Photon game server: a TCP match relay on a loopback address that pairs two players per room and passes their messages on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// One text line per message (UTF-8). From a player: JOIN region | MSG code content | PROPS text |
/// PING ticks | LEAVE. To a player: JOINED actor players | ENTER actor | LEFT actor |
/// MSG code content | PROPS text | PONG ticks connectedPlayers.
/// The first player to JOIN a region waits in a new room as actor 1 (master); the next one of
/// that region becomes actor 2 and the room is full. MSG and PROPS go unchanged to the other
/// player of the room; when one leaves or drops, the other gets LEFT.
/// </summary>
public static class Relay
{
    class Peer
    {
        public TcpClient pClient;
        public StreamWriter pWriter;
        public Room pRoom;
        public int iActor;
    }

    class Room
    {
        public string sRegion;
        public Peer[] pPeers = new Peer[2];
    }

    static readonly object s_pLock = new object();
    static readonly List<Peer> s_pPeers = new List<Peer>();
    static readonly Dictionary<string, Room> s_pWaiting = new Dictionary<string, Room>();
    static TcpListener s_pListener;

    public static void Start(string sHost, int iPort)
    {
        IPAddress pAddress = IPAddress.Parse(sHost);
        if (!IPAddress.IsLoopback(pAddress))
        {
            throw new ArgumentException("the relay listens on a loopback address only");
        }
        TcpListener pListener = new TcpListener(pAddress, iPort);
        pListener.Start();
        lock (s_pLock)
        {
            s_pListener = pListener;
        }
        Thread pAccept = new Thread(() => AcceptLoop(pListener));
        pAccept.IsBackground = true;
        pAccept.Name = "relay-accept";
        pAccept.Start();
    }

    public static void Stop()
    {
        List<Peer> pPeers;
        lock (s_pLock)
        {
            if (null != s_pListener)
            {
                s_pListener.Stop();
                s_pListener = null;
            }
            pPeers = new List<Peer>(s_pPeers);
            s_pPeers.Clear();
            s_pWaiting.Clear();
        }
        foreach (Peer pPeer in pPeers)
        {
            pPeer.pClient.Dispose();
        }
    }

    static void AcceptLoop(TcpListener pListener)
    {
        while (true)
        {
            TcpClient pClient;
            try
            {
                pClient = pListener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            pClient.NoDelay = true;
            Peer pPeer = new Peer();
            pPeer.pClient = pClient;
            pPeer.pWriter = new StreamWriter(pClient.GetStream(), new UTF8Encoding(false));
            pPeer.pWriter.NewLine = "\n";
            pPeer.pWriter.AutoFlush = true;
            lock (s_pLock)
            {
                s_pPeers.Add(pPeer);
            }
            Thread pReader = new Thread(() => PeerLoop(pPeer));
            pReader.IsBackground = true;
            pReader.Name = "relay-peer";
            pReader.Start();
        }
    }

    static void PeerLoop(Peer pPeer)
    {
        try
        {
            StreamReader pReader = new StreamReader(pPeer.pClient.GetStream(), new UTF8Encoding(false));
            string sLine;
            while (null != (sLine = pReader.ReadLine()))
            {
                string[] sParts = sLine.Split(new char[] { ' ' }, 2);
                lock (s_pLock)
                {
                    if (sParts[0] == "LEAVE")
                    {
                        break;
                    }
                    Handle(pPeer, sParts[0], sParts.Length > 1 ? sParts[1] : string.Empty, sLine);
                }
            }
        }
        catch (Exception)
        {
        }
        lock (s_pLock)
        {
            Leave(pPeer);
            s_pPeers.Remove(pPeer);
        }
        pPeer.pClient.Dispose();
    }

    // Called under s_pLock.
    static void Handle(Peer pPeer, string sCommand, string sArgs, string sLine)
    {
        switch (sCommand)
        {
        case "JOIN":
            if (null != pPeer.pRoom)
            {
                return;
            }
            Room pRoom;
            if (s_pWaiting.TryGetValue(sArgs, out pRoom))
            {
                s_pWaiting.Remove(sArgs);
                pRoom.pPeers[1] = pPeer;
                pPeer.pRoom = pRoom;
                pPeer.iActor = 2;
                Write(pPeer, "JOINED 2 2");
                Write(pRoom.pPeers[0], "ENTER 2");
            }
            else
            {
                pRoom = new Room();
                pRoom.sRegion = sArgs;
                pRoom.pPeers[0] = pPeer;
                pPeer.pRoom = pRoom;
                pPeer.iActor = 1;
                s_pWaiting[sArgs] = pRoom;
                Write(pPeer, "JOINED 1 1");
            }
            break;
        case "MSG":
        case "PROPS":
            {
                Peer pOther = Other(pPeer);
                if (null != pOther)
                {
                    Write(pOther, sLine);
                }
            }
            break;
        case "PING":
            Write(pPeer, "PONG " + sArgs + " " + s_pPeers.Count.ToString(CultureInfo.InvariantCulture));
            break;
        }
    }

    // Called under s_pLock.
    static void Leave(Peer pPeer)
    {
        Room pRoom = pPeer.pRoom;
        if (null == pRoom)
        {
            return;
        }
        Peer pOther = Other(pPeer);
        pRoom.pPeers[pPeer.iActor - 1] = null;
        pPeer.pRoom = null;
        Room pWaiting;
        if (s_pWaiting.TryGetValue(pRoom.sRegion, out pWaiting) && pWaiting == pRoom)
        {
            s_pWaiting.Remove(pRoom.sRegion);
        }
        if (null != pOther)
        {
            // The room is over: the one left behind gets LEFT and is no longer in it.
            pOther.pRoom = null;
            Write(pOther, "LEFT " + pPeer.iActor.ToString(CultureInfo.InvariantCulture));
        }
    }

    static Peer Other(Peer pPeer)
    {
        if (null == pPeer.pRoom)
        {
            return null;
        }
        return pPeer.pRoom.pPeers[pPeer.iActor == 1 ? 1 : 0];
    }

    static void Write(Peer pPeer, string sLine)
    {
        try
        {
            pPeer.pWriter.WriteLine(sLine);
        }
        catch (Exception)
        {
            // its reader sees the loss and cleans up
        }
    }
}
