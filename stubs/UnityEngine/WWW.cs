// Stand-in for the Unity engine: WWW, a real HTTP GET sent to the servers stand-in (never to the URL's own host).
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Downloads ServerAddress + the URL's path and query on a background task. isDone turns true when the
    /// answer (or failure) is in; error is null on success and set on failure or a non-2xx status.
    /// The host runs game time faster than real time, so the first isDone waits for the answer: a request
    /// is answered within the frame that next polls it, the same in every run.
    /// </summary>
    public sealed class WWW
    {
        private static readonly HttpClient s_pClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>Host setting: where every request goes (scheme, host and port).</summary>
        public static string ServerAddress { get; set; } = "http://127.0.0.1:8765";

        private volatile bool m_bDone;
        private byte[] m_pBytes = new byte[0];
        private string m_sError;
        private readonly Task m_pFetch;

        public WWW(string url)
        {
            string sTarget = ServerAddress.TrimEnd('/') + PathAndQuery(url);
            m_pFetch = Task.Run(() => Fetch(sTarget));
        }

        private async Task Fetch(string sTarget)
        {
            try
            {
                using (HttpResponseMessage pResponse = await s_pClient.GetAsync(sTarget).ConfigureAwait(false))
                {
                    m_pBytes = await pResponse.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!pResponse.IsSuccessStatusCode)
                    {
                        m_sError = (int)pResponse.StatusCode + " " + pResponse.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_sError = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            m_bDone = true;
        }

        private static string PathAndQuery(string sUrl)
        {
            Uri pUri;
            if (Uri.TryCreate(sUrl, UriKind.Absolute, out pUri) && (pUri.Scheme == "http" || pUri.Scheme == "https"))
            {
                return pUri.PathAndQuery;
            }
            int iScheme = sUrl.IndexOf("://", StringComparison.Ordinal);
            string sRest = iScheme >= 0 ? sUrl.Substring(iScheme + 3) : sUrl;
            if (iScheme >= 0)
            {
                int iSlash = sRest.IndexOf('/');
                sRest = iSlash >= 0 ? sRest.Substring(iSlash) : "/";
            }
            return sRest.StartsWith("/", StringComparison.Ordinal) ? sRest : "/" + sRest;
        }

        public bool isDone
        {
            get
            {
                m_pFetch.Wait();
                return m_bDone;
            }
        }

        public string error
        {
            get { return m_bDone ? m_sError : null; }
        }

        public byte[] bytes
        {
            get { return m_bDone ? m_pBytes : new byte[0]; }
        }

        /// <summary>The body as UTF-8 text (without a byte-order mark); empty until done.</summary>
        public string text
        {
            get
            {
                if (!m_bDone)
                {
                    return "";
                }
                byte[] p = m_pBytes;
                int iStart = p.Length >= 3 && p[0] == 0xEF && p[1] == 0xBB && p[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(p, iStart, p.Length - iStart);
            }
        }

        /// <summary>Form encoding as Unity: UTF-8, spaces as '+', other reserved characters as %XX.</summary>
        public static string EscapeURL(string s)
        {
            return s == null ? null : WebUtility.UrlEncode(s);
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : WebUtility.UrlDecode(s);
        }
    }
}
