using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Global registry: AInitializer.Start fills one reference per manager (ALocalNotificationAndNews
/// registers itself), plus small helpers for ids, URLs, XML replies and the Base64 saved values.
/// </summary>
public static class StaticInfo
{
	// ----Managers----
	public static OGameManager m_pGame;
	public static OPropManager m_pPropManager;
	public static ASoundManager m_pSound;
	public static OGameCenterManager m_pGameCenter;
	public static ANetworkObj m_pNetwork;
	public static OMissionManager m_pMission;
	public static OInputManager m_pInput;
	public static OCollectionManager m_pCollect;
	public static OCameraManager m_pCamera;
	public static OSocialManager m_pSocial;
	public static OIAPManager m_pIAPManager;
	public static OWeatherMananger m_pWeather;
	public static ALocalNotificationAndNews m_pNews;
	public static OCanvasManger m_pCanvas;
	public static OOnlineStaticsMananger m_pOnlineStatics;
	public static AGUIEvents m_pNGUI;
	public static AndroidWarper m_pAndroid;

	// Mode used when the editor did not set one on AInitializer.
	public static EGameMode m_eMode = EGameMode.EGM_SinglePlayer;

	/// <summary>
	/// The device id: the one the activation service handed out (AInitializer.UnregisterMe keeps it
	/// in PlayerPrefs "unity3d_string") or else the engine's device id. It seeds the activation
	/// state, the activation uid and the reward server's device=.
	/// </summary>
	public static string Identifier()
	{
		string sID = PlayerPrefs.GetString("unity3d_string", string.Empty);
		if (!string.IsNullOrEmpty(sID))
		{
			return sID;
		}
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static string EscapeURL(string s)
	{
		return WWW.EscapeURL(s);
	}

	/// <summary>
	/// Inner text of every &lt;sTag&gt;...&lt;/sTag&gt; in order. The text may be a fragment (the rank
	/// reply is split in two at "&lt;/sep&gt;"), so it is scanned rather than parsed. Never null.
	/// </summary>
	public static string[] XmlReader(string sXml, string sTag)
	{
		List<string> pResult = new List<string>();
		if (string.IsNullOrEmpty(sXml) || string.IsNullOrEmpty(sTag))
		{
			return pResult.ToArray();
		}
		string sTagName = Regex.Escape(sTag);
		Regex pRegex = new Regex("<" + sTagName + "(?:\\s[^>]*)?>(.*?)</" + sTagName + "\\s*>", RegexOptions.Singleline);
		foreach (Match pMatch in pRegex.Matches(sXml))
		{
			pResult.Add(XmlText(pMatch.Groups[1].Value));
		}
		return pResult.ToArray();
	}

	// CDATA is taken as it is; elsewhere the five XML entities are decoded.
	private static string XmlText(string sInner)
	{
		string sText = sInner.Trim();
		if (sText.StartsWith("<![CDATA[", StringComparison.Ordinal) && sText.EndsWith("]]>", StringComparison.Ordinal))
		{
			return sText.Substring(9, sText.Length - 12);
		}
		return sText.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
	}

	/// <summary>Opens a web or store page in the browser.</summary>
	public static void ShowURL(string sUrl)
	{
		Application.OpenURL(sUrl);
	}

	public static string GetBase64FromData(byte[] data)
	{
		return Convert.ToBase64String(data);
	}

	/// <summary>
	/// Every caller reads an int from the first four bytes, so an empty or broken value reads as 0.
	/// </summary>
	public static byte[] DecodeBase64(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return new byte[4];
		}
		try
		{
			return Convert.FromBase64String(s);
		}
		catch (FormatException)
		{
			return new byte[4];
		}
	}

	/// <summary>
	/// True once the activation is sent or done (AInitializer reports "2" for both).
	/// </summary>
	public static bool IsActived()
	{
		return AInitializer.GetActivateResoult() == "2";
	}
}
