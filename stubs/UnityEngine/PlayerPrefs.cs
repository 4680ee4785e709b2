// Stand-in for the Unity engine: PlayerPrefs, kept in a text file whose path is a setting.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Saved preferences. Loaded from <c>FilePath</c> on first use, written there by Save().
    /// File: one line a key, "key TAB type TAB value" (type int, float or string; \\, \t, \n, \r escaped).
    /// With FilePath null the prefs live in memory only.
    /// </summary>
    public static class PlayerPrefs
    {
        private struct Entry
        {
            public string m_sType;
            public string m_sValue;
        }

        private static readonly Dictionary<string, Entry> s_pEntries = new Dictionary<string, Entry>(StringComparer.Ordinal);
        private static bool s_bLoaded;
        private static string s_sFilePath;

        /// <summary>Host setting: the prefs file. Changing it drops the cache (the new file is read on next use).</summary>
        public static string FilePath
        {
            get { return s_sFilePath; }
            set
            {
                s_sFilePath = value;
                ResetCache();
            }
        }

        internal static void ResetCache()
        {
            s_pEntries.Clear();
            s_bLoaded = false;
        }

        private static void EnsureLoaded()
        {
            if (s_bLoaded)
            {
                return;
            }
            s_bLoaded = true;
            if (string.IsNullOrEmpty(s_sFilePath) || !File.Exists(s_sFilePath))
            {
                return;
            }
            foreach (string sLine in File.ReadAllLines(s_sFilePath, Encoding.UTF8))
            {
                string[] pParts = sLine.Split('\t');
                if (pParts.Length != 3)
                {
                    continue;
                }
                Entry e;
                e.m_sType = pParts[1];
                e.m_sValue = Unescape(pParts[2]);
                s_pEntries[Unescape(pParts[0])] = e;
            }
        }

        private static void Set(string sKey, string sType, string sValue)
        {
            EnsureLoaded();
            Entry e;
            e.m_sType = sType;
            e.m_sValue = sValue;
            s_pEntries[sKey] = e;
        }

        private static bool TryGet(string sKey, string sType, out string sValue)
        {
            EnsureLoaded();
            Entry e;
            if (s_pEntries.TryGetValue(sKey, out e) && e.m_sType == sType)
            {
                sValue = e.m_sValue;
                return true;
            }
            sValue = null;
            return false;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int i;
            return TryGet(key, "int", out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string s;
            float f;
            return TryGet(key, "float", out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "string", value ?? "");
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return TryGet(key, "string", out s) ? s : defaultValue;
        }

        /// <summary>Writes every key to FilePath (nothing if FilePath is null).</summary>
        public static void Save()
        {
            EnsureLoaded();
            if (string.IsNullOrEmpty(s_sFilePath))
            {
                return;
            }
            StringBuilder pText = new StringBuilder();
            foreach (KeyValuePair<string, Entry> pPair in s_pEntries)
            {
                pText.Append(Escape(pPair.Key)).Append('\t').Append(pPair.Value.m_sType).Append('\t').Append(Escape(pPair.Value.m_sValue)).Append('\n');
            }
            string sDirectory = Path.GetDirectoryName(Path.GetFullPath(s_sFilePath));
            if (!string.IsNullOrEmpty(sDirectory))
            {
                Directory.CreateDirectory(sDirectory);
            }
            string sTemp = s_sFilePath + ".tmp";
            File.WriteAllText(sTemp, pText.ToString(), new UTF8Encoding(false));
            File.Move(sTemp, s_sFilePath, true);
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
            {
                return s;
            }
            StringBuilder pResult = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    pResult.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    pResult.Append(c);
                }
            }
            return pResult.ToString();
        }
    }
}
