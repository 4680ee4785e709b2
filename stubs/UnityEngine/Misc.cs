// Stand-in for the Unity engine: Application, Debug, Time, Screen, SystemInfo, GUI, GL, RenderSettings, Resources and the engine enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Application settings the host sets (platform, reachability, language) and the quit request.</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback s_pLogCallback;

        /// <summary>
        /// In Unity these Application settings are read-only (except runInBackground) and come from
        /// the device. Here the host assigns them, starting from Android, local-network
        /// reachability and English.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static bool runInBackground { get; set; }

        /// <summary>Set by Quit(); the host then exits.</summary>
        public static bool isQuitRequested { get; private set; }

        public static void Quit()
        {
            isQuitRequested = true;
        }

        /// <summary>No browser is here: the page is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_pLogCallback = handler;
        }

        internal static void CallLogCallback(string sCondition, string sStackTrace, LogType eType)
        {
            LogCallback pCallback = s_pLogCallback;
            if (pCallback == null)
            {
                return;
            }
            try
            {
                pCallback(sCondition, sStackTrace, eType);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message);
                Console.Error.WriteLine(e.StackTrace);
            }
        }

        internal static void Reset()
        {
            isQuitRequested = false;
            s_pLogCallback = null;
        }
    }

    /// <summary>Log lines go to standard output (errors with a prefix).</summary>
    public static class Debug
    {
        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            Write(Text(message), LogType.Log);
        }

        public static void LogError(object message)
        {
            Write(Text(message), LogType.Error);
        }

        private static void Write(string sText, LogType eType)
        {
            string sPrefix = eType == LogType.Error ? "Error: " : "";
            Console.Out.WriteLine(sPrefix + sText);
            // The callback always receives an empty stack trace, where Unity normally passes the
            // stack trace of the logging call.
            Application.CallLogCallback(sText, "", eType);
        }
    }

    /// <summary>
    /// Game time. Each frame lasts <c>frameStep</c> seconds of real time (default 1/30 s): deltaTime is
    /// frameStep * timeScale, time advances by deltaTime, realtimeSinceStartup by frameStep.
    /// </summary>
    public static class Time
    {
        private const float DefaultFrameStep = 1f / 30f;
        private static float s_fTimeScale = 1f;
        private static float s_fDeltaTime = DefaultFrameStep;

        /// <summary>Host setting: real seconds per frame.</summary>
        public static float frameStep { get; set; } = DefaultFrameStep;

        public static float timeScale
        {
            get { return s_fTimeScale; }
            set { s_fTimeScale = Math.Max(0f, value); }
        }

        public static float deltaTime
        {
            get { return s_fDeltaTime; }
        }

        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            s_fDeltaTime = frameStep * s_fTimeScale;
            time += s_fDeltaTime;
            // This advances by the fixed step, not by measured wall-clock time as in Unity. It
            // therefore stays equal to time for as long as timeScale has stayed 1.
            realtimeSinceStartup += frameStep;
        }

        internal static void Reset()
        {
            frameStep = DefaultFrameStep;
            s_fTimeScale = 1f;
            s_fDeltaTime = DefaultFrameStep;
            time = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    /// <summary>Screen size (a setting, default 960x640) and sleep timeout.</summary>
    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and height are read-only and report the actual display. Here they
        /// are plain settings.
        /// </summary>
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    /// <summary>Device description (settings with placeholder defaults).</summary>
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "0123456789abcdef0123456789abcdef01234567";
        public static string deviceModel { get; set; } = "Generic Android Device";
        public static string operatingSystem { get; set; } = "Android OS 4.0.4 / API-15";
        public static string graphicsDeviceName { get; set; } = "Generic GPU";
        public static int systemMemorySize { get; set; } = 1024;
    }

    /// <summary>Immediate-mode GUI: draws nothing.</summary>
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
        }
    }

    public static class GL
    {
        /// <summary>
        /// This does nothing here, while Unity invalidates its internally cached render state.
        /// </summary>
        public static void InvalidateState()
        {
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    /// <summary>
    /// Assets by path, registered by the host. Register marks a GameObject tree as an asset (a prefab): it
    /// leaves the scene (not found, not updated, never awoken again) and Instantiate makes live copies of it.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_pAssets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static void Register(string path, Object asset)
        {
            s_pAssets[path] = asset;
            MarkAsAsset(asset);
        }

        /// <summary>Marks a GameObject (or a component's GameObject) and its subtree as an asset without a path.</summary>
        public static void MarkAsAsset(Object asset)
        {
            GameObject pGO = asset as GameObject;
            if (pGO is null && asset is Component)
            {
                pGO = ((Component)asset).gameObject;
            }
            if (!(pGO is null))
            {
                pGO.m_bAsset = true;
            }
        }

        public static Object Load(string path)
        {
            Object pAsset;
            return s_pAssets.TryGetValue(path, out pAsset) && pAsset ? pAsset : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object pAsset = Load(path);
            if (pAsset is null)
            {
                return null;
            }
            if (systemTypeInstance.IsInstanceOfType(pAsset))
            {
                return pAsset;
            }
            GameObject pGO = pAsset as GameObject;
            if (!(pGO is null) && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return pGO.GetComponent(systemTypeInstance);
            }
            return null;
        }

        internal static void Clear()
        {
            s_pAssets.Clear();
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        PS3 = 9,
        XBOX360 = 10,
        Android = 11,
        NaCl = 12,
        LinuxPlayer = 13,
        FlashPlayer = 15
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Hugarian = 18,
        Hungarian = 18,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        Unknown = 40
    }
}
