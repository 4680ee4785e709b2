/*
 * Holds the player's persistent stats and settings as static fields and mirrors them to
 * PlayerPrefs keys. Load reads each key with a default, clamps some settings into range and
 * increments the launch count; Save writes the same fields back and flushes. Coins and stars are
 * kept as Base64 text of their four BitConverter bytes rather than as plain ints, so every Get
 * decodes and every Set re-encodes. Add and Sub are read-modify-write operations built on those
 * accessors. SUserScore, SPhoto and SSendingScore are plain data holders for scores and player
 * photos.
 */
using UnityEngine;

public struct SUserScore
{
	public string m_sUserName;
	public string m_sUserID;
	public long m_iUserScore;
	public bool m_bShowed;
	
	/// <summary>
	/// iNotUsed is never read. The constructor starts both strings as string.Empty instead of the
	/// null that default(SUserScore) gives.
	/// </summary>
	public SUserScore(int iNotUsed)
	{
		m_sUserName = string.Empty;
		m_sUserID = string.Empty;
		m_iUserScore = 0;
		m_bShowed = false;
	}
}
public struct SPhoto
{
	public string m_sUserID;
	public string m_sImgPath;
	public Texture2D m_pPhoto;
	
	/// <summary>
	/// Starts with an empty path and no texture; SetPath and SetTexture fill them in later.
	/// </summary>
	public SPhoto(string sPlayerID)
	{
		m_sUserID = sPlayerID;
		m_sImgPath = string.Empty;
		m_pPhoto = null;
	}
	
	/// <summary>
	/// SPhoto is a struct, so calling this on a copy, such as a value read out of a list, leaves
	/// the stored original unchanged.
	/// </summary>
	public void SetPath(string sPath)
	{
		m_sImgPath = sPath;
	}
	
	public void SetTexture(Texture2D pTexture2D)
	{
		m_pPhoto = pTexture2D;
	}
}

public class SSendingScore
{
	public int m_iScore;
	public string m_sSendingBoard;
}

public class ODataManager  {

	public static bool m_bNewHighScore = false;
	public static bool m_bIsSmallDevice = true;
	/// <summary>
	/// Filled from StaticInfo.Identifier during Load.
	/// </summary>
	public static string m_sKey = string.Empty;
	public static int m_iUseHD = 0;
	/// <summary>
	/// Declared as long, so it is saved as a string, because PlayerPrefs has no long getter or
	/// setter.
	/// </summary>
	public static long m_iLastReadNews = 0;
	public static int m_iLaunchTimes = 0;
	public static int m_iBestScore = 0;
	public static int m_iTotalScore = 0;
	public static int m_iLastScore = 0;
	public static int m_iTotalCoin = 0;
	public static int m_iPlaySecond = 0;
	public static int m_iJumpTime = 0;
	public static int m_iTotalBirdEat = 0;
	public static int m_iTotalFirstAid = 0;
	public static int m_iMasterBestScore = 0;
	public static int m_iCoinOneRun = 0;
	public static int m_iTotalCoinCost = 0;
	public static int m_iMasJumpSecond = 0;
	public static int m_iWinNumber = 0;
	public static int m_iLoseNumber = 0;
	public static int m_iDrawNumber = 0;
	public static int m_iDisconnetNumber = 0;
	public static int m_iRowWin = 0;
	public static int m_iRowLose = 0;
	public static int m_iRowDraw = 0;
	public static int m_iRowDisconnet = 0;
	public static int m_iMaxScoreNetwork = 0;
	public static int m_iItemUse = 0;
	public static int m_iGrenadeUse = 0;
	public static int m_iSencondUse = 0;
	public static int m_iSuperPowerUSe = 0;
	public static int m_iWarPlaneUse = 0;
	public static int m_iBigMagnetUse = 0;
	public static int m_iStarsNumber = 0;
	public static int m_iUseJoyStick = 0;
	public static float m_fGravitySensitive = 0.0f;
	public static float m_fGravityZeroX = 0.0f;
	public static float m_fGravityZeroY = 0.0f;
	public static float m_fGravityZeroZ = 0.0f;
	public static bool m_bSupperSD = false;
	public static int m_iSoundOn = 1;
	public static int m_iMusicOn = 1;
	public static int m_iAdsState = 1;
	public static int m_iShouldReplay = 0;
	public static int m_iLaunguage = 0;

    /// <summary>
    /// Coin and star totals stored as Base64 text of four bytes. Read and write them only through
    /// GetCoin/SetCoin and GetStar/SetStar.
    /// </summary>
    private static string m_sCoin = string.Empty;
    private static string m_sStar = string.Empty;

	public static void Initail(EGameMode eMode)
    {
		Load ();
	}
	
	public static void Load()
    {
		m_bIsSmallDevice = true;
		
		m_bIsSmallDevice = true;

		m_sKey = StaticInfo.Identifier ();
        {
			// Debug score multiplier with a default of 1, clamped to 1..30: a stored 50 becomes 30
			// and a stored 0 becomes 1. Only SaveDebug writes it back.
			ConstantValues.m_iPlayerMutiplayer = PlayerPrefs.GetInt("debug_mutiply", 1);
			ConstantValues.m_iPlayerMutiplayer = Mathf.Clamp(ConstantValues.m_iPlayerMutiplayer, 1, 30);
		}

		
		// Read as text because the value is a long. If parsing fails, TryParse leaves
		// m_iLastReadNews at 0.
		string sLastReadNews = PlayerPrefs.GetString ("player_lastreadnews","0");
		m_iLastReadNews = 0;
		long.TryParse(sLastReadNews,out m_iLastReadNews);
		
		// Each Load counts as one launch: a stored 4 becomes 5 and is set back right away,
		// reaching disk on the next PlayerPrefs.Save.
		m_iLaunchTimes = PlayerPrefs.GetInt("player_launchtime",0);
		m_iLaunchTimes++;
		PlayerPrefs.SetInt("player_launchtime",m_iLaunchTimes);
		m_iBestScore = PlayerPrefs.GetInt("player_bestscore",0);
		m_iTotalScore = PlayerPrefs.GetInt("player_totalscore",0);
		// Goes through SetCoin so the coin total is encoded before Save or GetCoin reads it.
		SetCoin( PlayerPrefs.GetInt("player_currentcoin",0));
		m_iLastScore = PlayerPrefs.GetInt("player_lastscore",0);
		m_iTotalCoin = PlayerPrefs.GetInt("player_totalcoin",0);
		m_iPlaySecond = PlayerPrefs.GetInt("player_totalsecond",0);
		m_iJumpTime = PlayerPrefs.GetInt ("player_totaltime", 0);
		m_iTotalBirdEat = PlayerPrefs.GetInt ("player_totalbird", 0);
		m_iTotalFirstAid = PlayerPrefs.GetInt ("player_totalfirstaid", 0);
		m_iMasterBestScore = PlayerPrefs.GetInt ("player_masterbestscore", 0);
		m_iCoinOneRun = PlayerPrefs.GetInt ("player_coinonerun", 0);
		m_iTotalCoinCost = PlayerPrefs.GetInt ("player_coincost", 0);
		m_iMasJumpSecond = PlayerPrefs.GetInt ("player_maxjumpsecond", 0);
		m_iWinNumber = PlayerPrefs.GetInt ("newwork_win", 0);
		m_iLoseNumber = PlayerPrefs.GetInt ("newwork_lose", 0);
		m_iDrawNumber = PlayerPrefs.GetInt ("newwork_draw", 0);
		m_iDisconnetNumber = PlayerPrefs.GetInt ("newwork_disconnet", 0);
		m_iRowWin = PlayerPrefs.GetInt ("newwork_rwin", 0);
		m_iRowLose = PlayerPrefs.GetInt ("newwork_rlose", 0);
		m_iRowDraw = PlayerPrefs.GetInt ("newwork_rdraw", 0);
		m_iRowDisconnet = PlayerPrefs.GetInt ("newwork_rdisconnet", 0);
		m_iMaxScoreNetwork = PlayerPrefs.GetInt ("newwork_maxscore", 0);
		m_iItemUse = PlayerPrefs.GetInt ("prop_itemuse", 0);
		m_iGrenadeUse = PlayerPrefs.GetInt ("prop_grenadeuse", 0);
		m_iSencondUse = PlayerPrefs.GetInt ("prop_seconduse", 0);
		m_iSuperPowerUSe = PlayerPrefs.GetInt ("prop_superpoweruse", 0);
		m_iWarPlaneUse = PlayerPrefs.GetInt ("prop_warplaneuse", 0);
		m_iBigMagnetUse = PlayerPrefs.GetInt ("prop_bigmagnetuse", 0);

		// The defaults apply only when the key is missing. Load sets m_bIsSmallDevice to true
		// above, so the joystick default is 0.
		m_iUseJoyStick = PlayerPrefs.GetInt("settings_joystick", GetDefaultJoystick());
		m_fGravitySensitive = PlayerPrefs.GetFloat("settings_gravitysensitive", GetDefaultGrativitySensitive());
		Vector3 vPoint=GetDefaultZeroPoint();
		m_fGravityZeroX = PlayerPrefs.GetFloat("settings_gravityzerox", vPoint.x);
		m_fGravityZeroY = PlayerPrefs.GetFloat("settings_gravityzeroy", vPoint.y);
		m_fGravityZeroZ = PlayerPrefs.GetFloat("settings_gravityzeroz", vPoint.z);
		m_iSoundOn = PlayerPrefs.GetInt ("settings_soundon", 1);
		// Forces a stored value into 0 or 1; for example, 5 becomes 1 and -1 becomes 0.
		m_iSoundOn = Mathf.Clamp (m_iSoundOn, 0, 1);
		m_iMusicOn = PlayerPrefs.GetInt ("settings_musicon", 1);
		m_iMusicOn = Mathf.Clamp (m_iMusicOn, 0, 1);
		m_iShouldReplay = PlayerPrefs.GetInt ("settings_shouldreplay", ShouldSetReplay () ? 1 : 0);
		m_iShouldReplay = Mathf.Clamp (m_iShouldReplay, 0, 1);
        m_iShouldReplay = 0;
		m_iLaunguage = PlayerPrefs.GetInt ("settings_launguage", (int)GetDefaultLanguage());
		m_iLaunguage = Mathf.Clamp (m_iLaunguage, 0, 1);

		m_iLaunguage = 1;
		m_iAdsState = PlayerPrefs.GetInt ("settings_lastadstate", 1);

    }
	
	/// <summary>
	/// Writes every field back except two: the launch count, already set in Load, and the debug
	/// multiplier, which SaveDebug handles. PlayerPrefs.Save then flushes all pending keys.
	/// </summary>
	public static void Save()
    {
		PlayerPrefs.SetString("player_lastreadnews",m_iLastReadNews.ToString());
		PlayerPrefs.SetInt("player_bestscore",m_iBestScore);
		PlayerPrefs.SetInt("player_totalcoin",m_iTotalCoin);
		PlayerPrefs.SetInt("player_totalsecond",m_iPlaySecond);
		PlayerPrefs.SetInt ("player_totaltime", m_iJumpTime);
		PlayerPrefs.SetInt ("player_totalbird", m_iTotalBirdEat);
		PlayerPrefs.SetInt ("player_totalfirstaid", m_iTotalFirstAid);
		PlayerPrefs.SetInt("player_totalscore",m_iTotalScore);
		// Decodes the coin total from its Base64 form and stores it as a plain int.
		PlayerPrefs.SetInt("player_currentcoin",GetCoin());
		PlayerPrefs.SetInt("player_lastscore",m_iLastScore);
		PlayerPrefs.SetInt ("player_masterbestscore", m_iMasterBestScore);
		PlayerPrefs.SetInt ("player_coinonerun", m_iCoinOneRun);
		PlayerPrefs.SetInt ("player_coincost", m_iTotalCoinCost);
		PlayerPrefs.SetInt ("player_maxjumpsecond", m_iMasJumpSecond);
		PlayerPrefs.SetInt ("newwork_win", m_iWinNumber);
		PlayerPrefs.SetInt ("newwork_lose", m_iLoseNumber);
		PlayerPrefs.SetInt ("newwork_draw", m_iDrawNumber);
		PlayerPrefs.SetInt ("newwork_disconnet", m_iDisconnetNumber);
		PlayerPrefs.SetInt ("newwork_rwin", m_iRowWin);
		PlayerPrefs.SetInt ("newwork_rlose", m_iRowLose);
		PlayerPrefs.SetInt ("newwork_rdraw", m_iRowDraw);
		PlayerPrefs.SetInt ("newwork_rdisconnet", m_iRowDisconnet);
		PlayerPrefs.SetInt ("newwork_maxscore", m_iMaxScoreNetwork);
		PlayerPrefs.SetInt ("prop_itemuse", m_iItemUse);
		PlayerPrefs.SetInt ("prop_grenadeuse", m_iGrenadeUse);
		PlayerPrefs.SetInt ("prop_seconduse", m_iSencondUse);
		PlayerPrefs.SetInt ("prop_superpoweruse", m_iSuperPowerUSe);
		PlayerPrefs.SetInt ("prop_warplaneuse", m_iWarPlaneUse);
		PlayerPrefs.SetInt ("prop_bigmagnetuse", m_iBigMagnetUse);
		PlayerPrefs.SetInt ("settings_joystick", m_iUseJoyStick);
		PlayerPrefs.SetFloat ("settings_gravitysensitive", m_fGravitySensitive);
		PlayerPrefs.SetFloat ("settings_gravityzerox", m_fGravityZeroX);
		PlayerPrefs.SetFloat ("settings_gravityzeroy", m_fGravityZeroY);
		PlayerPrefs.SetFloat ("settings_gravityzeroz", m_fGravityZeroZ);
		PlayerPrefs.SetInt ("settings_soundon", m_iSoundOn);
		PlayerPrefs.SetInt ("settings_musicon", m_iMusicOn);
		PlayerPrefs.SetInt ("settings_shouldreplay", m_iShouldReplay);
		PlayerPrefs.SetInt ("settings_launguage", m_iLaunguage);
		PlayerPrefs.SetInt ("settings_lastadstate", m_iAdsState);
		PlayerPrefs.Save();
	}

	public static void SaveDebug()
	{
        {
			PlayerPrefs.SetInt("debug_mutiply", ConstantValues.m_iPlayerMutiplayer);
			PlayerPrefs.Save();
		}
	}
	
	public static float GetDefaultGrativitySensitive()
    {
		return (m_bIsSmallDevice ? 0.6f : 0.6f);
	}
	
	protected static int GetDefaultJoystick()
    {
		return (m_bIsSmallDevice ? 0 : 1);
	}
	
	public static Vector3 GetDefaultZeroPoint()
    {
		// normalized scales the vector to length 1, so the default gravity zero point is about
		// (0.7071, 0, -0.7071).
		return (new Vector3 (0.5f, 0.0f, -0.5f)).normalized;
	}
	
	public static EServerChoose GetDefaultServer()
    {
		return EServerChoose.ESC_AS;
	}
	
	/// <summary>
	/// Only SystemLanguage.Chinese maps to Chinese; every other system language falls back to
	/// English.
	/// </summary>
	private static EUILaunguage GetDefaultLanguage()
    {
		switch (Application.systemLanguage) {
		case SystemLanguage.Chinese:
			return EUILaunguage.EUIL_Chinese;
		}
		
		return EUILaunguage.EUIL_English;
	}
	
	private static bool ShouldSetReplay()
    {
		return false;
	}	

    /// <summary>
    /// Decodes the Base64 string and reads four bytes at offset 0 in the machine's byte order.
    /// SetCoin's GetBytes uses the same order, so a value round-trips unchanged.
    /// </summary>
    public static int GetCoin()
    {
        byte[] pBytes = StaticInfo.DecodeBase64(m_sCoin);
        return System.BitConverter.ToInt32(pBytes, 0);
    }

    /// <summary>
    /// Each call replaces m_sCoin with fresh Base64 text of the four bytes. On a little-endian
    /// machine, 100 becomes the bytes 100, 0, 0, 0 before encoding.
    /// </summary>
    public static void SetCoin(int iCoin)
    {
        byte[] pBytes=System.BitConverter.GetBytes(iCoin);
        m_sCoin = StaticInfo.GetBase64FromData(pBytes);
    }
    public static void AddCoin(int iCoin)
    {
        SetCoin( GetCoin()+iCoin);
    }
    /// <summary>
    /// There is no lower bound: subtracting more than the total yields a negative count, so callers
    /// must check the balance first.
    /// </summary>
    public static void SubCoin(int iCoin)
    {
        SetCoin(GetCoin() - iCoin);
    }

    /// <summary>
    /// Decodes the star string the same way GetCoin decodes coins. InitialCollectionData in
    /// OCollectionManager seeds it through SetStar.
    /// </summary>
    public static int GetStar()
    {
        byte[] pBytes = StaticInfo.DecodeBase64(m_sStar);
        return System.BitConverter.ToInt32(pBytes, 0);
    }

    public static void SetStar(int iStar)
    {
        byte[] pBytes = System.BitConverter.GetBytes(iStar);
        m_sStar = StaticInfo.GetBase64FromData(pBytes);
    }
    public static void AddStar(int iStar)
    {
        SetStar(GetStar() + iStar);
    }
    /// <summary>
    /// Unlock in OCollectionManager calls this only after CanUnlock confirms the total covers the
    /// cost; for example, 12 - 10 leaves 2.
    /// </summary>
    public static void SubStar(int iStar)
    {
        SetStar(GetStar() - iStar);
    }


}
