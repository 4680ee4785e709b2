/*
 * Collects per-round statistics in a value struct and forwards them as invariant-culture strings
 * to one of three logging calls chosen by round kind. A separate call logs shop purchases. A
 * round's record is cleared with SOneGame.Reset, filled by the game, then passed by value to
 * CommitGameData.
 */
using UnityEngine;

/// <summary>
/// A value type, so CommitGameData receives a copy and nothing it does reaches the caller's
/// variable.
/// </summary>
public struct SOneGame
{
    /// <summary>
    /// Per-round use counts for each grenade kind; only the normal and network logs send them.
    /// </summary>
    public int m_iBombFire;
    public int m_iBombIce;
    public int m_iBombFlash;
    public int m_iBombPoison;
    public int m_iBombStun;
    public int m_iBombConfuse;
    public int m_iBombFMag;
    public int m_iSuperNature;
    public int m_iParadise;
    /// <summary>
    /// Text describing how the round ended, passed unchanged to every round log.
    /// </summary>
    public string m_sDieWay;
    public int m_iScore;
    public int m_iCoin;
    public int m_iCoinTotal;
    /// <summary>
    /// Selects the log call: 0 normal, 1 master, 2 network; any other value logs nothing.
    /// </summary>
    public int m_iMaster;
    public int m_iTime;
    public int m_iDistance;
    public int m_iMultiply;
    
    /// <summary>
    /// Returns every counter to 0, the death text to an empty string and the multiplier to 1. As a
    /// struct method, it changes only the variable it is called on.
    /// </summary>
    public void Reset()
    {
        m_iBombFire = 0;
        m_iBombIce = 0;
        m_iBombFlash = 0;
        m_iBombPoison = 0;
        m_iBombStun = 0;
        m_iBombConfuse = 0;
        m_iBombFMag = 0;
        m_iSuperNature = 0;
        m_iParadise = 0;
        m_sDieWay = string.Empty;
        m_iScore = 0;
        m_iCoin = 0;
        m_iCoinTotal = 0;
        m_iTime = 0;
        m_iDistance = 0;
        // The multiplier resets to 1 rather than 0, unlike the other counters.
        m_iMultiply = 1;
        m_iMaster = 0;
    }
}

public class OOnlineStaticsMananger
{
    protected string m_sCommitGameURL = string.Empty;
    protected string m_sCommitBuyURL = string.Empty;
    
    public OOnlineStaticsMananger()
    {
    }
    
    /// <summary>
    /// Takes the game mode like the other managers' Initial methods, but does no setup.
    /// </summary>
    public void Initial(EGameMode eMode)
    {
    }
    
    /// <summary>
    /// Invariant culture keeps the logged number text independent of the device's culture settings.
    /// </summary>
    public void CommitGameData(SOneGame game)
    {
        if (game.m_iMaster == 0)
        {
            // The argument order puts FMag before Confuse and Stun, unlike the field order; it
            // must keep matching the call's parameter list.
            Jumpmaster_Flurry.Jumpmaster_LogNormalGame(
                game.m_iScore.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombFire.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombIce.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombFlash.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombPoison.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombFMag.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombConfuse.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombStun.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iSuperNature.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iParadise.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_sDieWay,
                game.m_iCoin.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iCoinTotal.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iTime.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iDistance.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iMultiply.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        else if (game.m_iMaster == 1)
        {
            // Master rounds send only score, death text, coins, time, distance and multiplier,
            // with no grenade counts.
            Jumpmaster_Flurry.Jumpmaster_LogMasterGame(
                game.m_iScore.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_sDieWay,
                game.m_iCoin.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iCoinTotal.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iTime.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iDistance.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iMultiply.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        else if (game.m_iMaster == 2)
        {
            // Network rounds append one more value: "0" when the current server is Game Center,
            // otherwise "1".
            Jumpmaster_Flurry.Jumpmaster_LogNetworkGame(
                game.m_iScore.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombFire.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombIce.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombFlash.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombPoison.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombFMag.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombConfuse.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iBombStun.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iSuperNature.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iParadise.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_sDieWay,
                game.m_iCoin.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iCoinTotal.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iTime.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iDistance.ToString(System.Globalization.CultureInfo.InvariantCulture),
                game.m_iMultiply.ToString(System.Globalization.CultureInfo.InvariantCulture),
                (StaticInfo.m_pNetwork.m_eCurrentServer == EServerChoose.ESC_Gamecenter ? "0" : "1"));
        }
    }
    
    public void CommitBuyData(SOneBuy buy)
    {
        // Logs a purchase as money, money spent, item name and grade, with the numbers in
        // invariant culture.
        Jumpmaster_Flurry.Jumpmaster_LogShop(
            buy.m_iMoney.ToString(System.Globalization.CultureInfo.InvariantCulture),
            buy.m_iMoneySpend.ToString(System.Globalization.CultureInfo.InvariantCulture),
            buy.m_sBoughtIitemName,
            buy.m_iGrade.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
