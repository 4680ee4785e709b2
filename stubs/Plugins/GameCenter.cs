// Stand-in for Game Center (sign-in, leaderboards, achievements): on iPhone it signs in a local player with no friends; it logs and keeps every report.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterScore
{
    public string PlayerID;
    public string Alias;
    public long Score;
}

public static class GameCenterService
{
    public const string LocalPlayerID = "G:local";
    public const string LocalPlayerAlias = "Player";

    public static bool IsAuthenticated;
    public static string PlayerID = string.Empty;
    public static string PlayerAlias = string.Empty;

    /// <summary>Achievement ids reported, each once.</summary>
    public static readonly List<string> ReportedAchievements = new List<string>();
    /// <summary>Scores reported, as "board=score" in order.</summary>
    public static readonly List<string> ReportedScores = new List<string>();

    /// <summary>Signs in the local player. The service exists only on iPhone.</summary>
    public static bool Authenticate()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("[gamecenter] sign-in: not available on " + Application.platform);
            return false;
        }
        IsAuthenticated = true;
        PlayerID = LocalPlayerID;
        PlayerAlias = LocalPlayerAlias;
        Debug.Log("[gamecenter] signed in " + PlayerID + " (" + PlayerAlias + ")");
        return true;
    }

    public static void ReportAchievement(string sID)
    {
        if (!IsAuthenticated || ReportedAchievements.Contains(sID))
        {
            return;
        }
        ReportedAchievements.Add(sID);
        Debug.Log("[gamecenter] achievement " + sID);
    }

    public static void ReportScore(string sBoard, long iScore)
    {
        if (!IsAuthenticated)
        {
            return;
        }
        ReportedScores.Add(sBoard + "=" + iScore);
        Debug.Log("[gamecenter] score " + sBoard + " = " + iScore);
    }

    /// <summary>The friends' scores on a board: the local player has no friends.</summary>
    public static GameCenterScore[] LoadFriendScores(string sBoard)
    {
        Debug.Log("[gamecenter] friends' scores " + sBoard + ": none");
        return new GameCenterScore[0];
    }

    /// <summary>Shows the leaderboard UI; null shows every board.</summary>
    public static void ShowLeaderboard(string sBoard)
    {
        Debug.Log("[gamecenter] show leaderboard " + (sBoard ?? "(all)"));
    }

    public static void ShowAchievements()
    {
        Debug.Log("[gamecenter] show achievements");
    }

    /// <summary>Asks for a player's photo; there is none to give.</summary>
    public static void LoadPhoto(string sPlayerID)
    {
        Debug.Log("[gamecenter] photo of " + sPlayerID + ": none");
    }
}
