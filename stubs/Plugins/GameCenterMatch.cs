// Stand-in for Game Center real-time matchmaking (iPhone): no other player is ever found.
using System;

public static class GameCenterMatch
{
    /// <summary>Looks for a two-player match; the stand-in finds none and returns false.</summary>
    public static bool FindMatch(int iMinPlayers, int iMaxPlayers)
    {
        Console.WriteLine("[gamecenter] matchmaking for " + iMinPlayers + "-" + iMaxPlayers + " players: no match found");
        return false;
    }
}
