/*
 * Fetches a news list over HTTP, turns it into SNewsContent records for the main menu, and relays
 * offer-wall and ad callbacks to the menu and coin balance. FetchNews only sets m_iFetchState to
 * 1; the next Update builds the URL and starts a WWW request, and later frames poll it until it
 * succeeds or fails, then return to idle state 0. On pause, push-flagged news still ahead in time
 * is marked in PlayerPrefs before the IAP manager installs local notifications. Start stores this
 * instance in StaticInfo.m_pNews, which is how other code reaches it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
public class ALocalNotificationAndNews : MonoBehaviour
{
    static public string m_sLimeiID = string.Empty;
    const string m_sNewsGetURL = "http://news.example/news/mobilenews.php?type=";
    /// <summary>
    /// Fetch state machine: 0 idle, 1 fetch requested, 2 waiting on m_pHttpRequest.
    /// </summary>
    protected int m_iFetchState;
    protected WWW m_pHttpRequest;
    protected string m_sXMLContent = string.Empty;
    public DateTime m_dtLastRewardTime = DateTime.MinValue;

    /// <summary>
    /// Null until the first successful parse, then replaced as a whole on each later one;
    /// RearangeNativePush reads it.
    /// </summary>
    public SNewsContent[] m_pAllNews;
	void Start()
	{

        // Plain assignment replaces any handler already held by these delegates, so wall results
        // and coin updates come only to this instance.
        Jumpmaster_Chartboost._DomobWallResult = new Jumpmaster_Chartboost.EventDomobWallResult(OnDomobWallDone);
        Jumpmaster_Chartboost._DomobWallCoin = new Jumpmaster_Chartboost.EventDomobWallCoin(OnDomobSpendPoint);
        m_iFetchState = 0;
        StaticInfo.m_pNews = this;
	}

    void Update()
    {
        if (m_iFetchState == 1)
        {
            // The URL is computed once per fetch from the language and subversion at that moment.
            m_pHttpRequest = new WWW(GetClientType((EUILaunguage)ODataManager.m_iLaunguage, ConstantValues.VERSIONCODE, ConstantValues.GAME));
            m_iFetchState = 2;
        }
        else if (m_iFetchState == 2)
        {
            // Success is tested first; a request that is neither done nor failed matches no
            // branch, so state stays 2 and the next frame polls again. A failed request returns to
            // idle without calling OnGetNews, leaving m_pAllNews as it was.
            if (m_pHttpRequest != null && m_pHttpRequest.isDone && string.IsNullOrEmpty(m_pHttpRequest.error))
            {
                m_sXMLContent = m_pHttpRequest.text;

                m_iFetchState = 0;
                OnGetNews();
            }
            else if (m_pHttpRequest == null)
            {
                m_iFetchState = 0;
            }
            else if (!string.IsNullOrEmpty(m_pHttpRequest.error))
            {
                m_iFetchState = 0;
            }
        }
    }
    /// <summary>
    /// Builds a bit set from platform, language and SUBVERSION and appends it to the URL as a
    /// decimal. Example: Android, English, SUBVERSION 0 gives 16|64|128 = 208, so the URL ends in
    /// type=208; iPhone, Chinese, SUBVERSION 1 gives 32|256 = 288. Any other platform, language or
    /// subversion adds no bit.
    /// </summary>
    protected string GetClientType(EUILaunguage eLaunguage, int iVersionCode, string sGame)
    {
        //iLaunguage:  0-EN, 1-CN
        //iFeatureCode:  16-IAppStore, 32-Chinese, 64-Engish, 128-free, 256-iAdFree
        const int IAPSTORE = 16;
        const int LAUNGUAGECN = 32;
        const int LAUNGUAGEEN = 64;
        const int CLIENTFREE = 128;
        const int IAPADFREE = 256;
        int iRequestCode = 0;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            iRequestCode = iRequestCode | IAPSTORE;
        }
        if (eLaunguage == EUILaunguage.EUIL_English)
        {
            iRequestCode = iRequestCode | LAUNGUAGEEN;
        }
        else if (eLaunguage == EUILaunguage.EUIL_Chinese)
        {
            iRequestCode = iRequestCode | LAUNGUAGECN;
        }
        if (ConstantValues.SUBVERSION == 0)
        {
            iRequestCode = iRequestCode | CLIENTFREE;
        }
        else if (ConstantValues.SUBVERSION == 1)
        {
            iRequestCode = iRequestCode | IAPADFREE;
        }
        // Invariant culture keeps the number in ASCII digits whatever the device locale.
        return m_sNewsGetURL + iRequestCode.ToString(CultureInfo.InvariantCulture);
    }
    public void FetchNews()
    {
        m_iFetchState = 1;
    }
    public void OnGetNews()
    {
        // Each tag yields a parallel array; record i is assembled from index i of all eight.
        string[] aIDs = StaticInfo.XmlReader(m_sXMLContent, "news_id");
        string[] aTypes = StaticInfo.XmlReader(m_sXMLContent, "news_type");
        string[] aDate = StaticInfo.XmlReader(m_sXMLContent, "news_date");
        string[] aURLs = StaticInfo.XmlReader(m_sXMLContent, "news_url");
        string[] aContents_EN = StaticInfo.XmlReader(m_sXMLContent, "news_content_en");
        string[] aContents_CN = StaticInfo.XmlReader(m_sXMLContent, "news_content_cn");
        string[] aTitle_EN = StaticInfo.XmlReader(m_sXMLContent, "news_title_en");
        string[] aTitle_CN = StaticInfo.XmlReader(m_sXMLContent, "news_title_cn");

        int MaskNativePush = 1;
        int MaskWithURL = 2;
        int MaskWithIAP = 32;
        int MaskWithAdFree = 64;

        // If any array is empty or the lengths differ, nothing changes and the menu is not called.
        // Otherwise the menu is always called, even if every entry is skipped below and the array
        // is empty.
        if (aIDs.Length > 0 && aIDs.Length == aTypes.Length && aIDs.Length == aDate.Length && aIDs.Length == aURLs.Length && aIDs.Length == aContents_EN.Length && aIDs.Length == aContents_CN.Length && aIDs.Length == aTitle_EN.Length && aIDs.Length == aTitle_CN.Length)
        {
            List<SNewsContent> m_ListNews = new List<SNewsContent>();
            for (int i = 0; i < aIDs.Length; i++)
            {
                // These starting values never reach a record: TryParse overwrites them, and a
                // failed parse skips the entry.
                DateTime dtShow = new DateTime(2012, 9, 1);
                int iType = int.MaxValue;
                int iID = -1;
                // Date parsing follows the device's current culture, so the same date text can
                // parse differently or fail on other locales.
                if (!DateTime.TryParse(aDate[i], out dtShow)) continue;
                if (!int.TryParse(aTypes[i], out iType)) continue;
                if (!int.TryParse(aIDs[i], out iID)) continue;
                SNewsContent pCNews = new SNewsContent();
                pCNews.m_iNewsID = iID;
                pCNews.m_dtShowTime = dtShow;
                // The type field is a bit mask. Example: type 3 sets both m_bNativePush and
                // m_bWithURL; type 2 sets only m_bWithURL.
                pCNews.m_bNativePush = (iType & MaskNativePush) != 0;
                pCNews.m_bWithURL = (iType & MaskWithURL) != 0;
                pCNews.m_bHasENNews = (iType & MaskWithIAP) != 0;
                pCNews.m_bHasENNews = (iType & MaskWithAdFree) != 0;
                pCNews.m_sTitleEN = aTitle_EN[i];
                pCNews.m_sTitleCN = aTitle_CN[i];
                pCNews.m_sContentEN = aContents_EN[i];
                pCNews.m_sContentCN = aContents_CN[i];
                pCNews.m_sURL = aURLs[i];
                m_ListNews.Add(pCNews);
            }
            m_pAllNews = m_ListNews.ToArray();
            ScaleFormMainMenu.GetMenu().CallShowNews(m_pAllNews);
        }
    }
    /// <summary>
    /// Unity passes true when the app goes to the background, and only then are pushes rearranged.
    /// </summary>
    public void OnApplicationPause(bool bPause)
    {
        if (bPause)
        {
            RearangeNativePush();
        }
    }
        
    public void RearangeNativePush()
    {
        // Everything below, including the final InstallLocalNotification call, runs only on
        // iPhone.
        if (Application.platform != RuntimePlatform.IPhonePlayer) return;
        long lRewardTime = 0;
        int iRewardDay = 0;
        string sRewardTime = PlayerPrefs.GetString("get_reward_time", "0");
        // The default of -1 means no stored reward day, which fails the 1 to 4 range check and
        // skips the reward block.
        iRewardDay = PlayerPrefs.GetInt("get_reward_push", -1);
        if (long.TryParse(sRewardTime, out lRewardTime) && iRewardDay >= 1 && iRewardDay <= 4)
        {
            string sRewardPush = "Claim a free military supply now! [ Day " + iRewardDay.ToString(CultureInfo.InvariantCulture) + " ]";
            if (ODataManager.m_iLaunguage == (int)EUILaunguage.EUIL_Chinese)
            {
                sRewardPush = "士兵，免费的战斗补给物资已经准备好了，响应战斗使命的召唤吧！[第" + iRewardDay.ToString(CultureInfo.InvariantCulture) + "天]";
            }
            // Both times are FILETIME ticks of 100 ns, so multiplying by 1E-07 converts the
            // difference to seconds, and 36 hours are then added. Example: a stored time equal to
            // now gives 0 + 129600 = 129600 seconds.
            int iDelay = (int)((lRewardTime - DateTime.Now.ToFileTimeUtc()) * 1E-07f);
            iDelay += 36 * 60 * 60;
            if (iDelay > 0)
            {
            }
        }


        // Only news already parsed in this session is considered; with none, no PlayerPrefs are
        // written, but notifications are still installed.
        if (m_pAllNews != null && m_pAllNews.Length > 0)
        {
            for (int i = 0; i < m_pAllNews.Length; i++)
            {
                if (m_pAllNews[i].m_bNativePush)
                {
                    int iShow = IsNewsEverShow(m_pAllNews[i].m_iNewsID);
                    // 1 << 1 is 2, the same value written below, so repeated pauses rewrite the
                    // same news. A stored state of 1 or any other value leaves the entry
                    // untouched.
                    if (iShow == (1 << 1) || iShow == 0)
                    {
                        int iDelay = (int)((m_pAllNews[i].m_dtShowTime.ToFileTimeUtc() - DateTime.Now.ToFileTimeUtc()) * 1E-07f);
                        // Example: a show time 60 seconds ahead gives iDelay 60 and marks the news
                        // 2; a show time in the past or within 10 seconds leaves its state
                        // unchanged.
                        if (iDelay > 10)
                        {
                            PlayerPrefs.SetInt("news_state_" + m_pAllNews[i].m_iNewsID.ToString(CultureInfo.InvariantCulture), 2);
                        }
                    }
                }
            }
            // One save after the loop persists all entries written during it.
            PlayerPrefs.Save();
        }
        StaticInfo.m_pIAPManager.InstallLocalNotification(true);
    }
    /// <summary>
    /// Returns the stored per-news state, or 0 when no key has been written for that ID.
    /// </summary>
    static public int IsNewsEverShow(int iNewsID)
    {
        return PlayerPrefs.GetInt("news_state_" + iNewsID.ToString(CultureInfo.InvariantCulture), 0);
    }


    public void ShowBannerAds()
    {
    }
    public void HideBannerAds()
    {
    }
    public void JumpFullScreenAds(EChartboostPos ePos)
    {
        Jumpmaster_Chartboost.Jumpmaster_ShowChartboost(ePos);
    }

    public void ShowOfferWallDomob()
    {
        // Bit 2 of m_iAdsState enables this wall. When the bit is off, the failure callback fires
        // and the wall is not requested.
        if ((ODataManager.m_iAdsState & 2) == 0)
        {
            OnDomobWallDone(false);
            return;
        }
        HideBannerAds();
        // Resetting here makes the coin callbacks count from zero for this wall session.
        m_iEarned = 0;
        Jumpmaster_Chartboost.JM_ShowDomobWall();
    }

    public void DomobSpendPoint()
    {
        m_iEarned = 0;
        Jumpmaster_Chartboost.JM_DomobSpendPoint();
    }
    /// <summary>
    /// Positive values add to m_iEarned, 0 reports zero to the menu, -2 credits the running total
    /// and resets it, and any other value reports -1. Example: callbacks 30, 20, then -2 call
    /// AddCoin(50), tell the menu 50, and set m_iEarned back to 0.
    /// </summary>
    public void OnDomobSpendPoint(int iPoint)
    {
        Debug.Log("================Offer wall Have Somthing to Send!=======");
        if (iPoint > 0)
        {
            m_iEarned += iPoint;
        }
        else if (iPoint == 0)
        {
            ScaleFormMainMenu.GetMenu().OnUpdateWallCoin(0, EIAPType.EIAPT_DOMOB);
        }
        else if (iPoint == -2)
        {
            ODataManager.AddCoin(m_iEarned);
            ScaleFormMainMenu.GetMenu().OnUpdateWallCoin(m_iEarned, EIAPType.EIAPT_DOMOB);
            m_iEarned = 0;
        }
        else
        {
            ScaleFormMainMenu.GetMenu().OnUpdateWallCoin(-1, EIAPType.EIAPT_DOMOB);
        }
    }
    public void OnDomobWallDone(bool bDone)
    {
        Debug.Log("================Offer wall Have Somthing to Send!=======");
        if (bDone)
        {
            ScaleFormMainMenu.GetMenu().OnWallDone();
        }
        else
        {
            ScaleFormMainMenu.GetMenu().OnWallFail();
        }
    }

    /// <summary>
    /// Requires bit value 4 of m_iAdsState and iPhone; otherwise the failure callback fires at
    /// once. When the wall was marked ready, the flag is cleared, so a later call needs a fresh
    /// ImmobViewDidReceivedAd before the flag is set again.
    /// </summary>
    public void ShowOfferWallLimei()
    {
        if ((ODataManager.m_iAdsState & 4) == 0)
        {
            OnLimeiWallDone(false);
            return;
        }
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            OnLimeiWallDone(false);
            return;
        }
        HideBannerAds();
        m_iEarned = 0;
        if (m_bLimeiWallReady)
        {
            m_bLimeiWallReady = false;
            return;
        }
        return;
    }
    /// <summary>
    /// Off iPhone this reports -1 at once; on iPhone it only clears m_iEarned for the score
    /// callbacks that follow.
    /// </summary>
    public void LimeiGetPoint()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            OnLimeiGetPoint(-1);
            return;
        }
        m_iEarned = 0;
    }
    public void OnLimeiWallDone(bool bDone)
    {
        Debug.Log("==================return OnLimeiWallDone================" + bDone.ToString());
        if (bDone)
        {
            ScaleFormMainMenu.GetMenu().OnWallDone();
        }
        else
        {
            ScaleFormMainMenu.GetMenu().OnWallFail();
        }
    }
    /// <summary>
    /// Only positive values add coins, but the menu receives every value, so 0 and -1 reach it
    /// alongside real amounts.
    /// </summary>
    public void OnLimeiGetPoint(int iPoint)
    {
        Debug.Log("==================return OnLimeiGetPoint%d================" + iPoint.ToString());
        if (iPoint > 0)
        {
            ODataManager.AddCoin(iPoint);
        }
        ScaleFormMainMenu.GetMenu().OnUpdateWallCoin(iPoint, EIAPType.EIAPT_LIME);
    }
    /// <summary>
    /// This handler and every one after it through VideoAdComplete only log the message;
    /// DisplayAdLoaded logs only when m_eBannerType is the reward type.
    /// </summary>
    public void TapjoyConnectSuccess(string message)
    {
        Debug.Log("================Tapjoy Say:TapjoyConnectSuccess=======" + message);
    }

    public void TapjoyConnectFail(string message)
    {
        Debug.Log("================Tapjoy Say:TapjoyConnectFail=======" + message);
    }

    public void TapPointsLoaded(string message)
    {
        Debug.Log("================Tapjoy Say:TapPointsLoaded=======" + message);
    }

    public void TapPointsLoadedError(string message)
    {
        Debug.Log("================Tapjoy Say:TapPointsLoadedError=======" + message);
    }

    public void TapPointsSpent(string message)
    {
        Debug.Log("================Tapjoy Say:TapPointsSpent=======" + message);
    }

    public void TapPointsSpendError(string message)
    {
        Debug.Log("================Tapjoy Say:TapPointsSpendError=======" + message);
    }

    public void TapPointsAwarded(string message)
    {
        Debug.Log("================Tapjoy Say:TapPointsAwarded=======" + message);
    }

    public void TapPointsAwardError(string message)
    {
        Debug.Log("================Tapjoy Say:TapPointsAwardError=======" + message);
    }

    public void CurrencyEarned(string message)
    {
        Debug.Log("================Tapjoy Say:CurrencyEarned=======" + message);
    }

    public void FullScreenAdLoaded(string message)
    {
        Debug.Log("================Tapjoy Say:FullScreenAdLoaded=======" + message);
    }

    public void FullScreenAdError(string message)
    {
        Debug.Log("================Tapjoy Say:FullScreenAdError=======" + message);
    }

    public void DailyRewardAdLoaded(string message)
    {
        Debug.Log("================Tapjoy Say:DailyRewardAdLoaded=======" + message);
    }

    public void DailyRewardAdError(string message)
    {
        Debug.Log("================Tapjoy Say:DailyRewardAdError=======" + message);
    }

    public void DisplayAdLoaded(string message)
    {
        if (m_eBannerType != EBannerType.EBannerType_Reward) return;
        Debug.Log("================Tapjoy Say:DisplayAdLoaded=======" + message);
    }

    public void DisplayAdError(string message)
    {
        Debug.Log("================Tapjoy Say:DisplayAdError=======" + message);
    }

    public void VideoAdStart(string message)
    {
        Debug.Log("================Tapjoy Say:VideoAdStart=======" + message);
    }

    public void VideoAdError(string message)
    {
        Debug.Log("================Tapjoy Say:VideoAdError=======" + message);
    }

    public void VideoAdComplete(string message)
    {
        Debug.Log("================Tapjoy Say:VideoAdComplete=======" + message);
    }
    /// <summary>
    /// Shared by both walls: the Domob callbacks add to it, while ImmobViewQueryScore overwrites it
    /// with the latest score, which ImmobViewReduceScore later credits.
    /// </summary>
    protected int m_iEarned;
    private EBannerType m_eBannerType;
    protected EBannerType m_eComingFull;
    protected bool m_bLimeiWallOn;

    protected bool m_bLimeiFullReady;
    /// <summary>
    /// Set and cleared by the Immob callbacks below, matched against the adInfo strings that
    /// follow.
    /// </summary>
    protected bool m_bLimeiWallReady;
    protected bool m_bLimeiBannerReady;
    /// <summary>
    /// The Immob callbacks compare adInfo against these with exact, case-sensitive Equals. The
    /// fields are static and writable, so changing one changes which callbacks match.
    /// </summary>
    static public string Banner = "Banner";
    static public string AdWall = "AdWall";
    static public string FullScreen = "FullScreen";

    /// <summary>
    /// An adInfo matching none of the three names leaves every flag unchanged.
    /// </summary>
    public void ImmobViewDidReceivedAd(string adInfo)
    {
        Debug.Log("======================li mei has something to say!ImmobViewDidReceivedAd========================" + adInfo);
        if (adInfo.Equals(FullScreen))
        {
            m_bLimeiFullReady = true;
        }
        else if (adInfo.Equals(AdWall))
        {
            m_bLimeiWallReady = true;
        }
        else if (adInfo.Equals(Banner))
        {
            m_bLimeiBannerReady = true;
        }
    }

    public void ImmobViewDidFailReceiveError(string adInfo)
    {
        Debug.Log("======================li mei has something to say!ImmobDidFailReceiveError========================" + adInfo);
        if (adInfo.Equals(FullScreen))
        {
            m_bLimeiFullReady = false;
        }
        else if (adInfo.Equals(AdWall))
        {
            m_bLimeiWallReady = false;
        }
        else if (adInfo.Equals(Banner))
        {
            m_bLimeiBannerReady = false;
        }
    }

    public void ImmobOnDismissScreen(string adInfo)
    {
        Debug.Log("======================li mei has something to say!ImmobOnDismissScreen========================" + adInfo);
    }

    /// <summary>
    /// Reads the text before the first comma as a double and truncates it toward zero. Example:
    /// "12.7,x" stores 12 and credits nothing yet; "0,x" stores 0 and reports 0. Text that does not
    /// parse reports -1 and keeps the previous m_iEarned.
    /// </summary>
    public void ImmobViewQueryScore(string adInfo)
    {
        string[] sSplit = adInfo.Split(',');
        string sPoint = sSplit[0];
        double iPoint = 0;
        if (double.TryParse(sPoint, out iPoint))
        {
            m_iEarned = (int)iPoint;
            if (m_iEarned <= 0)
            {
                OnLimeiGetPoint(0);
            }
        }
        else
        {
            OnLimeiGetPoint(-1);
        }

        Debug.Log("======================li mei has something to say!ImmobViewQueryScore========================" + sPoint);
    }

    /// <summary>
    /// A first field of exactly 1 credits the stored m_iEarned through OnLimeiGetPoint and clears
    /// it. Any other value, including text that does not parse and so leaves the flag 0, reports -1
    /// and keeps m_iEarned for a later attempt.
    /// </summary>
    public void ImmobViewReduceScore(string adInfo)
    {
        string[] sSplit = adInfo.Split(',');
        string sSuccessFlag = sSplit[0];
        int iSuccessFlag = 0;
        int.TryParse(sSuccessFlag, out iSuccessFlag);
        if (iSuccessFlag == 1)
        {
            Debug.Log("======================li mei has something to say!========================Spend Done");
            OnLimeiGetPoint(m_iEarned);
            m_iEarned = 0;
        }
        else
        {
            Debug.Log("======================li mei has something to say!========================Spend Fail");
            OnLimeiGetPoint(-1);
        }
    }

    public void ImmobOnPresentScreen()
    {
    }
}
