// Stand-in for the native iPhone/Android bridges to analytics (Flurry), ads and offer walls (Chartboost, Domob, tracking) and Sina Weibo: those services are not here; each call is logged, and the walls answer as a service with nothing to give.
using System;
using System.Collections.Generic;
using System.Globalization;

/// Full-screen ad placements.
public enum EChartboostPos
{
	ECP_MainEnter,
	ECP_ShopEnter,
	ECP_PauseEnter,
	ECP_LevelComplete
}

/// Analytics: each event is printed as "[flurry] Method(args)" and kept in Events.
public static class Jumpmaster_Flurry
{
	private const int MAX_EVENTS = 200;

	/// The last events, "Method(args)" (oldest first); tests read and clear it.
	public static List<string> Events = new List<string>();

	private static void Log(string sMethod, params object[] pArgs)
	{
		string[] sArgs = new string[pArgs.Length];
		for (int i = 0; i < pArgs.Length; i++)
			sArgs[i] = Convert.ToString(pArgs[i], CultureInfo.InvariantCulture);
		string sEvent = sMethod + "(" + string.Join(", ", sArgs) + ")";
		Events.Add(sEvent);
		if (Events.Count > MAX_EVENTS)
			Events.RemoveAt(0);
		Console.WriteLine("[flurry] " + sEvent);
	}

	public static void Jumpmaster_TakeOff(string sApiKey, string sSecret)
	{
		Log("Jumpmaster_TakeOff", sApiKey, sSecret);
	}

	public static void Jumpmaster_SetUser(string sUser)
	{
		Log("Jumpmaster_SetUser", sUser);
	}

	public static void Jumpmaster_LogStartGame(int iMode)
	{
		Log("Jumpmaster_LogStartGame", iMode);
	}

	public static void Jumpmaster_LogNormalGame(string sScore, string sBombFire, string sBombIce, string sBombFlash, string sBombPoison, string sBombMag, string sBombConfuse, string sBombStun, string sSuperNature, string sParadise, string sDieWay, string sCoin, string sCoinTotal, string sTime, string sDistance, string sMultiply)
	{
		Log("Jumpmaster_LogNormalGame", sScore, sBombFire, sBombIce, sBombFlash, sBombPoison, sBombMag, sBombConfuse, sBombStun, sSuperNature, sParadise, sDieWay, sCoin, sCoinTotal, sTime, sDistance, sMultiply);
	}

	public static void Jumpmaster_LogMasterGame(string sScore, string sDieWay, string sCoin, string sCoinTotal, string sTime, string sDistance, string sMultiply)
	{
		Log("Jumpmaster_LogMasterGame", sScore, sDieWay, sCoin, sCoinTotal, sTime, sDistance, sMultiply);
	}

	public static void Jumpmaster_LogNetworkGame(string sScore, string sBombFire, string sBombIce, string sBombFlash, string sBombPoison, string sBombMag, string sBombConfuse, string sBombStun, string sSuperNature, string sParadise, string sDieWay, string sCoin, string sCoinTotal, string sTime, string sDistance, string sMultiply, string sServer)
	{
		Log("Jumpmaster_LogNetworkGame", sScore, sBombFire, sBombIce, sBombFlash, sBombPoison, sBombMag, sBombConfuse, sBombStun, sSuperNature, sParadise, sDieWay, sCoin, sCoinTotal, sTime, sDistance, sMultiply, sServer);
	}

	public static void Jumpmaster_LogShop(string sMoney, string sMoneySpend, string sItemName, string sGrade)
	{
		Log("Jumpmaster_LogShop", sMoney, sMoneySpend, sItemName, sGrade);
	}

	public static void Jumpmaster_LogUnlockResearch(string sResearch)
	{
		Log("Jumpmaster_LogUnlockResearch", sResearch);
	}

	public static void Jumpmaster_LuckBox(string sResult)
	{
		Log("Jumpmaster_LuckBox", sResult);
	}

	public static void Jumpmaster_Reward(string sReward)
	{
		Log("Jumpmaster_Reward", sReward);
	}

	public static void Jumpmaster_LogUnityError(string sLog, string sStackTrace)
	{
		Log("Jumpmaster_LogUnityError", sLog, sStackTrace);
	}
}

/// Ads: full-screen ads have nothing to show; the Domob offer wall opens empty and gives no points.
public static class Jumpmaster_Chartboost
{
	public delegate void EventDomobWallResult(bool bDone);
	public delegate void EventDomobWallCoin(int iPoint);

	/// Set by the game: the wall was shown and closed (true) or could not be shown (false).
	public static EventDomobWallResult _DomobWallResult;
	/// Set by the game: points earned on the wall (0 = none, see ALocalNotificationAndNews.OnDomobSpendPoint).
	public static EventDomobWallCoin _DomobWallCoin;

	public static void JM_InitialDomob(string sPublisherID1, string sPublisherID2, string sPlacementID1, string sPlacementID2, int iTest)
	{
		Console.WriteLine("[ads] Domob initialised (test " + iTest.ToString(CultureInfo.InvariantCulture) + ")");
	}

	public static void JM_HideDomobBanner()
	{
		Console.WriteLine("[ads] Domob banner hidden");
	}

	public static void JM_InitialTrack(string sAppKey, string sChannelID)
	{
		Console.WriteLine("[ads] tracking initialised (channel " + sChannelID + ")");
	}

	public static void Jumpmaster_ShowChartboost(EChartboostPos ePos)
	{
		Console.WriteLine("[ads] full-screen ad at " + ePos + ": none to show");
	}

	/// Opens the offer wall: it has no offers, is closed again, and reports that it was shown.
	public static void JM_ShowDomobWall()
	{
		Console.WriteLine("[ads] Domob offer wall opened and closed: no offers");
		if (_DomobWallResult != null)
			_DomobWallResult(true);
	}

	/// Collects the points earned on the wall: there are none (0).
	public static void JM_DomobSpendPoint()
	{
		Console.WriteLine("[ads] Domob wall points: 0");
		if (_DomobWallCoin != null)
			_DomobWallCoin(0);
	}
}

/// Sina Weibo: only initialised by the game.
public static class Jumpmaster_Sina
{
	public static void Jumpmaster_IntialSina(string sAppKey, string sAppSecret, string sRedirectUrl)
	{
		Console.WriteLine("[sina] initialised (redirect " + sRedirectUrl + ")");
	}
}
