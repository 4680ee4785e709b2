// Stand-in for the game's servers: the HTTP services (ad switch, activation, news, rank, counters, daily reward) on a loopback address.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public static class Http
{
    static readonly object s_pLock = new object();
    static HttpListener s_pListener;
    static Thread s_pThread;
    static string s_sDataDir;
    static int s_iAdState;
    static Dictionary<string, int> s_pCounters = new Dictionary<string, int>();
    // device id -> UTC day the daily reward was last taken
    static Dictionary<string, DateTime> s_pRewardTaken = new Dictionary<string, DateTime>();

    /// <summary>Added to the clock of the daily reward; a test moves it on to play the next days.</summary>
    public static TimeSpan ClockOffset = TimeSpan.Zero;

    public static void Start(string host, int port, string dataDir, int adState)
    {
        Stop();
        lock (s_pLock)
        {
            s_sDataDir = string.IsNullOrEmpty(dataDir) ? Path.Combine(AppContext.BaseDirectory, "data") : dataDir;
            s_iAdState = adState;
            s_pCounters = new Dictionary<string, int>();
            s_pRewardTaken = new Dictionary<string, DateTime>();
            ClockOffset = TimeSpan.Zero;
        }
        string sHost = host.Contains(':') && !host.StartsWith("[", StringComparison.Ordinal) ? "[" + host + "]" : host;
        HttpListener pListener = new HttpListener();
        pListener.Prefixes.Add("http://" + sHost + ":" + port.ToString(CultureInfo.InvariantCulture) + "/");
        pListener.Start();
        s_pListener = pListener;
        s_pThread = new Thread(() => Loop(pListener));
        s_pThread.IsBackground = true;
        s_pThread.Start();
    }

    public static void Stop()
    {
        HttpListener pListener = s_pListener;
        s_pListener = null;
        if (pListener != null)
        {
            try { pListener.Stop(); } catch (Exception) { }
            try { pListener.Close(); } catch (Exception) { }
        }
        Thread pThread = s_pThread;
        s_pThread = null;
        if (pThread != null && pThread != Thread.CurrentThread)
        {
            pThread.Join(2000);
        }
    }

    static void Loop(HttpListener pListener)
    {
        while (pListener.IsListening)
        {
            HttpListenerContext pContext;
            try
            {
                pContext = pListener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Handle(pContext);
            }
            catch (Exception e)
            {
                Console.WriteLine("[servers] error: " + e.Message);
                try { pContext.Response.Abort(); } catch (Exception) { }
            }
        }
    }

    static void Handle(HttpListenerContext pContext)
    {
        string sRaw = pContext.Request.RawUrl ?? "/";
        int iQ = sRaw.IndexOf('?');
        string sPath = iQ < 0 ? sRaw : sRaw.Substring(0, iQ);
        string sQuery = iQ < 0 ? string.Empty : sRaw.Substring(iQ + 1);
        Dictionary<string, string> pArgs = ParseQuery(sQuery);

        int iStatus = 200;
        string sText;
        byte[] aBody = null;
        string sType = "text/plain; charset=utf-8";
        string sLog;

        lock (s_pLock)
        {
            if (sPath == "/adswitch/getswitch.php")
            {
                sText = s_iAdState.ToString(CultureInfo.InvariantCulture);
            }
            else if (sPath.StartsWith("/activation/", StringComparison.Ordinal))
            {
                // Licence server: always refuses (no "ok", no "-5", no "activate").
                sText = "no";
                aBody = Gzip(sText);
                sType = "application/octet-stream";
            }
            else if (sPath == "/news/mobilenews.php")
            {
                sText = ReadData("news.xml");
                sType = "text/xml; charset=utf-8";
                if (sText == null) { iStatus = 500; sText = "news.xml missing"; }
            }
            else if (sPath == "/rank/showrank.php")
            {
                sText = Rank(pArgs);
                sType = "text/xml; charset=utf-8";
                if (sText == null) { iStatus = 500; sText = "rank.xml missing"; }
            }
            else if (sPath == "/counter/addcounter.php")
            {
                string sName = Arg(pArgs, "name") ?? string.Empty;
                int iCount;
                s_pCounters.TryGetValue(sName, out iCount);
                iCount++;
                s_pCounters[sName] = iCount;
                sText = iCount.ToString(CultureInfo.InvariantCulture);
            }
            else if (sPath == "/reward/check.php")
            {
                // 1 = first day (or the run was broken), 2 = the day after the last take, 3 = taken today.
                string sDevice = Arg(pArgs, "device") ?? string.Empty;
                DateTime dtToday = DateTime.UtcNow.Add(ClockOffset).Date;
                DateTime dtLast;
                if (!s_pRewardTaken.TryGetValue(sDevice, out dtLast))
                    sText = "1";
                else if (dtLast == dtToday)
                    sText = "3";
                else if (dtLast == dtToday.AddDays(-1))
                    sText = "2";
                else
                    sText = "1";
            }
            else if (sPath == "/reward/get.php")
            {
                // Marks today's reward taken; 1 = taken now, 0 = was already taken today.
                string sDevice = Arg(pArgs, "device") ?? string.Empty;
                DateTime dtToday = DateTime.UtcNow.Add(ClockOffset).Date;
                DateTime dtLast;
                if (s_pRewardTaken.TryGetValue(sDevice, out dtLast) && dtLast == dtToday)
                {
                    sText = "0";
                }
                else
                {
                    s_pRewardTaken[sDevice] = dtToday;
                    sText = "1";
                }
            }
            else
            {
                iStatus = 404;
                sText = "not found";
            }
        }

        if (aBody == null && iStatus == 200 && sPath == "/news/mobilenews.php")
        {
            aBody = Encoding.UTF8.GetBytes(sText);
            sLog = "news.xml, " + (sText.Split("<news_id>").Length - 1).ToString(CultureInfo.InvariantCulture) + " items";
        }
        else if (aBody == null)
        {
            aBody = Encoding.UTF8.GetBytes(sText);
            sLog = iStatus == 200 ? OneLine(sText) : iStatus.ToString(CultureInfo.InvariantCulture) + " " + sText;
        }
        else
        {
            sLog = "gzip(" + sText + ")";
        }
        Console.WriteLine("[servers] " + pContext.Request.HttpMethod + " " + sRaw + " -> " + sLog);

        HttpListenerResponse pResponse = pContext.Response;
        pResponse.StatusCode = iStatus;
        pResponse.ContentType = sType;
        pResponse.ContentLength64 = aBody.Length;
        pResponse.OutputStream.Write(aBody, 0, aBody.Length);
        pResponse.OutputStream.Close();
    }

    // Answers the board named by "rank": places start..end (inclusive) of the board sorted by score,
    // then "<sep></sep>", then the entry whose id is "nameid" (if given and on the board).
    static string Rank(Dictionary<string, string> pArgs)
    {
        string sXml = ReadData("rank.xml");
        if (sXml == null) return null;
        string sBoard = Arg(pArgs, "rank") ?? string.Empty;
        string sNameID = Arg(pArgs, "nameid");
        int iStart = ArgInt(pArgs, "start", 0);
        int iEnd = ArgInt(pArgs, "end", iStart + 99);

        XElement pBoard = XDocument.Parse(sXml).Root.Elements("board")
            .FirstOrDefault(b => (string)b.Attribute("rank") == sBoard);
        var aEntries = pBoard == null ? new List<XElement>() : pBoard.Elements("entry")
            .OrderByDescending(e => long.Parse((string)e.Attribute("score"), CultureInfo.InvariantCulture))
            .ToList();

        StringBuilder sb = new StringBuilder();
        sb.Append("<ranklist>");
        for (int i = Math.Max(0, iStart); i <= iEnd && i < aEntries.Count; i++)
        {
            AppendItem(sb, i + 1, aEntries[i]);
        }
        sb.Append("</ranklist><sep></sep>");
        if (!string.IsNullOrEmpty(sNameID))
        {
            for (int i = 0; i < aEntries.Count; i++)
            {
                if ((string)aEntries[i].Attribute("id") == sNameID)
                {
                    AppendItem(sb, i + 1, aEntries[i]);
                    break;
                }
            }
        }
        return sb.ToString();
    }

    static void AppendItem(StringBuilder sb, int iRank, XElement pEntry)
    {
        // Names are URL-escaped: the menu reads them with WWW.UnEscapeURL.
        sb.Append("<item><rnk>").Append(iRank.ToString(CultureInfo.InvariantCulture)).Append("</rnk>");
        sb.Append("<name>").Append(Uri.EscapeDataString((string)pEntry.Attribute("name") ?? string.Empty)).Append("</name>");
        sb.Append("<id>").Append(SecurityElement.Escape((string)pEntry.Attribute("id") ?? string.Empty)).Append("</id>");
        sb.Append("<score>").Append(SecurityElement.Escape((string)pEntry.Attribute("score") ?? "0")).Append("</score></item>");
    }

    static string ReadData(string sFile)
    {
        string sPath = Path.Combine(s_sDataDir, sFile);
        return File.Exists(sPath) ? File.ReadAllText(sPath, Encoding.UTF8) : null;
    }

    static byte[] Gzip(string sText)
    {
        byte[] aText = Encoding.UTF8.GetBytes(sText);
        using (MemoryStream ms = new MemoryStream())
        {
            using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress, true))
            {
                gz.Write(aText, 0, aText.Length);
            }
            return ms.ToArray();
        }
    }

    static Dictionary<string, string> ParseQuery(string sQuery)
    {
        Dictionary<string, string> pArgs = new Dictionary<string, string>();
        foreach (string sPart in sQuery.Split('&'))
        {
            if (sPart.Length == 0) continue;
            int iEq = sPart.IndexOf('=');
            string sKey = iEq < 0 ? sPart : sPart.Substring(0, iEq);
            string sValue = iEq < 0 ? string.Empty : sPart.Substring(iEq + 1);
            pArgs[Unescape(sKey)] = Unescape(sValue);
        }
        return pArgs;
    }

    static string Unescape(string s)
    {
        return Uri.UnescapeDataString(s.Replace('+', ' '));
    }

    static string Arg(Dictionary<string, string> pArgs, string sKey)
    {
        string s;
        return pArgs.TryGetValue(sKey, out s) ? s : null;
    }

    static int ArgInt(Dictionary<string, string> pArgs, string sKey, int iDefault)
    {
        int i;
        string s = Arg(pArgs, sKey);
        return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : iDefault;
    }

    static string OneLine(string s)
    {
        s = s.Replace("\r", "").Replace("\n", " ");
        return s.Length > 200 ? s.Substring(0, 200) + "..." : s;
    }
}
