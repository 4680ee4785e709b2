/*
 * Keeps the local player's identity, the achievement flags and friends' scores, and mirrors them
 * to Game Center once signed in. Initial must run first: it loads the flags and the saved name
 * fields, uses the device id as the player id, then tries LogIn. A successful LogIn swaps in the
 * Game Center id and alias, reports every stored flag and loads the three friend score lists.
 * While signed out, achievements are only stored, and leaderboard scores are dropped until
 * SyncLeaderBoards sends the best results again.
 */
using UnityEngine;

// GameCenter 管理器：成就、排行榜、本地玩家。
public class OGameCenterManager
{
    public bool m_bGameCenterConnected = false;
    /// <summary>
    /// One flag per EArchievmentsType: already reported. Kept in PlayerPrefs.
    /// </summary>
    public bool[] m_bSRArchievements;
    // 好友成绩（普通、主公、联网）。
    public SUserScore[] m_sUserScores = new SUserScore[0];
    public SUserScore[] m_sUserScoresMaster = new SUserScore[0];
    public SUserScore[] m_sUserScoresMultiplayer = new SUserScore[0];
    /// <summary>
    /// Local player: the Game Center player once signed in, else the device id and the saved name.
    /// </summary>
    public string m_sMyID = string.Empty;
    public string m_sLocalUserName = string.Empty;
    /// <summary>
    /// Device id, used with the rank web service.
    /// </summary>
    public string m_sUserID = string.Empty;
    // Android 的名字对话框（名字按 URL 转义保存）。
    public string m_sUserName = string.Empty;
    public string m_sUserEmail = string.Empty;
    public bool m_bNameSet = false;

    const string DEFAULT_NAME = "Player";

    public OGameCenterManager()
    {
    }

    // 初始化。
    public void Initial(EGameMode eMode)
    {
        // One slot per EArchievmentsType value; until this runs the array is null, so LogIn,
        // ReportArchivement and SaveArchievement must not be called before Initial.
        m_bSRArchievements = new bool[(int)EArchievmentsType.EAT_Max];
        for (int i = 0; i < m_bSRArchievements.Length; ++i)
        {
            m_bSRArchievements[i] = PlayerPrefs.GetInt(ArchievementKey(i), 0) == 1;
        }

        // The name is stored URL-escaped; GetSavedName only uses it when the nameset flag read
        // below is 1.
        m_sUserName = PlayerPrefs.GetString("user_player_name", string.Empty);
        m_sUserEmail = PlayerPrefs.GetString("user_player_email", string.Empty);
        m_bNameSet = PlayerPrefs.GetInt("user_player_nameset", 0) == 1;

        m_sUserID = StaticInfo.Identifier();
        m_sMyID = m_sUserID;
        m_sLocalUserName = GetSavedName();
        // Cleared so the LogIn call below really tries to authenticate.
        m_bGameCenterConnected = false;

        LogIn();
    }

    public void OnTick(float fDeltaTime)
    {
    }

    public void LogIn()
    {
        // Stops a second sign-in from authenticating and re-reporting every achievement again.
        if (m_bGameCenterConnected)
        {
            return;
        }
        // On failure the device id and saved name stay in place, and LogIn can be tried again
        // later.
        if (!GameCenterService.Authenticate())
        {
            return;
        }
        m_bGameCenterConnected = true;
        m_sMyID = GameCenterService.PlayerID;
        m_sLocalUserName = GameCenterService.PlayerAlias;

        // 补报未登录时得到的成就。
        for (int i = 0; i < m_bSRArchievements.Length; ++i)
        {
            // Achievements earned while signed out were only stored; each set flag is sent here by
            // its enum name.
            if (m_bSRArchievements[i])
            {
                GameCenterService.ReportAchievement(((EArchievmentsType)i).ToString());
            }
        }
        LoadFriendScores();
    }

    /// <summary>
    /// Each achievement once: marks it, tells Game Center when signed in and the menu when it exists.
    /// </summary>
    public void ReportArchivement(EArchievmentsType eType)
    {
        int iIndex = (int)eType;
        // Out-of-range types and flags already set return at once, so a second report of the same
        // achievement neither reaches Game Center nor shows on the menu again.
        if (iIndex < 0 || iIndex >= m_bSRArchievements.Length || m_bSRArchievements[iIndex])
        {
            return;
        }
        m_bSRArchievements[iIndex] = true;
        // Written at once so the flag survives a restart, and LogIn can send it after a later
        // sign-in.
        PlayerPrefs.SetInt(ArchievementKey(iIndex), 1);
        if (m_bGameCenterConnected)
        {
            GameCenterService.ReportAchievement(eType.ToString());
        }
        ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
        if (pMenu != null)
        {
            pMenu.OnAchievement(eType);
        }
    }

    public void SaveArchievement()
    {
        for (int i = 0; i < m_bSRArchievements.Length; ++i)
        {
            // Every flag is already written as it is set, so this mostly rewrites them and forces
            // PlayerPrefs.Save to flush them.
            PlayerPrefs.SetInt(ArchievementKey(i), m_bSRArchievements[i] ? 1 : 0);
        }
        PlayerPrefs.Save();
    }

    public void ReportLeaderboard(ELeaderBoard eBoard, int iScore)
    {
        // Scores are not queued while signed out; SyncLeaderBoards re-sends the bests after the
        // next sign-in.
        if (m_bGameCenterConnected)
        {
            GameCenterService.ReportScore(eBoard.ToString(), iScore);
        }
    }

    public void ShowLeaderBoard()
    {
        GameCenterService.ShowLeaderboard(null);
    }

    public void ShowLeaderBoardWithType(ELeaderBoard eBoard)
    {
        GameCenterService.ShowLeaderboard(eBoard.ToString());
    }

    public void ShowAchievments()
    {
        GameCenterService.ShowAchievements();
    }

    /// <summary>
    /// After a name change: takes the new name (when not signed in) and sends the best results again.
    /// </summary>
    public void SyncLeaderBoards()
    {
        // GetSavedName reads the m_sUserName and m_bNameSet fields, not PlayerPrefs, so the caller
        // must update those fields before calling this.
        if (!m_bGameCenterConnected)
        {
            m_sLocalUserName = GetSavedName();
            return;
        }
        // Re-sends the five stored bests from ODataManager, then refreshes the friend lists below.
        ReportLeaderboard(ELeaderBoard.ELB_bestscore, ODataManager.m_iBestScore);
        ReportLeaderboard(ELeaderBoard.ELB_most_coins, ODataManager.m_iCoinOneRun);
        ReportLeaderboard(ELeaderBoard.ELB_survival_mode, ODataManager.m_iMasterBestScore);
        ReportLeaderboard(ELeaderBoard.ELB_bestscore_multi, ODataManager.m_iMaxScoreNetwork);
        ReportLeaderboard(ELeaderBoard.ELB_win, ODataManager.m_iWinNumber);
        LoadFriendScores();
    }

    // 联网胜利：胜场数排行榜（调用前胜场已加一）。
    public void NetworkWin()
    {
        ReportLeaderboard(ELeaderBoard.ELB_win, ODataManager.m_iWinNumber);
    }

    public void GetPlayerPhoto(string sUserID)
    {
        // Photos only load when signed in and an id is given; otherwise nothing happens.
        if (m_bGameCenterConnected && !string.IsNullOrEmpty(sUserID))
        {
            GameCenterService.LoadPhoto(sUserID);
        }
    }

    protected void LoadFriendScores()
    {
        // Each call replaces all three arrays with fresh lists rather than merging them.
        m_sUserScores = ToUserScores(GameCenterService.LoadFriendScores(ELeaderBoard.ELB_bestscore.ToString()));
        m_sUserScoresMaster = ToUserScores(GameCenterService.LoadFriendScores(ELeaderBoard.ELB_survival_mode.ToString()));
        m_sUserScoresMultiplayer = ToUserScores(GameCenterService.LoadFriendScores(ELeaderBoard.ELB_bestscore_multi.ToString()));
    }

    protected static SUserScore[] ToUserScores(GameCenterScore[] pScores)
    {
        // The result keeps the length and order of pScores, so an empty reply gives an empty
        // array.
        SUserScore[] sScores = new SUserScore[pScores.Length];
        for (int i = 0; i < pScores.Length; ++i)
        {
            sScores[i] = new SUserScore(0);
            sScores[i].m_sUserID = pScores[i].PlayerID;
            sScores[i].m_sUserName = pScores[i].Alias;
            sScores[i].m_iUserScore = pScores[i].Score;
        }
        return sScores;
    }

    // 保存的名字（URL 转义过），没有时用默认名。
    protected string GetSavedName()
    {
        if (m_bNameSet && !string.IsNullOrEmpty(m_sUserName))
        {
            // For example, a saved "Ann%20B" with the flag set gives "Ann B".
            return WWW.UnEscapeURL(m_sUserName);
        }
        return DEFAULT_NAME;
    }

    protected static string ArchievementKey(int iIndex)
    {
        // Invariant culture keeps the key stable: index 3 always gives "archievement_3", the key
        // Initial reads back.
        return "archievement_" + iIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
