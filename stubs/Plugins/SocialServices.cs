// Stand-in for the social networks (Facebook, Twitter, Sina Weibo): posts are accepted and logged; the game's page is followed on a network when the player does so outside the game (the start's "followpage" command).
using System.Collections.Generic;
using UnityEngine;

public static class SocialServices
{
    /// <summary>Every accepted post as "network: message", for tests.</summary>
    public static readonly List<string> Posts = new List<string>();

    /// <summary>The networks on which the player follows (likes) the game's page.</summary>
    public static readonly HashSet<string> Following = new HashSet<string>();

    private static readonly HashSet<string> s_pLoggedIn = new HashSet<string>();

    /// <summary>The phone's own share sheet (with the account set up on the device) exists on iPhone.</summary>
    public static bool HasShareSheet(string sNetwork)
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    /// <summary>Posts through the phone's share sheet; the player sends it.</summary>
    public static bool ShareSheetPost(string sNetwork, string sMessage)
    {
        Posts.Add(sNetwork + ": " + sMessage);
        Debug.Log("[social] " + sNetwork + " share sheet post: " + sMessage);
        return true;
    }

    /// <summary>Posts through the network's own login; logs in first when needed.</summary>
    public static bool Post(string sNetwork, string sMessage)
    {
        if (!s_pLoggedIn.Contains(sNetwork))
        {
            s_pLoggedIn.Add(sNetwork);
            Debug.Log("[social] " + sNetwork + " log-in");
        }
        Posts.Add(sNetwork + ": " + sMessage);
        Debug.Log("[social] " + sNetwork + " post: " + sMessage);
        return true;
    }

    public static bool Follows(string sNetwork)
    {
        Debug.Log("[social] " + sNetwork + " follows the page: " + (Following.Contains(sNetwork) ? "yes" : "no"));
        return Following.Contains(sNetwork);
    }

    public static void Logout(string sNetwork)
    {
        s_pLoggedIn.Remove(sNetwork);
        Debug.Log("[social] " + sNetwork + " log-out");
    }
}
