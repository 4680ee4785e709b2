/*
 * Runs the online match from Photon's event queue. OnTick drains every pending event and turns a
 * partner's arrival into OnPaired, a loss into OnOtherLost and a message into OnMessage, which
 * acts on the game and menu through StaticInfo and ScaleFormMainMenu. The menu drives the other
 * direction with StartConnet or ConnectViaGameCenter, CallReady, the pause calls and Surrender,
 * while the game calls FireNetworkBullet, ExplodeItem, SendPlayerKilled and TickSync during play.
 * Send drops every message while not paired. ResetMatch clears the ready flags, the kill guard,
 * the sync timer, the id counter and the id map on Start, on pairing, on cancel and when a game
 * starts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Two-player online match on the scene object "ANetworkObj". Photon pairs two players in a room:
/// the first one in is the server (it spawns the shared items), the second the client. Messages
/// carry an ENetSendCase and a text payload (numbers in invariant culture, comma separated).
/// Network item ids run from __kMinNetworkID to __kMaxNetworkID; each side keeps its own ids and
/// m_iItemIndexCatch maps its own id to the item-pool index, while the item keeps the other
/// side's id (sent back with ENSC_SyncNetworkID) in m_iNetworkID.
/// </summary>
public class ANetworkObj : MonoBehaviour
{
	public bool				m_bConnected = false;		// an online match is set up (paired with the other player)
	public bool				m_bConneting = false;		// looking for the other player
	public bool				m_bIsServer = false;
	public bool				m_bImReady = false;
	public bool				m_bOtherReady = false;
	/// <summary>
	/// Indexed directly by a network id, so it is sized __kMaxNetworkID + 1 and GetItemIndex
	/// rejects ids below __kMinNetworkID; -1 marks no item.
	/// </summary>
	public int[]			m_iItemIndexCatch = new int[(int)ENetConstant.__kMaxNetworkID + 1];
	/// <summary>
	/// The full HP from the other side's ENSC_Ready; ResetMatch leaves it alone, so it keeps the
	/// last value received.
	/// </summary>
	public int				m_iOtherFullHP = 4;
	/// <summary>
	/// The server chosen in the settings; m_eCurrentServer is the one in use, and Game Center
	/// changes only the current one.
	/// </summary>
	public EServerChoose	m_eSettingServer = EServerChoose.ESC_EU;
	public EServerChoose	m_eCurrentServer = EServerChoose.ESC_EU;
	[HideInInspector]
	public ItemBird			m_pTheBird;

	protected const float	m_fSyncSep = 0.1f;			// seconds between two position messages
	/// <summary>
	/// The next id NewNetworkID hands out; it wraps within the network range.
	/// </summary>
	protected int			m_iNextNetworkID = (int)ENetConstant.__kMinNetworkID;
	protected float			m_fSyncTime = 0f;
	/// <summary>
	/// Makes sure ENSC_PlayerKilled goes out at most once between two ResetMatch calls.
	/// </summary>
	protected bool			m_bKilledSent = false;

	void Start()
	{
		// Clamping means a stored value outside 0..2 selects the nearest of the first three
		// servers.
		m_eSettingServer = (EServerChoose)Mathf.Clamp(PlayerPrefs.GetInt("server_choose", 0), 0, 2);
		m_eCurrentServer = m_eSettingServer;
		ResetMatch();
	}

	////--**||Connection||**--////
	public void StartConnet()
	{
		// Already looking, or already paired (getGameCenter also lands here).
		if (m_bConneting || m_bConnected)
		{
			return;
		}
		// Drops any earlier Photon session and clears the match state before a fresh connect.
		CancelConnection();
		m_eCurrentServer = m_eSettingServer;
		m_bConneting = true;
		// The server enum's name selects the region. When the connect fails, the looking flag is
		// cleared and the menu hears of a disconnect at once; otherwise the profile is set before
		// joining, so the other player can read it.
		if (!PhotonNetwork.ConnectUsingSettings(m_eCurrentServer.ToString()))
		{
			m_bConneting = false;
			ScaleFormMainMenu.GetMenu().OnDisconnect(true);
			return;
		}
		PhotonNetwork.SetPlayerCustomProperties(GetMyProfile());
		PhotonNetwork.JoinRandomRoom(m_eCurrentServer.ToString());
	}

	public void ConnectViaGameCenter()
	{
		CancelConnection();
		m_eCurrentServer = EServerChoose.ESC_Gamecenter;
		// When Game Center cannot start the search, the menu is told of a disconnect right away;
		// m_bConneting is not set on this path.
		if (!GameCenterMatch.FindMatch(2, 2))
		{
			ScaleFormMainMenu.GetMenu().OnDisconnect(true);
		}
	}

	public void UpdateSeverCondition(bool bOn)
	{
		ScaleFormMainMenu.GetMenu().ReturnPingAndPlayer(PhotonNetwork.GetPing(), PhotonNetwork.countOfPlayers);
	}

	public void CancelConnection()
	{
		PhotonNetwork.Disconnect();
		m_bConnected = false;
		m_bConneting = false;
		m_bIsServer = false;
		ResetMatch();
	}

	////--**||Match||**--////
	public void CallReady()
	{
		m_bImReady = true;
		// Our full HP goes with the ready message, and the receiver stores it in m_iOtherFullHP.
		Send(ENetSendCase.ENSC_Ready, ConstantValues.m_iPlayerFullHP.ToString(CultureInfo.InvariantCulture));
	}

	public void StartGame()
	{
		ResetMatch();
		StaticInfo.m_pGame.SetState(EGameState.EGS_Gaming);
		StaticInfo.m_pSocial.StartReplay();
		StaticInfo.m_pWeather.OnGameStart(StaticInfo.m_pGame.m_bTrainningMode);
	}

	public void CallPause()
	{
		Send(ENetSendCase.ENSC_Pause, string.Empty);
	}

	public void PauseReady()
	{
		Send(ENetSendCase.ENSC_PauseReady, string.Empty);
		// Resumes locally as well, because the other side's reply also calls Resume only on its
		// own side.
		Resume();
	}

	public void Surrender()
	{
		if (!m_bConnected)
		{
			return;
		}
		// The message must go before CancelConnection, because Send drops everything once
		// m_bConnected is false.
		Send(ENetSendCase.ENCS_Surrender, string.Empty);
		CancelConnection();
	}

	public void SendPlayerKilled()
	{
		if (!m_bConnected || m_bKilledSent)
		{
			return;
		}
		// The flag is set first, so a repeated call sends nothing.
		m_bKilledSent = true;
		Send(ENetSendCase.ENSC_PlayerKilled, string.Empty);
	}

	public void SendSpawnAirship()
	{
		Send(ENetSendCase.ENCS_SpawnAirship, string.Empty);
	}

	public int FireNetworkBullet(SBulletInfo sInfo)
	{
		// Our own id is stamped into the bullet before it is serialized; the receiver answers with
		// ENSC_SyncNetworkID, pairing this id with its own.
		int iID = NewNetworkID();
		sInfo.m_iNetworkID = iID;
		Send(ENetSendCase.ENSC_Launch, Convert.ToBase64String(sInfo.ToByte()));
		return iID;
	}

	public void ExplodeItem(int iNetworkID)
	{
		if (!m_bConnected)
		{
			return;
		}
		Send(ENetSendCase.ENSC_Explode, iNetworkID.ToString(CultureInfo.InvariantCulture));
	}

	////--**||Tick||**--////
	public void OnTick(float fDeltaTime)
	{
		PhotonEvent pEvent;
		// Every queued event is handled within one tick, in order of arrival.
		while (PhotonNetwork.TryGetEvent(out pEvent))
		{
			switch (pEvent.eType)
			{
			case PhotonEventType.JoinedRoom:
				// A join with iValue of 2 or more counts as paired at once; a lower value waits
				// for PlayerConnected. OnPaired ignores the second of the two.
				if (pEvent.iValue >= 2)
				{
					OnPaired();
				}
				break;
			case PhotonEventType.PlayerConnected:
				OnPaired();
				break;
			case PhotonEventType.PlayerProperties:
				// Properties and messages that arrive before pairing are discarded.
				if (m_bConnected)
				{
					ScaleFormMainMenu.GetMenu().SendOpScoreName(pEvent.pProperties);
				}
				break;
			case PhotonEventType.Message:
				if (m_bConnected)
				{
					OnMessage((ENetSendCase)pEvent.byCode, pEvent.sContent);
				}
				break;
			case PhotonEventType.PlayerDisconnected:
			case PhotonEventType.Disconnected:
				OnOtherLost();
				break;
			}
		}
	}

	// Sends the local player's position (height relative to the level), animation, status
	// effects and HP for the other side's ONetworkController.
	public void TickSync(float fDeltaTime)
	{
		if (!m_bConnected || null == StaticInfo.m_pGame.m_pPlayer)
		{
			return;
		}
		// With frames of 0.03 s the timer goes 0.1, 0.07, 0.04, 0.01, -0.02, so one message goes
		// out about every 0.12 s. ResetMatch sets the timer to 0, so the first tick after a reset
		// sends at once.
		m_fSyncTime -= fDeltaTime;
		if (m_fSyncTime > 0f)
		{
			return;
		}
		m_fSyncTime = m_fSyncSep;

		APlayer pPlayer = StaticInfo.m_pGame.m_pPlayer;
		Vector3 vPos = pPlayer.transform.position;
		// Each status effect sets one bit, and OnMessage reads them back in the same order; magnet
		// plus ice gives 1 | 16 = 17.
		int iFlags = 0;
		if (pPlayer.m_fMagOn > 0f) iFlags |= 1;
		if (pPlayer.m_fCatchFireTime > 0f) iFlags |= 2;
		if (pPlayer.m_fSupermanOn > 0f) iFlags |= 4;
		if (pPlayer.m_fConfuseOn > 0f) iFlags |= 8;
		if (pPlayer.m_fIceOn > 0f) iFlags |= 16;
		if (pPlayer.m_fStumOn > 0f) iFlags |= 32;
		if (pPlayer.m_fPoisonOn > 0f) iFlags |= 64;
		if (pPlayer.m_fFlashOn > 0f) iFlags |= 128;
		if (pPlayer.m_fMeatTime > 0f) iFlags |= 256;
		// The "R" format lets each float parse back to the same value. Height is sent relative to
		// GetLevelY, so the receiver rebuilds it from its own level.
		Send(ENetSendCase.ENSC_Pos, string.Join(",", new string[]
		{
			vPos.x.ToString("R", CultureInfo.InvariantCulture),
			(vPos.y - StaticInfo.m_pGame.GetLevelY()).ToString("R", CultureInfo.InvariantCulture),
			vPos.z.ToString("R", CultureInfo.InvariantCulture),
			((int)pPlayer.GetCurrentAnim()).ToString(CultureInfo.InvariantCulture),
			iFlags.ToString(CultureInfo.InvariantCulture),
			pPlayer.GetHp().ToString(CultureInfo.InvariantCulture)
		}));
	}

	////--**||Receiving||**--////
	protected void OnPaired()
	{
		// Both JoinedRoom and PlayerConnected can call this, and the second call does nothing.
		if (m_bConnected)
		{
			return;
		}
		m_bConneting = false;
		m_bConnected = true;
		// Photon's master client becomes the server side.
		m_bIsServer = PhotonNetwork.isMasterClient;
		ResetMatch();
		ScaleFormMainMenu.GetMenu().OnConnected(true);
	}

	// The other player left or the relay went away. A running match ends as disconnected; any
	// other time the connection is dropped and the menu told.
	protected void OnOtherLost()
	{
		// Only an unfinished running match ends with a disconnect result; at any other time the
		// menu just returns to its disconnected state.
		if (m_bConnected && StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming && !StaticInfo.m_pGame.m_bResultCalced)
		{
			ScaleFormMainMenu.GetMenu().EnemySurrender(EResultType.ERT_Disconnet);
			CancelConnection();
			return;
		}
		CancelConnection();
		ScaleFormMainMenu.GetMenu().OnDisconnect(true);
	}

	protected void OnMessage(ENetSendCase eCase, string sContent)
	{
		OGameManager pGame = StaticInfo.m_pGame;
		// Fields missing from the message read as 0 through ToInt and ToFloat.
		string[] sParts = sContent.Split(',');
		switch (eCase)
		{
		case ENetSendCase.ENSC_Ready:
			m_iOtherFullHP = ToInt(sParts, 0);
			m_bOtherReady = true;
			ScaleFormMainMenu.GetMenu().OnOpReader();
			break;
		case ENetSendCase.ENSC_Launch:
			if (InMatch())
			{
				byte[] data = Convert.FromBase64String(sContent);
				// Content shorter than 34 bytes is dropped before SBulletInfo reads it.
				if (data.Length < 34)
				{
					break;
				}
				SBulletInfo sInfo = SBulletInfo.CreateFromByte(data);
				// Launcher 1 is the sender's own player, which is the opponent here.
				if (sInfo.m_iLauncher == 1)
				{
					sInfo.m_iLauncher = 2;
				}
				else if (sInfo.m_iLauncher == 2)
				{
					sInfo.m_iLauncher = 1;
				}
				// The sender's id is kept for the reply, the bullet is marked with m_iNetwork 1,
				// and it gets a fresh id from this side's counter in m_iNetworkNative.
				int iFar = sInfo.m_iNetworkID;
				sInfo.m_iNetwork = 1;
				sInfo.m_iNetworkNative = NewNetworkID();
				pGame.FireBullet(sInfo);
				Send(ENetSendCase.ENSC_SyncNetworkID, iFar.ToString(CultureInfo.InvariantCulture) + "," + sInfo.m_iNetworkNative.ToString(CultureInfo.InvariantCulture));
			}
			break;
		case ENetSendCase.ENSC_SyncNetworkID:
			if (InMatch())
			{
				// The first field is the id this side sent with its launch and the second is the
				// other side's id, which is stored on that item.
				int iIndex = GetItemIndex(ToInt(sParts, 0));
				if (iIndex >= 0)
				{
					pGame.m_pItemPool[iIndex].m_iNetworkID = ToInt(sParts, 1);
				}
			}
			break;
		case ENetSendCase.ENSC_Explode:
			if (InMatch())
			{
				int iID = ToInt(sParts, 0);
				// Ids from __kMinNetworkID up are pool items. Below that, 10 to 17 pick an airship
				// cannon (13 is cannon 3), and 20 or 21 act on the bird.
				if (iID >= (int)ENetConstant.__kMinNetworkID)
				{
					int iIndex = GetItemIndex(iID);
					if (iIndex >= 0)
					{
						pGame.NetExplodeBullet(iIndex);
					}
				}
				else if (iID >= 10 && iID < 18)
				{
					// Only an airship in use, that is with CanUse false, has cannons to blow up;
					// the same holds for the bird below.
					if (null != pGame.m_pAirShip && !pGame.m_pAirShip.CanUse())
					{
						pGame.m_pAirShip.ExplodeCannon(iID - 10);
					}
				}
				else if (null != m_pTheBird && !m_pTheBird.CanUse())
				{
					if (iID == 20)
					{
						m_pTheBird.BecomeStick();
					}
					else if (iID == 21)
					{
						m_pTheBird.Gone();
					}
				}
			}
			break;
		case ENetSendCase.ENSC_Pos:
			// A position message needs all six fields: x, relative y, z, animation, flags and HP.
			if (InMatch() && sParts.Length >= 6)
			{
				// Only an opponent driven by ONetworkController takes synced values; any other
				// controller ignores the message.
				ONetworkController pController = pGame.m_pOpPlayer.m_pController as ONetworkController;
				if (null == pController)
				{
					break;
				}
				int iFlags = ToInt(sParts, 4);
				pController.m_vLastPos = new Vector3(ToFloat(sParts, 0), pGame.GetLevelY() + ToFloat(sParts, 1), ToFloat(sParts, 2));
				pController.m_eLastAnim = (APlayer.EAnimationState)ToInt(sParts, 3);
				pController.m_bMagOn = (iFlags & 1) != 0;
				pController.m_bFireOn = (iFlags & 2) != 0;
				pController.m_bSuperOn = (iFlags & 4) != 0;
				pController.m_bConfuseOn = (iFlags & 8) != 0;
				pController.m_bIceOn = (iFlags & 16) != 0;
				pController.m_bStunOn = (iFlags & 32) != 0;
				pController.m_bPoisonOn = (iFlags & 64) != 0;
				pController.m_bFlashOn = (iFlags & 128) != 0;
				pController.m_bEatOn = (iFlags & 256) != 0;
				pController.m_iPlayerHP = ToInt(sParts, 5);
			}
			break;
		case ENetSendCase.ENSC_PlayerKilled:
			if (InMatch())
			{
				// An opponent that still has m_bGoGoGo set is sunk on this side.
				if (pGame.m_pOpPlayer.m_bGoGoGo)
				{
					pGame.m_pOpPlayer.NetworkSink();
				}
				// Still alive: the other one fell first, so this side wins now. Both down: the
				// result (a draw) is worked out when the game-over page is left.
				if (pGame.m_pPlayer.m_bGoGoGo && pGame.GetState() != EGameState.EGS_BeforeQuit && !pGame.m_bResultCalced)
				{
					ScaleFormMainMenu.GetMenu().EnemySurrender(EResultType.ERT_Win);
				}
			}
			break;
		case ENetSendCase.ENSC_Pause:
			if (pGame.GetState() == EGameState.EGS_Gaming)
			{
				ScaleFormMainMenu.GetMenu().GoPause();
			}
			break;
		case ENetSendCase.ENSC_PauseReady:
			Resume();
			break;
		case ENetSendCase.ENCS_Surrender:
			// Given up from the shared pause: leave the pause first, so the time scale comes back.
			if (pGame.GetState() == EGameState.EGS_Pause && !pGame.m_bResultCalced)
			{
				Resume();
			}
			// A surrender in an unfinished game is our win. Outside BeforeQuit and GameOver it
			// drops the connection and tells the menu; at those two states the result flow stays
			// as it is.
			if (pGame.GetState() == EGameState.EGS_Gaming && !pGame.m_bResultCalced)
			{
				ScaleFormMainMenu.GetMenu().EnemySurrender(EResultType.ERT_Win);
			}
			else if (pGame.GetState() != EGameState.EGS_BeforeQuit && pGame.GetState() != EGameState.EGS_GameOver)
			{
				CancelConnection();
				ScaleFormMainMenu.GetMenu().OnDisconnect(true);
			}
			break;
		case ENetSendCase.ENCS_SpawnAirship:
			// A spawn request is ignored while the airship is already in use.
			if (InMatch() && pGame.m_pAirShip.CanUse())
			{
				pGame.m_pAirShip.Launch(null);
			}
			break;
		}
	}

	////--**||Helpers||**--////
	protected void Send(ENetSendCase eCase, string sContent)
	{
		if (m_bConnected)
		{
			PhotonNetwork.RaiseEvent((byte)eCase, sContent);
		}
	}

	protected bool InMatch()
	{
		OGameManager pGame = StaticInfo.m_pGame;
		// Messages count only against an EPR_Dual opponent. BeforeQuit is included so that
		// messages arriving late still reach the match.
		if (null == pGame || null == pGame.m_pOpPlayer || pGame.m_pOpPlayer.m_eRole != EPlayerRole.EPR_Dual)
		{
			return false;
		}
		EGameState eState = pGame.GetState();
		return eState == EGameState.EGS_Gaming || eState == EGameState.EGS_Pause || eState == EGameState.EGS_BeforeQuit;
	}

	protected void Resume()
	{
		// Only a paused game resumes, so extra resume messages change nothing.
		if (StaticInfo.m_pGame.GetState() == EGameState.EGS_Pause)
		{
			StaticInfo.m_pGame.SetState(EGameState.EGS_Gaming);
			ScaleFormMainMenu.GetMenu().GoGame();
		}
	}

	protected void ResetMatch()
	{
		m_bImReady = false;
		m_bOtherReady = false;
		m_bKilledSent = false;
		m_fSyncTime = 0f;
		m_iNextNetworkID = (int)ENetConstant.__kMinNetworkID;
		for (int i = 0; i < m_iItemIndexCatch.Length; ++i)
		{
			m_iItemIndexCatch[i] = -1;
		}
	}

	/// <summary>
	/// Returns the current id and advances the counter. After __kMaxNetworkID it goes back to
	/// __kMinNetworkID, so ids repeat after a full cycle.
	/// </summary>
	protected int NewNetworkID()
	{
		int iID = m_iNextNetworkID;
		++m_iNextNetworkID;
		if (m_iNextNetworkID > (int)ENetConstant.__kMaxNetworkID)
		{
			m_iNextNetworkID = (int)ENetConstant.__kMinNetworkID;
		}
		return iID;
	}

	protected int GetItemIndex(int iNetworkID)
	{
		// The range check comes before the array read, so an out-of-range id cannot index outside
		// m_iItemIndexCatch.
		if (iNetworkID < (int)ENetConstant.__kMinNetworkID || iNetworkID > (int)ENetConstant.__kMaxNetworkID)
		{
			return -1;
		}
		int iIndex = m_iItemIndexCatch[iNetworkID];
		// An index beyond the current pool size is treated as no item.
		if (iIndex < 0 || iIndex >= StaticInfo.m_pGame.m_pItemPool.Count)
		{
			return -1;
		}
		return iIndex;
	}

	// The same keys AInitializer.OnNameChanged sets; the other side shows them with SendOpScoreName.
	protected Hashtable GetMyProfile()
	{
		string sName = StaticInfo.m_pGameCenter.m_sLocalUserName;
		// On Android a name the player entered replaces the local user name.
		if (Application.platform == RuntimePlatform.Android && StaticInfo.m_pGameCenter.m_bNameSet)
		{
			sName = StaticInfo.m_pGameCenter.m_sUserName;
		}
		if (string.IsNullOrEmpty(sName))
		{
			sName = "Not in Gamecenter";
		}
		Hashtable pProfile = new Hashtable();
		pProfile.Add("gamecenter", StaticInfo.m_pGameCenter.m_bGameCenterConnected ? "1" : "0");
		pProfile.Add("id", string.IsNullOrEmpty(StaticInfo.m_pGameCenter.m_sMyID) ? "no id" : StaticInfo.m_pGameCenter.m_sMyID);
		pProfile.Add("name", sName);
		pProfile.Add("maxscore", ODataManager.m_iMaxScoreNetwork.ToString(CultureInfo.InvariantCulture));
		// Device codes are 1 for Android, 2 for iPhone and 0 for anything else.
		if (Application.platform == RuntimePlatform.Android)
			pProfile.Add("device", "1");
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
			pProfile.Add("device", "2");
		else
			pProfile.Add("device", "0");
		return pProfile;
	}

	/// <summary>
	/// An index that is out of range or unparsable text gives 0; "abc" reads as 0.
	/// </summary>
	protected static int ToInt(string[] sParts, int iIndex)
	{
		int iResult = 0;
		if (iIndex < sParts.Length)
		{
			int.TryParse(sParts[iIndex], NumberStyles.Integer, CultureInfo.InvariantCulture, out iResult);
		}
		return iResult;
	}

	protected static float ToFloat(string[] sParts, int iIndex)
	{
		float fResult = 0f;
		if (iIndex < sParts.Length)
		{
			float.TryParse(sParts[iIndex], NumberStyles.Float, CultureInfo.InvariantCulture, out fResult);
		}
		return fResult;
	}
}
