/*
 * Starts the game and drives it each frame. Start hooks the Android wrapper callbacks, starts
 * plugins on iPhone, then creates and initialises each manager in a fixed order and publishes it
 * in StaticInfo. Update clamps the frame time, ticks the managers and polls three web requests.
 * Activation state is kept in PlayerPrefs under "die_time" as a state constant XORed with the hash
 * of StaticInfo.Identifier(). It moves from none through activating and server-send to done. It
 * changes via server replies, ActivateDone and CountDown, and UnregisterMe resets it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

public class AInitializer : MonoBehaviour 
{
    /// <summary>
    /// Encoded state values; each is stored and compared only after XOR with the identifier's hash,
    /// so a value saved under a different identifier matches no state.
    /// </summary>
    public const long ACTIVATESTATE_NONE = 826366246;
    public const long ACTIVATESTATE_ACTIVATING = 501930753;
    public const long ACTIVATESTATE_SEVERSEND = 3494953182;
    public const long ACTIVATESTATE_DONE = 3238391040;

    public bool ModeSetByEditor = false;
    public EGameMode EdtiorSetMode;

    public Texture2D m_pBlackTexture;

    // ----Managers----
    public OCanvasManger m_pCanvas;
    public AGUIEvents m_pNGUIManager;
    public OInputManager m_pInput;
    public OGameManager m_pGame;
    public OCameraManager m_pCamera;
    public OPropManager m_pPropManager;
    public OCollectionManager m_pCollection;
    public OGameCenterManager m_pGameCenter;
    public OIAPManager m_pIAPManager;
    public OOnlineStaticsMananger m_pOnlineStatics;
    public OSocialManager m_pSocial;
    public OMissionManager m_pMission;
    public ASoundManager m_pSound;
    public ANetworkObj m_pNetwork;
    public OWeatherMananger m_pWeather;

    public WWW m_pOnLineSettings;
    
    [HideInInspector]
    public float m_fGameTime;
    [HideInInspector]
    public float m_fLastDeltaTime;

    /// <summary>
    /// Managers are initialised in sequence after ODataManager, with each one published to
    /// StaticInfo as soon as it is ready.
    /// </summary>
    public void Start()
    {
        Application.runInBackground = false;

        AndroidWarper tTemp = GameObject.Find("AndroidWarper").GetComponent<AndroidWarper>();
        StaticInfo.m_pAndroid = tTemp;
        // The wrapper calls back into these handlers, so they are assigned before
        // AndroidWarper.Initial runs.
        AndroidWarper._Enveriment = AndroidEnveriment;
        AndroidWarper._ChangeName = OnNameChanged;
        AndroidWarper._SoundSwitch = OnSoundSwitch;
        AndroidWarper._UnregisterEvent = UnregisterMe;
        AndroidWarper.Initial();
        m_sAppID = AndroidWarper.m_sAppID;
        // Copied before CheckActivate, which signs its requests with these IDs.
        m_sChannelID = AndroidWarper.m_sChannelID;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // ----Flurry and ChartBoost----
            Jumpmaster_Flurry.Jumpmaster_TakeOff("FLURRY_API_KEY_PLACEHOLDER", "FLURRY_SECRET_PLACEHOLDER");
            Jumpmaster_Flurry.Jumpmaster_SetUser(StaticInfo.EscapeURL( StaticInfo.Identifier() ));

            bool bTest = false;

            if (bTest)
            {
                Jumpmaster_Chartboost.JM_InitialDomob("DOMOB_PUBLISHER_ID_1", "DOMOB_PUBLISHER_ID_2", "DOMOB_PLACEMENT_ID_1", "DOMOB_PLACEMENT_ID_2", bTest == true ? 1 : 0);
            }
            else
            {
                Jumpmaster_Chartboost.JM_InitialDomob("DOMOB_PUBLISHER_ID_1", "DOMOB_PUBLISHER_ID_2", "DOMOB_PLACEMENT_ID_1", "DOMOB_PLACEMENT_ID_2", bTest == true ? 1 : 0);
            }

            Jumpmaster_Chartboost.JM_HideDomobBanner();

            ALocalNotificationAndNews.m_sLimeiID = "LIMEI_APP_ID_PLACEHOLDER";
            Jumpmaster_Chartboost.JM_InitialTrack("TRACK_APP_KEY_PLACEHOLDER", "TRACK_CHANNEL_ID_PLACEHOLDER");
            // Registered only on iPhone, so HandleLog forwards exceptions only there.
            Application.RegisterLogCallback(HandleLog);

            Jumpmaster_Sina.Jumpmaster_IntialSina("SINA_APP_KEY_PLACEHOLDER", "SINA_APP_SECRET_PLACEHOLDER", "http://www.weibo.com");
            
        }

        ODataManager.m_iUseHD = 0;
        useGUILayout = false;
        // Unless the editor fixed the mode, it is taken from StaticInfo and passed to every
        // manager's Initial.
        if (!ModeSetByEditor)
        {
            EdtiorSetMode = StaticInfo.m_eMode;
        }
        ODataManager.Initail(EdtiorSetMode);

        m_pGameCenter = new OGameCenterManager();
        m_pGameCenter.Initial(EdtiorSetMode);
        StaticInfo.m_pGameCenter = m_pGameCenter;

        CheckActivate();

        m_pPropManager = new OPropManager();
        m_pPropManager.Initial(EdtiorSetMode);
        StaticInfo.m_pPropManager = m_pPropManager;

        m_pMission = new OMissionManager();
        m_pMission.Initial(EdtiorSetMode);
        StaticInfo.m_pMission = m_pMission;

        m_pCanvas = new OCanvasManger();
        m_pCanvas.Initial(EdtiorSetMode);
        StaticInfo.m_pCanvas = m_pCanvas;

        // m_pCamera, m_pGame, m_pWeather and m_pNGUIManager are not created here, so they must
        // already be assigned on this component.
        m_pCamera.Initial(EdtiorSetMode);
        StaticInfo.m_pCamera = m_pCamera;

        m_pInput = new OInputManager();
        m_pInput.Initail(EdtiorSetMode);
        StaticInfo.m_pInput = m_pInput;

        m_pCollection = new OCollectionManager();
        m_pCollection.Initial(EdtiorSetMode);
        StaticInfo.m_pCollect = m_pCollection;

        m_pSound = GameObject.Find("Level/Sound").GetComponent<ASoundManager>();
        m_pSound.Initial(EdtiorSetMode);
        StaticInfo.m_pSound = m_pSound;

        // m_pNGUIManager is normally the AGUIEvents that registered itself in EditorFixComponent.
        m_pNGUIManager.Initial(EdtiorSetMode);
        StaticInfo.m_pNGUI = m_pNGUIManager;

        m_pGame.Initial(EdtiorSetMode);
        StaticInfo.m_pGame = m_pGame;

        m_pIAPManager = new OIAPManager();
        m_pIAPManager.Initial(EdtiorSetMode);
        StaticInfo.m_pIAPManager = m_pIAPManager;

        m_pOnlineStatics = new OOnlineStaticsMananger();
        m_pOnlineStatics.Initial(EdtiorSetMode);
        StaticInfo.m_pOnlineStatics = m_pOnlineStatics;

        m_pSocial = new OSocialManager();
        m_pSocial.Initial(EdtiorSetMode);
        StaticInfo.m_pSocial = m_pSocial;

        m_pNetwork = GameObject.Find("ANetworkObj").GetComponent<ANetworkObj>();
        StaticInfo.m_pNetwork = m_pNetwork;

        m_pWeather.Initial(EdtiorSetMode);
        StaticInfo.m_pWeather = m_pWeather;

        // Settings request whose body Update parses as the ads state.
        m_pOnLineSettings = new WWW("http://adswitch.example/adswitch/getswitch.php");
    }
    public void Update () 
    {
        m_fLastDeltaTime = Time.deltaTime;
        // Keeps the step between 1e-8 and 0.3 seconds, so a two-second stall advances game time
        // and every tick by only 0.3.
        m_fLastDeltaTime = Mathf.Clamp(m_fLastDeltaTime, 0.00000001f, 0.3f);

        m_fGameTime += m_fLastDeltaTime;

        if (m_pCanvas != null)
        {
            m_pCanvas.OnTick(m_fLastDeltaTime);
        }
        if (null != m_pCamera)
        {
            m_pCamera.OnTick(m_fLastDeltaTime);
        }
        if (m_pInput != null)
        {
            m_pInput.OnTick(m_fLastDeltaTime);
        }
        if (null != m_pSound)
        {
            m_pSound.OnTick(m_fLastDeltaTime);
        }
        if (null != m_pNGUIManager)
        {
            m_pNGUIManager.OnTick(m_fLastDeltaTime);
        }
        if (null != m_pGame)
        {
            m_pGame.OnTick(m_fLastDeltaTime);
        }
        if (m_pGameCenter != null)
        {
            m_pGameCenter.OnTick(m_fLastDeltaTime);
        }
        if (null != m_pNetwork)
        {
            m_pNetwork.OnTick(m_fLastDeltaTime);
        }
        if(m_pIAPManager != null)
        {
            m_pIAPManager.OnTick(m_fLastDeltaTime);
        }
        if(m_pOnLineSettings != null)
        {
            // Only a finished, error-free reply is read; a body such as "25" is clamped to 10, and
            // a non-numeric body leaves the ads state unchanged. The request is then dropped so it
            // is read once.
            if(m_pOnLineSettings.isDone && string.IsNullOrEmpty(m_pOnLineSettings.error))
            {
                string tRequestString = m_pOnLineSettings.text;
                int tAdsSate = 1;
                if(int.TryParse(tRequestString, out tAdsSate))
                {
                    ODataManager.m_iAdsState = Mathf.Clamp(tAdsSate, 1, 10);      
                }
                m_pOnLineSettings = null;
            }
        }

        if(m_pGetActivate != null)
        {
            if (m_pGetActivate.isDone && string.IsNullOrEmpty(m_pGetActivate.error))
            {
                // Activation replies arrive compressed and are unzipped before their text is
                // checked.
                string Response = UnZip(m_pGetActivate.bytes);
                CheckGetResult(Response);
                m_pGetActivate = null;
            }
        }

        if (m_pSendActivate != null)
        {
            if (m_pSendActivate.isDone && string.IsNullOrEmpty(m_pSendActivate.error))
            {
                string Response = UnZip(m_pSendActivate.bytes);
                CheckSendResult(Response);
                m_pSendActivate = null;
            }
        }
    }
    public void OnGUI()
    {
        // Draws black bars over the top, bottom, left and right margins outside the canvas area,
        // each widened by a pixel or two so no edge line shows.
        GUI.DrawTexture(new Rect(-1, -1, m_pCanvas.m_fLastScreenWidth + 2, m_pCanvas.m_fTop + 2), m_pBlackTexture, ScaleMode.StretchToFill, false, 0f);
        GUI.DrawTexture(new Rect(-1, m_pCanvas.m_fLastScreenHeight - m_pCanvas.m_fTop - 1,
            m_pCanvas.m_fLastScreenWidth + 2, m_pCanvas.m_fTop + 2), m_pBlackTexture, ScaleMode.StretchToFill, false, 0f);
        GUI.DrawTexture(new Rect(-1, -1, m_pCanvas.m_fLeft + 2, m_pCanvas.m_fLastScreenHeight + 2), m_pBlackTexture, ScaleMode.StretchToFill, false, 0f);
        GUI.DrawTexture(new Rect(m_pCanvas.m_fLastScreenWidth - m_pCanvas.m_fLeft - 1, -1,
            m_pCanvas.m_fLeft + 1, m_pCanvas.m_fLastScreenHeight + 1), m_pBlackTexture, ScaleMode.StretchToFill, false, 0f);
    }

    ////--**||Static Functions||**--////
    public static GameObject FindChildrenWithName(GameObject pParent, string sName)
    {
        // Searches the parent and its active descendants, since GetComponentsInChildren includes
        // the object itself but skips inactive ones by default, and returns the first exact name
        // match or null.
        foreach(Transform child in pParent.GetComponentsInChildren<Transform>())
        {
            if (child.gameObject.name.Equals(sName))
            {
                return child.gameObject;
            }
        }
        return null;
    }
    #region Platform specific event handlers
    public void OnApplicationPause(bool bPause)
    {
        if (bPause)
        {
            // In gameplay, the pause overlay is shown and a connected network match is surrendered
            // before the connection closes. Outside gameplay, it only disconnects; both paths save
            // data, props and collection first.
            if (StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming)
            {
                ScaleFormMainMenu.GetMenu().GoPauseBlack();
                ODataManager.Save();
                m_pPropManager.Save();
                m_pCollection.SaveCollectionData();
                if (m_pNetwork.m_bConnected)
                {
                    m_pNetwork.Surrender();
                    m_pNetwork.CancelConnection();
                }
            }
            else
            {
                ODataManager.Save();
                m_pPropManager.Save();
                m_pCollection.SaveCollectionData();
                if (m_pNetwork.m_bConnected)
                {
                    m_pNetwork.CancelConnection();
                }
            }

            // Restores the system screen-sleep setting while paused.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android, resuming resets Unity's cached GL state.
                GL.InvalidateState();
            }
        }
    }
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // ----Handle Debu Log Manually!!!----
        if (type == LogType.Exception)
        {
            // Only exceptions are forwarded; other log types are ignored.
            Jumpmaster_Flurry.Jumpmaster_LogUnityError(logString, stackTrace);
        }
    }

    #endregion

    #region For all platform
    #region StaticStuff
    public void AndroidEnveriment(int iChannel, int iType)
    {
        m_iAndroidChannel = iChannel;
        m_iAndroidEnveriment = iType;
    }
    /// <summary>
    /// Persists the name and email, publishes them as the network player's properties, then resyncs
    /// leaderboards and the menu.
    /// </summary>
    public void OnNameChanged(string sName, string sEmail)
    {
        m_pGameCenter.m_bNameSet = true;
        m_pGameCenter.m_sUserName = sName;
        m_pGameCenter.m_sUserEmail = sEmail;
        PlayerPrefs.SetString("user_player_name", sName);
        PlayerPrefs.SetString("user_player_email", sEmail);
        PlayerPrefs.SetInt("user_player_nameset", 1);
        PlayerPrefs.Save();

        // Set player customproperty
        Hashtable tCustomProperties = new Hashtable();
        tCustomProperties.Add("gamecenter", "0");
        tCustomProperties.Add("id", "no id");
        tCustomProperties.Add("name", WWW.UnEscapeURL(sName));
        tCustomProperties.Add("maxscore", ODataManager.m_iMaxScoreNetwork.ToString(System.Globalization.CultureInfo.InvariantCulture));
        // Device code: 1 for Android, 2 for iPhone, 0 for any other platform.
        if (Application.platform == RuntimePlatform.Android)
            tCustomProperties.Add("device", "1");
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            tCustomProperties.Add("device", "2");
        else
            tCustomProperties.Add("device", "0");
        PhotonNetwork.SetPlayerCustomProperties(tCustomProperties);

        m_pGameCenter.SyncLeaderBoards();
        ScaleFormMainMenu.GetMenu().OnNameChanged(sName, sEmail);
    }
    public void OnSoundSwitch(bool bOn)
    {
        // Music and sound always switch together and are saved at once.
        if (bOn)
        {
            ODataManager.m_iMusicOn = 1;
            ODataManager.m_iSoundOn = 1;
            ODataManager.Save();
        }
        else
        {
            ODataManager.m_iMusicOn = 0;
            ODataManager.m_iSoundOn = 0;
            ODataManager.Save();
        }
    }
    /// <summary>
    /// Written only by SaveCountDown, under the "crazy8" key.
    /// </summary>
    protected static float m_fCountDownTime = -1f;

    public static string m_sAppID = "YOUR_APP_ID";
    public static string m_sChannelID = "999999";
    public static int m_iAndroidChannel = 1;
    public static int m_iAndroidEnveriment;

    /// <summary>
    /// Holds the raw encoded value (constant XOR hash), not the 0..3 index, so comparisons must XOR
    /// the same hash.
    /// </summary>
    public static long m_iStateNow;
    public static WWW m_pSendActivate;
    public static WWW m_pGetActivate;

    public void CheckActivate()
    {
        // The string hash is an int widened to long before the XOR. A missing or unparsable
        // "die_time" reads as none, and an unknown value gives index 0 while m_iStateNow keeps it
        // raw.
        long iG = StaticInfo.Identifier().GetHashCode();
        string idt = PlayerPrefs.GetString("die_time", (ACTIVATESTATE_NONE ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
        long iActivate;
        if (!long.TryParse(idt, out iActivate))
            iActivate = ACTIVATESTATE_NONE ^ iG;
        // none=0,activating=1,seversend=2,done=3;
        int iState = 0;
        if (iActivate == (ACTIVATESTATE_NONE ^ iG))
            iState = 0;
        else if (iActivate == (ACTIVATESTATE_ACTIVATING ^ iG))
            iState = 1;
        else if (iActivate == (ACTIVATESTATE_SEVERSEND ^ iG))
            iState = 2;
        else if (iActivate == (ACTIVATESTATE_DONE ^ iG))
            iState = 3;
        m_iStateNow = iActivate;

        // Channel "999998" is marked done at once and makes no request.
        if (m_sChannelID.Equals("999998"))
        {
            PlayerPrefs.SetString("die_time", (ACTIVATESTATE_DONE ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
            m_iStateNow = ACTIVATESTATE_DONE ^ iG;
            return;
        }

        // Server-send means activation was confirmed locally but not yet reported, so the report
        // is resent; any other state queries the server.
        if (iState == 2)
        {
            SendActivateToServer();
            return;
        }

        GetActivateFromServer();
    }
    public static string GetActivateResoult()
    {
        long iG = StaticInfo.Identifier().GetHashCode();
        string idt = PlayerPrefs.GetString("die_time", (ACTIVATESTATE_NONE ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
        long iActivate;
        if (!long.TryParse(idt, out iActivate))
            iActivate = ACTIVATESTATE_NONE ^ iG;

        // Maps none and unknown values to "0", activating to "1", and both server-send and done to
        // "2".
        if (iActivate == (ACTIVATESTATE_NONE ^ iG))
            return "0";
        else if (iActivate == (ACTIVATESTATE_ACTIVATING ^ iG))
            return "1";
        else if (iActivate == (ACTIVATESTATE_SEVERSEND ^ iG))
            return "2";
        else if (iActivate == (ACTIVATESTATE_DONE ^ iG))
            return "2";
        return "0";
    }

    public static void SendActivateToServer()
    {
        string sServerIP = "203.0.113.10/activation/www/?P2/asta";
        // The uid is the MD5 of the identifier. The sign is the first 8 of the 32 hex characters
        // of the MD5 of the "|"-joined fields plus the MD5 of channel+app. Update polls
        // m_pSendActivate for the reply.
        string sMDMac = GetMD5StringHash(GetMacIP());
        string sMDIDName = GetMD5StringHash(m_sChannelID + m_sAppID);
        string sStringA = string.Format("appid:{0}|path:{1}|uid:{2}|unlockitem:activate|{3}", m_sAppID, m_sChannelID, sMDMac, sMDIDName);
        string sMDString = GetMD5StringHash(sStringA);
        sMDString = sMDString.Substring(0, 8);
        string sPath = string.Format("http://{0}/path={1}&appid={2}&uid={3}&unlockitem=activate&sign={4}", sServerIP, m_sChannelID, m_sAppID, sMDMac, sMDString);
        m_pSendActivate = new WWW(sPath);
    }

    public static void GetActivateFromServer()
    {
        string sServerIP = "203.0.113.10/activation/www/?P2/ast";
        string sMDMac = GetMD5StringHash(GetMacIP());
        string sMDIDName = GetMD5StringHash(m_sChannelID + m_sAppID);
        // Same signing as SendActivateToServer but without the unlockitem field, in both the
        // signed string and the URL.
        string sStringA = string.Format("appid:{0}|path:{1}|uid:{2}|{3}", m_sAppID, m_sChannelID, sMDMac, sMDIDName);
        string sMDString = GetMD5StringHash(sStringA);
        sMDString = sMDString.Substring(0, 8);
        string sPath = string.Format("http://{0}/path={1}&appid={2}&uid={3}&sign={4}", sServerIP, m_sChannelID, m_sAppID, sMDMac, sMDString);
        m_pGetActivate = new WWW(sPath);
    }

    public static void ActivateDone()
    {
        long iG = StaticInfo.Identifier().GetHashCode();
        string idt = PlayerPrefs.GetString("die_time", (ACTIVATESTATE_NONE ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
        long iActivate;
        if (!long.TryParse(idt, out iActivate))
            iActivate = ACTIVATESTATE_NONE ^ iG;

        // none=0,activating=1,seversend=2,done=3;
        int iState = 0;
        if (iActivate == (ACTIVATESTATE_NONE ^ iG))
            iState = 0;
        else if (iActivate == (ACTIVATESTATE_ACTIVATING ^ iG))
            iState = 1;
        else if (iActivate == (ACTIVATESTATE_SEVERSEND ^ iG))
            iState = 2;
        else if (iActivate == (ACTIVATESTATE_DONE ^ iG))
            iState = 3;

        // From none, activating or an unknown value, server-send is stored. From server-send or
        // done, only the in-memory state becomes done, and the stored value is left unchanged.
        if (iState == 0 || iState == 1)
        {
            PlayerPrefs.SetString("die_time", (ACTIVATESTATE_SEVERSEND ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.Save();            
            m_iStateNow = ACTIVATESTATE_SEVERSEND ^ iG;
        }
        else
        {
            m_iStateNow = ACTIVATESTATE_DONE ^ iG;
        }

        // The server is told unless the stored state was already done; the menu always gets result
        // 0.
        if (iState != 3)
            SendActivateToServer();

        ScaleFormMainMenu.GetMenu().ActivateResult(0);
    }

    public void CheckGetResult(string sResult)
    {
        long iG = StaticInfo.Identifier().GetHashCode();
        string idt = PlayerPrefs.GetString("die_time", (ACTIVATESTATE_NONE ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
        long iActivate;
        if (!long.TryParse(idt, out iActivate))
            iActivate = ACTIVATESTATE_NONE ^ iG;

        // none=0,activating=1,seversend=2,done=3;
        int iState = 0;
        if (iActivate == (ACTIVATESTATE_NONE ^ iG))
            iState = 0;
        else if (iActivate == (ACTIVATESTATE_ACTIVATING ^ iG))
            iState = 1;
        else if (iActivate == (ACTIVATESTATE_SEVERSEND ^ iG))
            iState = 2;
        else if (iActivate == (ACTIVATESTATE_DONE ^ iG))
            iState = 3;
        m_iStateNow = iActivate;

        // A reply counts only if it contains "ok", "activate" and the 8-character sign computed
        // over a string that includes ustatus:["activate"]; then done is stored.
        if (sResult.Contains("ok") && sResult.Contains("activate"))
        {
            string sMDMac = GetMD5StringHash(GetMacIP());
            string sMDIDName = GetMD5StringHash(m_sChannelID + m_sAppID);
            string sStringA = string.Format("appid:{0}|path:{1}|uid:{2}|ustatus:[\"activate\"]|{3}", m_sAppID, m_sChannelID, sMDMac, sMDIDName);
            string sMDString = GetMD5StringHash(sStringA);
            sMDString = sMDString.Substring(0, 8);
            if (sResult.Contains(sMDString))
            {
                PlayerPrefs.SetString("die_time", (ACTIVATESTATE_DONE ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
                m_iStateNow = ACTIVATESTATE_DONE ^ iG;
            }
            else
            {
                // A reply with "ok" and "activate" but no matching sign triggers a resend only
                // from server-send or done; other replies change nothing.
                if (iState == 3 || iState == 2)
                    SendActivateToServer();
            }
        }
    }

    public void CheckSendResult(string sResult)
    {
        // A plain substring test: any reply containing "ok" or "-5" stores done.
        if (sResult.Contains("ok") || sResult.Contains("-5"))
        {
            long iG = StaticInfo.Identifier().GetHashCode();
            PlayerPrefs.SetString("die_time", (ACTIVATESTATE_DONE ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
            m_iStateNow = ACTIVATESTATE_DONE ^ iG;
        }
    }

    public static string GetMacIP()
    {
        // Returns the device identifier unchanged; the uid fields are built from it.
        string sMacAddress = string.Empty;
        sMacAddress = StaticInfo.Identifier();
        return sMacAddress;
    }

    public static string GetMD5StringHash(string sString)
    {
        MD5 md5 = MD5.Create();
        // Each of the 16 hash bytes becomes two lowercase hex digits, e.g. 10 gives "0a", giving
        // 32 characters.
        byte[] bBytes = md5.ComputeHash(Encoding.Default.GetBytes(sString));

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bBytes.Length; i++)
        {
            sb.Append(bBytes[i].ToString("x2"));
        }
        return sb.ToString();
    } 
    #endregion

    public static string UnZip(byte[] byCompressed)
    {
        return Zipper.UnzipString(byCompressed);
    }
    #endregion

    public static void CountDown()
    {
        if (m_sChannelID.Equals("999998") || Application.platform == RuntimePlatform.IPhonePlayer)
            return;

        long iG = StaticInfo.Identifier().GetHashCode();
        // Nothing happens on iPhone, for channel "999998", or once server-send or done is reached.
        if (m_iStateNow == (iG ^ ACTIVATESTATE_SEVERSEND) || m_iStateNow == (iG ^ ACTIVATESTATE_DONE))
            return;

        // From 2000 total coins, it pauses a running game, stores activating and asks the menu to
        // activate. A later call still in activating asks again.
        if (ODataManager.m_iTotalCoin >= 2000)
        {
            if (StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming)
                ScaleFormMainMenu.GetMenu().pauseGame();
            PlayerPrefs.SetString("die_time", (ACTIVATESTATE_ACTIVATING ^ iG).ToString(System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
            m_iStateNow = ACTIVATESTATE_ACTIVATING ^ iG;
            ScaleFormMainMenu.GetMenu().AskActivate();
        }
    }

    public static void SaveCountDown()
    {
        long iG = StaticInfo.Identifier().GetHashCode();
        // The countdown time is saved only while the state is none.
        if (m_iStateNow == (ACTIVATESTATE_NONE ^ iG))
        {
            PlayerPrefs.SetFloat("crazy8", m_fCountDownTime);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Stores the new ID and resets activation to none, encoded with that ID's hash. It also zeroes
    /// and persists the coin total, so CountDown will not ask again until 2000 coins are earned.
    /// </summary>
    public static void UnregisterMe(string sNewID)
    {
        PlayerPrefs.SetString("unity3d_string", sNewID);
        long ht = sNewID.GetHashCode();
        m_iStateNow = ht ^ ACTIVATESTATE_NONE;
        PlayerPrefs.SetString("die_time", (ACTIVATESTATE_NONE ^ ht).ToString(System.Globalization.CultureInfo.InvariantCulture));
        ODataManager.m_iTotalCoin = 0;
        PlayerPrefs.SetInt("player_totalcoin", ODataManager.m_iTotalCoin);
        PlayerPrefs.Save();
    }
}
