/*
 * Records replays of a run and shares scores on social networks for the menu. Recording happens
 * only when ODataManager.m_iShouldReplay is 1: StartReplay sets m_bRecording, ResumeReplay and
 * StopReplay act only while it is set, and StopReplay publishes through m_bHasReplay whether a
 * replay is ready. The sharing calls build a message in the menu language, map the ESocialType to
 * a network name and hand the outcome to the menu's ShareResoult.
 */
using UnityEngine;
using System.Globalization;

// 社交分享与游戏录像。
public class OSocialManager
{
    /// <summary>
    /// A recorded run has finished and can be shown.
    /// </summary>
    public bool m_bHasReplay = false;
    // 正在录像。
    protected bool m_bRecording = false;

    public OSocialManager()
    {
    }

    // 初始化。
    public void Initial(EGameMode eMode)
    {
        m_bHasReplay = false;
        m_bRecording = false;
    }

    /// <summary>
    /// Records the run when the replay setting is on.
    /// </summary>
    public void StartReplay()
    {
        if (ODataManager.m_iShouldReplay != 1)
        {
            // With the setting off, m_bRecording stays false, so later Stop and Resume calls do
            // nothing.
            return;
        }
        ReplayRecorder.StartRecording();
        m_bRecording = true;
    }

    public void StopReplay()
    {
        if (!m_bRecording)
        {
            return;
        }
        // Cleared before stopping, so a second StopReplay returns at the guard above.
        m_bRecording = false;
        ReplayRecorder.StopRecording();
        // Read only after the recorder has stopped, so it reflects the finished run.
        m_bHasReplay = ReplayRecorder.HasReplay;
    }

    public void ResumeReplay()
    {
        if (m_bRecording)
        {
            ReplayRecorder.Resume();
        }
    }

    public void ShowReplay()
    {
        ReplayRecorder.PlayLastRecording();
    }

    // 录像信息：模式（0 普通，1 主公，2 联网）和分数。
    public void SetMeta(int iMode, int iScore)
    {
        // Uses the same gate as StartReplay, so metadata is only attached when a recording could
        // have started.
        if (ODataManager.m_iShouldReplay != 1)
        {
            return;
        }
        ReplayRecorder.SetMetadata("mode", iMode.ToString(CultureInfo.InvariantCulture));
        ReplayRecorder.SetMetadata("score", iScore.ToString(CultureInfo.InvariantCulture));
    }

    // 系统自带的分享（iPhone 上有）。
    public bool CanFBSend()
    {
        // Each Can method only checks whether the system share sheet exists for that network; the
        // Simple methods then post through it.
        return SocialServices.HasShareSheet(GetNetworkName(ESocialType.EST_Facebook));
    }

    public void SimpleFacebookSend()
    {
        TellShareResult(SocialServices.ShareSheetPost(GetNetworkName(ESocialType.EST_Facebook), GetScoreMessage()));
    }

    public bool CanTweet()
    {
        return SocialServices.HasShareSheet(GetNetworkName(ESocialType.EST_Twitter));
    }

    public void SimpleUserTwitter()
    {
        TellShareResult(SocialServices.ShareSheetPost(GetNetworkName(ESocialType.EST_Twitter), GetScoreMessage()));
    }

    public bool CanSina()
    {
        return SocialServices.HasShareSheet(GetNetworkName(ESocialType.EST_Sina));
    }

    public void SimpleSina()
    {
        TellShareResult(SocialServices.ShareSheetPost(GetNetworkName(ESocialType.EST_Sina), GetScoreMessage()));
    }

    // 登录网络后发送分数。
    public void PostScoreTo(ESocialType eType)
    {
        PostTo(eType, GetScoreMessage());
    }

    // 一百万金币任务奖励。
    public void Post1MTo(ESocialType eType)
    {
        // The text follows the menu language, like GetScoreMessage.
        string sMessage = IsChinese() ? "我完成了全部任务，赢得了1000000金币！" : "I finished every mission and won 1,000,000 coins!";
        PostTo(eType, sMessage);
    }

    public void LogoutFacebook()
    {
        SocialServices.Logout(GetNetworkName(ESocialType.EST_Facebook));
    }

    public void LogoutTwitter()
    {
        SocialServices.Logout(GetNetworkName(ESocialType.EST_Twitter));
    }

    public void LogoutSina()
    {
        SocialServices.Logout(GetNetworkName(ESocialType.EST_Sina));
    }

    // 登录该网络并发送；菜单的 logout / follow 用的是这个网络。
    protected static void PostTo(ESocialType eType, string sMessage)
    {
        ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
        if (pMenu != null)
        {
            // Set before posting, so the menu's later logout or follow acts on this same network.
            pMenu.m_eSocialType = eType;
        }
        // Post signs in to the network and sends the message, while the Simple methods use the
        // share sheet; both report to the menu the same way.
        TellShareResult(SocialServices.Post(GetNetworkName(eType), sMessage));
    }

    protected static void TellShareResult(bool bDone)
    {
        ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
        if (pMenu != null)
        {
            pMenu.ShareResoult(bDone);
        }
    }

    // 当前分数。
    protected static string GetScoreMessage()
    {
        int iScore = StaticInfo.m_pGame != null ? StaticInfo.m_pGame.m_iLastScore : 0;
        string sScore = iScore.ToString(CultureInfo.InvariantCulture);
        if (IsChinese())
        {
            return "我得了" + sScore + "分，你能超过我吗？";
        }
        return "I scored " + sScore + " points. Can you beat me?";
    }

    protected static bool IsChinese()
    {
        return ODataManager.m_iLaunguage == (int)EUILaunguage.EUIL_Chinese;
    }

    protected static string GetNetworkName(ESocialType eType)
    {
        switch (eType)
        {
            case ESocialType.EST_Twitter:
                return "twitter";
            case ESocialType.EST_Sina:
                return "sina";
            // Any type other than Twitter and Sina maps to "facebook"; these are the same network
            // strings that OIAPManager passes to SocialServices.Follows.
            default:
                return "facebook";
        }
    }
}
