/*
 * Connects a Scaleform Flash movie to the game: its public methods take requests, usually as
 * comma-separated strings, act on the shared StaticInfo managers, ODataManager and PlayerPrefs,
 * and answer by invoking named functions on the movie root stored by OnRegisterSWFCallback. Update
 * polls pending WWW requests (daily reward check and claim, two leaderboard fetches) and pushes
 * HUD state to the movie about every 0.1 s. Replies pack fields with ",", records with ";" and two
 * lists with "&&". The constructor stores the instance in a static that GetMenu returns. Until
 * OnRegisterSWFCallback runs, the CallFlash helpers drop every call.
 */
using System;
using System.Collections;
using System.Globalization;
using Scaleform;
using Scaleform.GFx;
using UnityEngine;

/// <summary>
/// One instance is created per movie; most public methods answer only by calling back into the
/// movie.
/// </summary>
public class ScaleFormMainMenu : Movie
{
	private Movie TestMovie;
	
	private Value TextfieldRef;
	
	private bool KeyboardActive;
	
	/// <summary>
	/// Reward-check request started by getBonus and polled in Update. It is set back to null only
	/// when it finished without an error; m_iRewardResultSend stops a failed request from being
	/// handled twice.
	/// </summary>
	[HideInInspector]
	public WWW m_pCheckRwardRewardHttp;
	
	/// <summary>
	/// Outcome of the reward check, later applied when the claim request finishes: -1 failure, 0
	/// nothing to take, 1 to 4 the kind of reward.
	/// </summary>
	[HideInInspector]
	public int m_iRewardShoudGet;
	
	/// <summary>
	/// 0 while the current check result is still unhandled, 1 once Update has sent it; getBonus
	/// puts it back to 0 for each new check.
	/// </summary>
	[HideInInspector]
	public int m_iRewardResultSend;
	
	/// <summary>
	/// Claim request started by takeBonus; Update grants the reward chosen by m_iRewardShoudGet
	/// once it is done and then clears it.
	/// </summary>
	[HideInInspector]
	public WWW m_pGetRwardRewardHttp;
	
	/// <summary>
	/// Result of the last finished match, set by EnemySurrender; it picks the board in
	/// getLeaderBoard and gameCenter, goes to BeforeScore in gameOver and is sent by
	/// NativeDuelOver.
	/// </summary>
	[HideInInspector]
	public EResultType m_eGameOverResult;
	
	/// <summary>
	/// Name-to-enum lookup tables built in the constructor, keyed by each enum value's ToString for
	/// every value below its _Max member; the Flash side sends these names and the handlers below
	/// map them back.
	/// </summary>
	[HideInInspector]
	public Hashtable m_pPropTable;
	
	[HideInInspector]
	public Hashtable m_pUISoundTable;
	
	[HideInInspector]
	public Hashtable m_pIAPTable;
	
	[HideInInspector]
	public Hashtable m_pNonCumsumableIAPTable;
	
	[HideInInspector]
	public Hashtable m_pResearchTable;
	
	[HideInInspector]
	public Hashtable m_pLeaderboardTable;
	
	/// <summary>
	/// Static, so the achievement is reported at most once per process by leaveShop, across all
	/// instances.
	/// </summary>
	[HideInInspector]
	public static bool m_bGameCenterBombLoverSend;
	
	[HideInInspector]
	public static bool m_bGameCenterFatCatSend;
	
	/// <summary>
	/// Board requested by getRankAndroid; ELB_Max is the starting value meaning no board yet.
	/// </summary>
	[HideInInspector]
	public ELeaderBoard m_eBoard = ELeaderBoard.ELB_Max;
	
	[HideInInspector]
	public float m_fRestoreCountDown = 2f;
	
	/// <summary>
	/// Crate roller used by getCrateReward, which builds a new one if this is null or was not
	/// initialised.
	/// </summary>
	[HideInInspector]
	public OOpenBoxManager m_pOpenRoller;
	
	protected Texture2D m_pHeadPic;
	
	/// <summary>
	/// Root value of the movie; null until OnRegisterSWFCallback, and every CallFlash helper checks
	/// it before invoking.
	/// </summary>
	private Value theMovie;
	
	public WWW m_pLeaderboard;
	
	/// <summary>
	/// 1 while the leaderboard request is in flight; Update resets it to 0 before parsing, so each
	/// reply is handled once.
	/// </summary>
	public int m_iLeaderboardState;
	
	public WWW m_pGameOverLeaderboard;
	
	/// <summary>
	/// Same in-flight flag for the short game-over leaderboard request.
	/// </summary>
	public int m_iGameOverLeaderboardState;
	
	/// <summary>
	/// Sum of current prices of props bought during one shop visit; reset by enterShop and tested
	/// by leaveShop.
	/// </summary>
	public int m_iTotalSpend;
	
	/// <summary>
	/// Purchases per EPropType during one shop visit, indexed by the enum value; sized to EIPT_Max
	/// in the constructor.
	/// </summary>
	public int[] m_iBombBought;
	
	/// <summary>
	/// Countdown for the throttled HUD push in Update; the first period is 0.08 s, later ones 0.1
	/// s.
	/// </summary>
	protected float m_fUpdateTime = 0.08f;
	
	/// <summary>
	/// Holds the counter requests sent by OnIAPDone and ActivateResult; it is only stored, never
	/// read here.
	/// </summary>
	protected WWW m_pReporter;
	
	/// <summary>
	/// Set by enterCalibrate and cleared by leaveCalibrate; while true, Update sends the tilt point
	/// each tick.
	/// </summary>
	protected bool m_bInCalibrate;
	
	/// <summary>
	/// Name of the last IAP asked for, so OnIAPFail can say which item failed.
	/// </summary>
	protected string m_sIAPLast = string.Empty;
	
	/// <summary>
	/// Social target waiting for the player's confirmation; set by the OnButton_Score_ methods and
	/// read by shareConfirm.
	/// </summary>
	private ESocialType m_eShareScoreType = ESocialType.EST_Sina;
	
	/// <summary>
	/// Last training state given to EnterTrain; resume uses it to show the same training page
	/// again.
	/// </summary>
	protected ETrainningState m_eOldState;
	
	/// <summary>
	/// Last training step number shown, resent by resume.
	/// </summary>
	protected int m_iLastSubStep;
	
	/// <summary>
	/// Normalised screen positions of the gift box and coin counter; registUIElement replaces these
	/// defaults with the movie's layout.
	/// </summary>
	public Vector2 m_v2XMasPos = new Vector2(0.05f, 0.83f);
	
	public Vector2 m_v2CoinPos = new Vector2(0.7f, 0.9f);
	
	/// <summary>
	/// Social network used by LikeResoult, follow and logout.
	/// </summary>
	public ESocialType m_eSocialType;
	
	/// <summary>
	/// Set through sendJoystickAxisState; while true, Update sends gamepad axes outside gameplay.
	/// </summary>
	protected bool m_bSendAxis;
	
	/// <summary>
	/// Builds every lookup table by casting each integer from 0 to the enum's _Max member, so it
	/// assumes the enum values run without gaps from 0. It then sizes the purchase counters,
	/// prepares the crate roller and starts main-menu ambience.
	/// </summary>
	public ScaleFormMainMenu(SFManager sfmgr, SFMovieCreationParams cp) : base(sfmgr, cp)
	{
		base.SFMgr = sfmgr;
		base.SetFocus(true);
		// A later instance replaces this one as the value GetMenu returns.
		m_pSharedMenu = this;
		m_pPropTable = new Hashtable();
		// For example, the key "EIPT_Grenede_Fire" maps to EPropType.EIPT_Grenede_Fire; no key is
		// added for the _Max member.
		for (int i = 0; i < (int)EPropType.EIPT_Max; i++)
		{
			EPropType ePropType = (EPropType)i;
			m_pPropTable.Add(ePropType.ToString(), ePropType);
		}
		m_pUISoundTable = new Hashtable();
		for (int j = 0; j < (int)EUISound.EUIS_Max; j++)
		{
			EUISound eUISound = (EUISound)j;
			m_pUISoundTable.Add(eUISound.ToString(), eUISound);
		}
		m_pIAPTable = new Hashtable();
		for (int k = 0; k < (int)EIAPType.EIAPT_Max; k++)
		{
			EIAPType eIAPType = (EIAPType)k;
			m_pIAPTable.Add(eIAPType.ToString(), eIAPType);
		}
		m_pNonCumsumableIAPTable = new Hashtable();
		for (int l = 0; l < (int)ENonConsumableIAP.ENCIAP_Max; l++)
		{
			ENonConsumableIAP eNonConsumableIAP = (ENonConsumableIAP)l;
			m_pNonCumsumableIAPTable.Add(eNonConsumableIAP.ToString(), eNonConsumableIAP);
		}
		m_pResearchTable = new Hashtable();
		for (int m = 0; m < (int)ECollectionType.ECT_Max; m++)
		{
			ECollectionType eCollectionType = (ECollectionType)m;
			m_pResearchTable.Add(eCollectionType.ToString(), eCollectionType);
		}
		m_pLeaderboardTable = new Hashtable();
		for (int n = 0; n < (int)ELeaderBoard.ELB_Max; n++)
		{
			ELeaderBoard eLeaderBoard = (ELeaderBoard)n;
			m_pLeaderboardTable.Add(eLeaderBoard.ToString(), eLeaderBoard);
		}
		m_iBombBought = new int[(int)EPropType.EIPT_Max];
		m_pOpenRoller = new OOpenBoxManager();
		m_pOpenRoller.Initail();
		// EnterSound returns at once if the sound manager does not exist yet, so the ambience may
		// not start here.
		EnterSound(1);
	}
	
	private static ScaleFormMainMenu m_pSharedMenu;
	
	/// <summary>
	/// Returns the most recently constructed menu, or null before any exists.
	/// </summary>
	public static ScaleFormMainMenu GetMenu()
	{
		return m_pSharedMenu;
	}
	
	/// <summary>
	/// Must run before anything can reach the movie; all CallFlash helpers do nothing while
	/// theMovie is null.
	/// </summary>
	public void OnRegisterSWFCallback(Value movieRef)
	{
		Debug.Log("============register callback==============");
		theMovie = movieRef;
	}
	
	/// <summary>
	/// Each frame it first finishes any completed WWW requests, then counts down the throttle
	/// timer. When the timer runs out it pushes duel or single-player HUD numbers, the calibration
	/// point and gamepad axes.
	/// </summary>
	public override void Update()
	{
		// Setting the guard first makes sure one finished check is sent to Flash only once, even
		// when the request is not cleared.
		if (m_pCheckRwardRewardHttp != null && m_pCheckRwardRewardHttp.isDone && m_iRewardResultSend == 0)
		{
			m_iRewardResultSend = 1;
			int iReward = 0;
			// The body is read as an integer: "1" gives reward 1, "2" a rotating reward, "3" gives
			// 0, and anything else, including text that is not a number, gives -1. A network error
			// also gives -1.
			if (m_pCheckRwardRewardHttp.error == null)
			{
				if (!int.TryParse(m_pCheckRwardRewardHttp.text, out iReward))
				{
					iReward = -1;
				}
				else if (iReward == 1)
				{
					iReward = 1;
				}
				else if (iReward == 2)
				{
					// The rotation continues from the last reward taken: reward_last 0 gives 2, 1
					// gives 3, 2 gives 4, and 3 wraps to 0 and gives 1. The claim branches below
					// write reward_last, so each claim moves the cycle on.
					int iRewardLast = PlayerPrefs.GetInt("reward_last", 0);
					iRewardLast++;
					if (iRewardLast > 3)
					{
						iRewardLast = 0;
					}
					iReward = iRewardLast + 1;
				}
				else if (iReward == 3)
				{
					iReward = 0;
				}
				else
				{
					iReward = -1;
				}
				// Cleared only here, on success; after an error the request stays set, but
				// m_iRewardResultSend keeps it from being handled again.
				m_pCheckRwardRewardHttp = null;
			}
			else
			{
				iReward = -1;
			}
			m_iRewardShoudGet = iReward;
			// A positive code is sent as "1,<n>", for example "1,3"; 0 and -1 are sent on their
			// own and news is fetched instead.
			if (iReward > 0)
			{
				CallFlashI1("updateBonus", "1," + iReward.ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				CallFlashI1("updateBonus", iReward.ToString(CultureInfo.InvariantCulture));
				StaticInfo.m_pNews.FetchNews();
			}
		}
		// A network error on the claim overrides the stored outcome with -1. Each reward branch
		// grants its item, writes reward_last for the next rotation, records the claim time and a
		// push value, and saves. Codes outside -1 to 4 grant nothing, but the request is still
		// cleared.
		if (m_pGetRwardRewardHttp != null && m_pGetRwardRewardHttp.isDone)
		{
			if (m_pGetRwardRewardHttp.error != null)
			{
				m_iRewardShoudGet = -1;
			}
			if (m_iRewardShoudGet == -1)
			{
				UpdateBonusResult(-1);
				Jumpmaster_Flurry.Jumpmaster_Reward("Failed");
			}
			else if (m_iRewardShoudGet == 0)
			{
				UpdateBonusResult(0);
			}
			else if (m_iRewardShoudGet == 1)
			{
				UpdateBonusResult(1);
				// m_iTotalCoin is the lifetime total shown by getCareer; AddCoin changes the
				// balance, so both are raised.
				ODataManager.m_iTotalCoin += 100;
				ODataManager.AddCoin(100);
				PlayerPrefs.SetInt("reward_last", 0);
				StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_LuckBoxOpenGood, 1);
				Jumpmaster_Flurry.Jumpmaster_Reward("500coins");
				DateTime dtNow = DateTime.Now;
				// Stored as UTC file time (100 ns ticks since 1601) written with invariant digits,
				// so it can be parsed back on any locale.
				PlayerPrefs.SetString("get_reward_time", dtNow.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
				PlayerPrefs.SetInt("get_reward_push", 2);
				PlayerPrefs.Save();
			}
			else if (m_iRewardShoudGet == 2)
			{
				UpdateBonusResult(2);
				PlayerPrefs.SetInt("reward_last", 1);
				Jumpmaster_Flurry.Jumpmaster_Reward("SupplyCrate");
				DateTime dtNow = DateTime.Now;
				PlayerPrefs.SetString("get_reward_time", dtNow.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
				PlayerPrefs.SetInt("get_reward_push", 3);
				PlayerPrefs.Save();
			}
			else if (m_iRewardShoudGet == 3)
			{
				UpdateBonusResult(3);
				PlayerPrefs.SetInt("reward_last", 2);
				// Granted straight onto the prop's count instead of as coins.
				StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_ParidiseBird].AddNumber(1);
				StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_LuckBoxOpenGood, 1);
				Jumpmaster_Flurry.Jumpmaster_Reward("paradisebird");
				DateTime dtNow = DateTime.Now;
				PlayerPrefs.SetString("get_reward_time", dtNow.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
				PlayerPrefs.SetInt("get_reward_push", 4);
				PlayerPrefs.Save();
			}
			else if (m_iRewardShoudGet == 4)
			{
				UpdateBonusResult(4);
				ODataManager.m_iTotalCoin += 5000;
				ODataManager.AddCoin(5000);
				PlayerPrefs.SetInt("reward_last", 3);
				StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_LuckBoxOpenGood, 1);
				Jumpmaster_Flurry.Jumpmaster_Reward("5000coins");
				DateTime dtNow = DateTime.Now;
				PlayerPrefs.SetString("get_reward_time", dtNow.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
				PlayerPrefs.SetInt("get_reward_push", 1);
				PlayerPrefs.Save();
			}
			m_pGetRwardRewardHttp = null;
		}
		// The state is reset before parsing so a finished request is processed once; a null or
		// empty error counts as success.
		if (m_iLeaderboardState == 1 && m_pLeaderboard != null && m_pLeaderboard.isDone)
		{
			m_iLeaderboardState = 0;
			if (string.IsNullOrEmpty(m_pLeaderboard.error))
			{
				ParseLeaderBoard(m_pLeaderboard.text);
			}
			else
			{
				Debug.Log(m_pLeaderboard.error);
				LeaderBoardReturnError();
			}
		}
		if (m_iGameOverLeaderboardState == 1 && m_pGameOverLeaderboard != null && m_pGameOverLeaderboard.isDone)
		{
			m_iGameOverLeaderboardState = 0;
			if (string.IsNullOrEmpty(m_pGameOverLeaderboard.error))
			{
				GameOverParseLeaderBoard(m_pGameOverLeaderboard.text);
			}
			else
			{
				GameOverLeaderBoardReturnError();
			}
		}
		// The timer is reset to 0.1 rather than adding 0.1, so leftover time is dropped and the
		// real period is at least 0.1 s, depending on frame rate.
		m_fUpdateTime -= Time.deltaTime;
		if (m_fUpdateTime <= 0f)
		{
			m_fUpdateTime = 0.1f;
			// In a local duel with an opponent present during play, both players' HP and power go
			// to the duel HUD as four doubles.
			if (StaticInfo.m_pGame.m_bNativeDeul && null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming)
			{
				CallFlashF4("updatePlayAgainstInfo", StaticInfo.m_pGame.m_pPlayer.GetHp(), StaticInfo.m_pGame.m_pPlayer.m_fPower, StaticInfo.m_pGame.m_pOpPlayer.GetHp(), StaticInfo.m_pGame.m_pOpPlayer.m_fPower);
			}
			else
			{
				// Layout of the ten values: [0] HP, [1] gift box count, [2] power times 100
				// rounded, [3] level score floored, [4] coins gained, [5] joystick mode (-1
				// joystick off, 0 no touch, 1 touching), [6..9] anchor and middle positions times
				// 100. For example, an anchor x of 0.253 is sent as 25.
				int[] pInGameStatus = new int[10];
				if (null != StaticInfo.m_pGame && null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming)
				{
					if (ODataManager.m_iUseJoyStick == 0)
					{
						pInGameStatus[5] = -1;
						pInGameStatus[6] = 0;
						pInGameStatus[7] = 0;
						pInGameStatus[8] = 0;
						pInGameStatus[9] = 0;
					}
					else if (!StaticInfo.m_pInput.m_bHasJoyStickTouch)
					{
						pInGameStatus[5] = 0;
						pInGameStatus[6] = 0;
						pInGameStatus[7] = 0;
						pInGameStatus[8] = 0;
						pInGameStatus[9] = 0;
					}
					else
					{
						Vector2 v2Anchor = new Vector2(StaticInfo.m_pInput.m_vJoyStickAnche.x, StaticInfo.m_pInput.m_vJoyStickAnche.y);
						Vector2 v2Mid = new Vector2(StaticInfo.m_pInput.m_vJoyStickMid.x, StaticInfo.m_pInput.m_vJoyStickMid.y);
						pInGameStatus[5] = 1;
						pInGameStatus[6] = Mathf.RoundToInt(v2Anchor.x * 100f);
						pInGameStatus[7] = Mathf.RoundToInt(v2Anchor.y * 100f);
						pInGameStatus[8] = Mathf.RoundToInt(v2Mid.x * 100f);
						pInGameStatus[9] = Mathf.RoundToInt(v2Mid.y * 100f);
					}
					pInGameStatus[0] = StaticInfo.m_pGame.m_pPlayer.GetHp();
					pInGameStatus[1] = StaticInfo.m_pGame.m_iXmasBoxCount;
					pInGameStatus[2] = Mathf.RoundToInt(StaticInfo.m_pGame.m_pPlayer.m_fPower * 100f);
					pInGameStatus[3] = Mathf.FloorToInt(StaticInfo.m_pGame.GetLevelScore());
					pInGameStatus[4] = StaticInfo.m_pGame.GetGainCoin();
					CallFlashI10("updateInGameStatus", pInGameStatus);
				}
			}
			if (m_bInCalibrate)
			{
				// The tilt axis is scaled down by 3 and capped at unit length, then sent as whole
				// percents: (4.5, 0) becomes (1.5, 0), is normalised to (1, 0) and is sent as 100,
				// 0.
				Vector2 v2Axis = StaticInfo.m_pInput.m_v2ArrawAxe / 3f;
				if (v2Axis.sqrMagnitude > 1f)
				{
					v2Axis.Normalize();
				}
				CallFlashI2("updatePoint", Mathf.RoundToInt(v2Axis.x * 100f), Mathf.RoundToInt(v2Axis.y * 100f));
			}
			// Axes are sent only outside the gaming state, so menus can be driven by the gamepad.
			if (m_bSendAxis && null != StaticInfo.m_pGame && StaticInfo.m_pGame.GetState() != EGameState.EGS_Gaming)
			{
				UpdateAxis();
			}
		}
	}
	
	/// <summary>
	/// Every CallFlash helper drops the call without an error while theMovie is null.
	/// </summary>
	protected void CallFlash0(string sFunc)
	{
		if (theMovie != null)
		{
			theMovie.Invoke(sFunc);
		}
	}
	
	protected void CallFlashI1(string sFunc, string sParam)
	{
		if (theMovie != null)
		{
			theMovie.Invoke(sFunc, sParam);
		}
	}
	
	protected void CallFlashI2(string sFunc, int iParam1, int iParam2)
	{
		if (theMovie != null)
		{
			theMovie.Invoke(sFunc, iParam1, iParam2);
		}
	}
	
	/// <summary>
	/// Drops the call unless the array has exactly ten items, matching the ten-argument function in
	/// the movie.
	/// </summary>
	protected void CallFlashI10(string sFunc, int[] iParams)
	{
		if (theMovie != null && iParams.Length == 10)
		{
			theMovie.Invoke(sFunc, iParams[0], iParams[1], iParams[2], iParams[3], iParams[4], iParams[5], iParams[6], iParams[7], iParams[8], iParams[9]);
		}
	}
	
	/// <summary>
	/// Floats are widened to double before invoking, for the F2 and F4 forms.
	/// </summary>
	protected void CallFlashF2(string sFunc, float f1, float f2)
	{
		if (theMovie != null)
		{
			theMovie.Invoke(sFunc, (double)f1, (double)f2);
		}
	}
	
	protected void CallFlashF4(string sFunc, float f1, float f2, float f3, float f4)
	{
		if (theMovie != null)
		{
			theMovie.Invoke(sFunc, (double)f1, (double)f2, (double)f3, (double)f4);
		}
	}
	
	/// <summary>
	/// Passes a non-empty key name on to the movie as a button press; a null or empty key is
	/// ignored.
	/// </summary>
	public void ConsloeKey(string sKey)
	{
		if (string.IsNullOrEmpty(sKey))
		{
			return;
		}
		CallFlashI1("onPressButton", sKey);
	}
	
	/// <summary>
	/// Switches to out-of-plane ambience and opens the gameplay page; outside a local duel it also
	/// sends the starting HUD values through JumpToGameCombineUpdate.
	/// </summary>
	public void GoGame()
	{
		EnterSound(4);
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			CallFlashI1("changePage", "gamingLocal");
		}
		else
		{
			CallFlashI1("changePage", "gamingTest");
			JumpToGameCombineUpdate();
		}
	}
	
	/// <summary>
	/// Expects "channel,soundName", for example "1,EUIS_Button". Unknown names, a wrong field count
	/// and channels other than 0 or 1 are ignored; a channel that is not a number parses to 0.
	/// </summary>
	public void playSound(string sSound)
	{
		string[] pParams = sSound.Split(',');
		if (pParams.Length == 2 && m_pUISoundTable.ContainsKey(pParams[1]))
		{
			EUISound eUISound = (EUISound)m_pUISoundTable[pParams[1]];
			if (eUISound < EUISound.EUIS_Max)
			{
				int iChannel = 0;
				int.TryParse(pParams[0], out iChannel);
				if (iChannel >= 0 && iChannel <= 1)
				{
					StaticInfo.m_pSound.PlayerUISound(eUISound, iChannel);
				}
			}
		}
	}
	
	/// <summary>
	/// Modes 1 to 4 choose main menu, slow menu music, in-plane and out-of-plane ambience; any
	/// other mode does nothing.
	/// </summary>
	public void EnterSound(int iMode)
	{
		if (null == StaticInfo.m_pSound)
		{
			return;
		}
		if (iMode == 1)
		{
			StaticInfo.m_pSound.SwitchState(EAmbiState.EAS_MainMenu);
		}
		else if (iMode == 2)
		{
			StaticInfo.m_pSound.SwitchState(EAmbiState.EAS_MainMenuSlowMusic);
		}
		else if (iMode == 3)
		{
			StaticInfo.m_pSound.SwitchState(EAmbiState.EAS_InPlane);
		}
		else if (iMode == 4)
		{
			StaticInfo.m_pSound.SwitchState(EAmbiState.EAS_OutPlane);
		}
	}
	
	/// <summary>
	/// Maps the movie's music index to EnterSound modes: 0 to 1, 1 to 2, 2 to 4 and 3 to 3. Text
	/// that is not a number parses to 0 and plays main-menu music.
	/// </summary>
	public void changeMusic(string sParams)
	{
		int iMusic = 0;
		int.TryParse(sParams, out iMusic);
		if (iMusic == 0)
		{
			EnterSound(1);
		}
		else if (iMusic == 1)
		{
			EnterSound(2);
		}
		else if (iMusic == 2)
		{
			EnterSound(4);
		}
		else if (iMusic == 3)
		{
			EnterSound(3);
		}
	}
	
	/// <summary>
	/// During play the back key acts like the pause button; elsewhere the movie decides what back
	/// means.
	/// </summary>
	public void BackPressed()
	{
		if (StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming)
		{
			GamePressButtonIdentified(EGameButton.EGB_Pause);
		}
		else
		{
			CallFlash0("onPressBack");
		}
	}
	
	public void ConsolePausePress()
	{
		if (StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming)
		{
			GamePressButtonIdentified(EGameButton.EGB_Pause);
		}
	}
	
	/// <summary>
	/// Saves player data, props and collections before quitting, because quitting ends the process.
	/// </summary>
	public void androidExit()
	{
		ODataManager.Save();
		StaticInfo.m_pPropManager.Save();
		StaticInfo.m_pCollect.SaveCollectionData();
		AndroidWarper.Quit();
	}
	
	/// <summary>
	/// Answers with a fixed version string that differs only by platform.
	/// </summary>
	public void getVersion()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CallFlashI1("updateVersion", "1.3,1,2,1");
		}
		else
		{
			CallFlashI1("updateVersion", "1.3,2,2,1");
		}
	}
	
	public void getHasInternetConnection()
	{
		CallFlashI1("updateHasInternetConnection", (Application.internetReachability != NetworkReachability.NotReachable) ? "1" : "0");
	}
	
	/// <summary>
	/// Fixed list of offer-wall entries, in the same names used by exchangeCoins and earnCoins.
	/// </summary>
	public void getHidenIntegralWallList()
	{
		CallFlashI1("updateHidenIntegralWallList", "EIAPT_DOMOB,EIAPT_LIME");
	}
	
	public void getAndroidVersion()
	{
		CallFlashI1("updateAndroidVersion", AInitializer.m_sChannelID);
	}
	
	/// <summary>
	/// A known board name starts a request for ranks 0 to 99 that includes the user's ID, and
	/// Update parses the reply when it arrives; an unknown name gets the empty error reply at once.
	/// </summary>
	public void getRankAndroid(string sLeaderBoard)
	{
		if (m_pLeaderboardTable.ContainsKey(sLeaderBoard))
		{
			ELeaderBoard eLeaderBoard = (ELeaderBoard)m_pLeaderboardTable[sLeaderBoard];
			m_iLeaderboardState = 1;
			m_eBoard = eLeaderBoard;
			string url = "http://rank.example/rank/showrank.php?nameid=" + StaticInfo.m_pGameCenter.m_sUserID + "&rank=" + StaticInfo.EscapeURL(eLeaderBoard.ToString()) + "&start=0&end=99";
			m_pLeaderboard = new WWW(url);
		}
		else
		{
			LeaderBoardReturnError();
		}
	}
	
	/// <summary>
	/// Expects a reply in which a "&lt;/sep&gt;" marker splits the board from the player's own
	/// entry. If the marker is missing or at position 0, the error reply is sent. Board rows become
	/// "rank,name,isMe,score;". The player's row is added after "&amp;&amp;" only when it belongs
	/// to this user and has a positive score; otherwise the payload ends with "&amp;&amp;", for
	/// example "1,A,0,500;2,B,1,300;&amp;&amp;".
	/// </summary>
	public void ParseLeaderBoard(string sText)
	{
		int iSepIndex = sText.IndexOf("</sep>", StringComparison.Ordinal);
		if (iSepIndex < 1)
		{
			Debug.Log("1");
			LeaderBoardReturnError();
			return;
		}
		// The board part keeps text up to and including the marker's first character, and the own
		// part starts at the marker itself.
		string sBoardPart = sText.Substring(0, iSepIndex + 1);
		string sMyPart = sText.Substring(iSepIndex);
		string[] pRanks = StaticInfo.XmlReader(sBoardPart, "rnk");
		string[] pNames = StaticInfo.XmlReader(sBoardPart, "name");
		string[] pIDs = StaticInfo.XmlReader(sBoardPart, "id");
		string[] pScores = StaticInfo.XmlReader(sBoardPart, "score");
		string sRankText = string.Empty;
		// All four tag lists must have the same non-zero length, so every row has a rank, name, ID
		// and score.
		if (pRanks.Length > 0 && pRanks.Length == pNames.Length && pRanks.Length == pScores.Length && pRanks.Length == pIDs.Length)
		{
			for (int i = 0; i < pRanks.Length; i++)
			{
				sRankText = sRankText + pRanks[i] + ",";
				// Names arrive URL-escaped and are unescaped before they go into the payload.
				sRankText = sRankText + WWW.UnEscapeURL(pNames[i]) + ",";
				if (pIDs[i].Equals(StaticInfo.m_pGameCenter.m_sUserID))
				{
					sRankText += "1,";
				}
				else
				{
					sRankText += "0,";
				}
				sRankText = sRankText + pScores[i] + ";";
			}
		}
		else
		{
			Debug.Log("2");
			LeaderBoardReturnError();
			return;
		}
		string[] pMyRanks = StaticInfo.XmlReader(sMyPart, "rnk");
		string[] pMyNames = StaticInfo.XmlReader(sMyPart, "name");
		string[] pMyIDs = StaticInfo.XmlReader(sMyPart, "id");
		string[] pMyScores = StaticInfo.XmlReader(sMyPart, "score");
		string sMyRankText = string.Empty;
		bool bHasMyScore = false;
		if (pMyRanks.Length > 0 && pMyRanks.Length == pMyNames.Length && pMyRanks.Length == pMyIDs.Length && pMyRanks.Length == pMyScores.Length)
		{
			for (int j = 0; j < pMyRanks.Length; j++)
			{
				sMyRankText = sMyRankText + pMyRanks[j] + ",";
				sMyRankText = sMyRankText + WWW.UnEscapeURL(pMyNames[j]) + ",";
				if (pMyIDs[j].Equals(StaticInfo.m_pGameCenter.m_sUserID))
				{
					sMyRankText += "1,";
					int iMyScore = 0;
					int.TryParse(pMyScores[j], out iMyScore);
					if (iMyScore > 0)
					{
						bHasMyScore = true;
					}
				}
				else
				{
					sMyRankText += "0,";
				}
				sMyRankText = sMyRankText + pMyScores[j] + ";";
			}
		}
		if (!bHasMyScore)
		{
			CallFlashI1("updateRankAndroid", sRankText + "&&");
		}
		else
		{
			CallFlashI1("updateRankAndroid", sRankText + "&&" + sMyRankText);
		}
	}
	
	/// <summary>
	/// An empty payload tells the movie the leaderboard failed.
	/// </summary>
	public void LeaderBoardReturnError()
	{
		CallFlashI1("updateRankAndroid", string.Empty);
	}
	
	/// <summary>
	/// Asks for the top five (ranks 0 to 4) without the user's ID; Update parses the reply through
	/// GameOverParseLeaderBoard.
	/// </summary>
	public void GameOverRankAndroid(ELeaderBoard eLeaderBoard)
	{
		m_iGameOverLeaderboardState = 1;
		string url = "http://rank.example/rank/showrank.php?rank=" + StaticInfo.EscapeURL(eLeaderBoard.ToString()) + "&start=0&end=4";
		m_pGameOverLeaderboard = new WWW(url);
	}
	
	/// <summary>
	/// Same row check as ParseLeaderBoard, but without a marker, and each row is ordered
	/// "rank,name,score,isMe;" with the flag last.
	/// </summary>
	public void GameOverParseLeaderBoard(string sText)
	{
		string[] pRanks = StaticInfo.XmlReader(sText, "rnk");
		string[] pNames = StaticInfo.XmlReader(sText, "name");
		string[] pIDs = StaticInfo.XmlReader(sText, "id");
		string[] pScores = StaticInfo.XmlReader(sText, "score");
		string sRankText = string.Empty;
		if (pRanks.Length > 0 && pRanks.Length == pNames.Length && pRanks.Length == pScores.Length && pRanks.Length == pIDs.Length)
		{
			for (int i = 0; i < pRanks.Length; i++)
			{
				sRankText = sRankText + pRanks[i] + ",";
				sRankText = sRankText + WWW.UnEscapeURL(pNames[i]) + ",";
				sRankText = sRankText + pScores[i] + ",";
				if (pIDs[i].Equals(StaticInfo.m_pGameCenter.m_sUserID))
				{
					sRankText += "1;";
				}
				else
				{
					sRankText += "0;";
				}
			}
			CallFlashI1("updateLeaderBoard", sRankText);
		}
		else
		{
			GameOverLeaderBoardReturnError();
		}
	}
	
	public void GameOverLeaderBoardReturnError()
	{
		CallFlashI1("updateLeaderBoard", string.Empty);
	}
	
	public void OnAchievement(EArchievmentsType eArch)
	{
		CallFlashI1("onGetAchievement", eArch.ToString());
	}
	
	/// <summary>
	/// Only the name is passed on; the email is not used.
	/// </summary>
	public void OnNameChanged(string sName, string sEmail)
	{
		CallFlashI1("onChangeName", sName);
	}
	
	public void changeName()
	{
		AndroidWarper.CallChangeName(StaticInfo.m_pGameCenter.m_sUserName, StaticInfo.m_pGameCenter.m_sUserEmail, StaticInfo.m_pGameCenter.m_bNameSet);
	}
	
	/// <summary>
	/// Opens a fixed profile page for "sina", "twitter" or "facebook"; any other value is ignored.
	/// </summary>
	public void wb(string sMsg)
	{
		if (sMsg.Equals("sina"))
		{
			StaticInfo.ShowURL("http://weibo.cn/example_studio");
		}
		else if (sMsg.Equals("twitter"))
		{
			StaticInfo.ShowURL("http://twitter.com/ExampleGame");
		}
		else if (sMsg.Equals("facebook"))
		{
			StaticInfo.ShowURL("http://www.facebook.com/examplegames");
		}
	}
	
	/// <summary>
	/// On the first start (TrainningFirstIn still 0, which exitGame sets to 1), it begins a
	/// training run that does not end the game and tops up stock. Fire and ice grenades go into
	/// slots 0 and 1, the other grenades reach at least 20, the bird at least 5 and the super power
	/// at least 2. Everything else is unequipped and the props are saved. Later starts restart a
	/// normal run and ask the movie for the player page.
	/// </summary>
	public void startBtnPushed()
	{
		StaticInfo.m_pWeather.OnGameEnd();
		EnterSound(3);
		int iTrainningFirstIn = PlayerPrefs.GetInt("TrainningFirstIn", 0);
		if (iTrainningFirstIn == 0)
		{
			StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_StartButton);
			StaticInfo.m_pGame.m_bTrainningMode = true;
			StaticInfo.m_pGame.m_fBeforeTrainTime = 0.5f;
			// False here, so newGame and restart do not restore the grenade counts that tutorail
			// saves; these first-run top-ups are kept.
			StaticInfo.m_pGame.m_bShouldTrainOverEndGame = false;
			StaticInfo.m_pGame.RestartGameTrain();
			PropBase[] pProps = StaticInfo.m_pPropManager.ListAllEquipable();
			foreach (PropBase propBase in pProps)
			{
				if (propBase.m_eType == EPropType.EIPT_Grenede_Fire)
				{
					// Slot numbers 0 to 2 are the three in-game grenade buttons and -1 means
					// unequipped; JumpToGameCombineUpdate and setArmory use the same numbering.
					propBase.m_iEquiptedGird = 0;
					if (propBase.GetNumber() < 20)
					{
						propBase.SetNumber(20);
					}
				}
				else if (propBase.m_eType == EPropType.EIPT_Grenede_Ice)
				{
					propBase.m_iEquiptedGird = 1;
					if (propBase.GetNumber() < 20)
					{
						propBase.SetNumber(20);
					}
				}
				else if (propBase.m_eType == EPropType.EIPT_Grenede_Confuse)
				{
					if (propBase.GetNumber() < 20)
					{
						propBase.SetNumber(20);
					}
					propBase.m_iEquiptedGird = -1;
				}
				else if (propBase.m_eType == EPropType.EIPT_Grenede_Flash)
				{
					if (propBase.GetNumber() < 20)
					{
						propBase.SetNumber(20);
					}
					propBase.m_iEquiptedGird = -1;
				}
				else if (propBase.m_eType == EPropType.EIPT_Grenede_Poison)
				{
					if (propBase.GetNumber() < 20)
					{
						propBase.SetNumber(20);
					}
					propBase.m_iEquiptedGird = -1;
				}
				else if (propBase.m_eType == EPropType.EIPT_Grenede_Stum)
				{
					if (propBase.GetNumber() < 20)
					{
						propBase.SetNumber(20);
					}
					propBase.m_iEquiptedGird = -1;
				}
				else if (propBase.m_eType == EPropType.EIPT_ParidiseBird)
				{
					if (propBase.GetNumber() < 5)
					{
						propBase.SetNumber(5);
					}
					propBase.m_iEquiptedGird = -1;
				}
				else if (propBase.m_eType == EPropType.EIPT_SupperNature)
				{
					if (propBase.GetNumber() < 2)
					{
						propBase.SetNumber(2);
					}
					propBase.m_iEquiptedGird = -1;
				}
				else
				{
					propBase.m_iEquiptedGird = -1;
				}
			}
			StaticInfo.m_pPropManager.Save();
		}
		else
		{
			// first_in_equip1 is only written here, set to 1 the first time this branch runs.
			int iFirstInEquip = PlayerPrefs.GetInt("first_in_equip1", 0);
			if (iFirstInEquip == 0)
			{
				PlayerPrefs.SetInt("first_in_equip1", 1);
				PlayerPrefs.Save();
			}
			StaticInfo.m_pGame.m_bTrainningMode = false;
			StaticInfo.m_pGame.m_fBeforeTrainTime = -1f;
			StaticInfo.m_pGame.RestartGame(false, true);
			CallFlash0("player");
		}
	}
	
	/// <summary>
	/// When not connected, only iPhone shows the no-Game-Center notice, but every platform tries to
	/// log in.
	/// </summary>
	public void achievement()
	{
		if (StaticInfo.m_pGameCenter.m_bGameCenterConnected)
		{
			StaticInfo.m_pGameCenter.ShowAchievments();
		}
		else
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				CallFlash0("noGameCenter");
			}
			StaticInfo.m_pGameCenter.LogIn();
		}
	}
	
	public void rank()
	{
		if (StaticInfo.m_pGameCenter.m_bGameCenterConnected)
		{
			StaticInfo.m_pGameCenter.ShowLeaderBoard();
		}
		else
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				CallFlash0("noGameCenter");
			}
			StaticInfo.m_pGameCenter.LogIn();
		}
	}
	
	/// <summary>
	/// Same as rank but without the notice.
	/// </summary>
	public void getRank()
	{
		if (StaticInfo.m_pGameCenter.m_bGameCenterConnected)
		{
			StaticInfo.m_pGameCenter.ShowLeaderBoard();
		}
		else
		{
			StaticInfo.m_pGameCenter.LogIn();
		}
	}
	
	/// <summary>
	/// Builds one record for each news item not shown before; nothing is sent if no item qualifies.
	/// Native-push items also need a show time already past and send
	/// "id,hasURL,title,content,url;". Other items send "id,hasURL,content,url;" with no title.
	/// Language 1 picks the CN texts.
	/// </summary>
	public void CallShowNews(SNewsContent[] pNews)
	{
		if (pNews == null || pNews.Length < 1)
		{
			return;
		}
		string sNews = string.Empty;
		for (int i = 0; i < pNews.Length; i++)
		{
			if (pNews[i].m_bNativePush)
			{
				// Skips the item if it was ever shown, or if its show time is not earlier than
				// now.
				if (ALocalNotificationAndNews.IsNewsEverShow(pNews[i].m_iNewsID) != 0 || !(pNews[i].m_dtShowTime.CompareTo(DateTime.Now) < 0))
				{
					continue;
				}
				sNews = sNews + pNews[i].m_iNewsID.ToString(CultureInfo.InvariantCulture) + ",";
				sNews += ((!pNews[i].m_bWithURL) ? "0," : "1,");
				if (ODataManager.m_iLaunguage == 1)
				{
					sNews = sNews + pNews[i].m_sTitleCN + ",";
					sNews = sNews + pNews[i].m_sContentCN + ",";
				}
				else
				{
					sNews = sNews + pNews[i].m_sTitleEN + ",";
					sNews = sNews + pNews[i].m_sContentEN + ",";
				}
				sNews = sNews + pNews[i].m_sURL + ";";
			}
			else if (ALocalNotificationAndNews.IsNewsEverShow(pNews[i].m_iNewsID) == 0)
			{
				sNews = sNews + pNews[i].m_iNewsID.ToString(CultureInfo.InvariantCulture) + ",";
				sNews += ((!pNews[i].m_bWithURL) ? "0," : "1,");
				if (ODataManager.m_iLaunguage == 1)
				{
					sNews = sNews + pNews[i].m_sContentCN + ",";
				}
				else
				{
					sNews = sNews + pNews[i].m_sContentEN + ",";
				}
				sNews = sNews + pNews[i].m_sURL + ";";
			}
		}
		if (!string.IsNullOrEmpty(sNews))
		{
			CallFlashI1("showNews", sNews);
		}
	}
	
	/// <summary>
	/// Marks each comma-separated ID as read under news_state_&lt;id&gt;. TryParse writes 0 when an
	/// entry is not a number, so such an entry is stored as ID 0.
	/// </summary>
	public void readNews(string sNewsID)
	{
		string[] pNewsIDs = sNewsID.Split(',');
		int iNewsID = -1;
		for (int i = 0; i < pNewsIDs.Length; i++)
		{
			int.TryParse(pNewsIDs[i], out iNewsID);
			if (iNewsID >= 0)
			{
				PlayerPrefs.SetInt("news_state_" + iNewsID.ToString(CultureInfo.InvariantCulture), 1);
			}
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The URL arrives escaped and is unescaped before opening.
	/// </summary>
	public void geturl(string sURL)
	{
		StaticInfo.ShowURL(WWW.UnEscapeURL(sURL));
	}
	
	public void getScoreMultiplier()
	{
		CallFlashI1("updateScoreMultiplier", StaticInfo.m_pMission.m_iCurrentGrade.ToString(CultureInfo.InvariantCulture));
	}
	
	public void getSkipMissionCost()
	{
		CallFlashI1("updateSkipMissionCost", StaticInfo.m_pMission.GetRefreshMissionCoin().ToString(CultureInfo.InvariantCulture));
	}
	
	/// <summary>
	/// Above grade 30 only the first mission slot is listed; otherwise up to three. Each entry ends
	/// ",0;", so none is shown as finished.
	/// </summary>
	public void getCurrentMission()
	{
		string sMissions = string.Empty;
		if (StaticInfo.m_pMission.m_iCurrentGrade > 30)
		{
			if (StaticInfo.m_pMission.m_pCurrentMissions[0] != null)
			{
				sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[0].GetMissionFlashString() + ",0;";
			}
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				if (StaticInfo.m_pMission.m_pCurrentMissions[i] != null)
				{
					sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[i].GetMissionFlashString() + ",0;";
				}
			}
		}
		CallFlashI1("updateCurrentMission", sMissions);
	}
	
	/// <summary>
	/// Three cases. If not all missions are finished, the current missions are sent with their
	/// finished flags (above grade 30, old and current first mission, separated by "&amp;&amp;").
	/// If all are finished right after the million goal, onMillionComplete gets the finished old
	/// mission "&amp;&amp;" the new one. Otherwise the old list, with flags, and the new unfinished
	/// list are sent, separated by "&amp;&amp;".
	/// </summary>
	public void getCurrentMissionGameOver()
	{
		bool bAllMissionFinished = StaticInfo.m_pMission.m_bLashHasAllMissionFinished;
		string sMissions = string.Empty;
		string sFinished = ",1;";
		string sUnfinished = ",0;";
		if (!bAllMissionFinished)
		{
			if (StaticInfo.m_pMission.m_iCurrentGrade > 30)
			{
				if (StaticInfo.m_pMission.m_pOldMissions[0] != null && StaticInfo.m_pMission.m_pCurrentMissions[0] != null)
				{
					sMissions = sMissions + StaticInfo.m_pMission.m_pOldMissions[0].GetMissionFlashString() + sUnfinished;
					sMissions += "&&";
					sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[0].GetMissionFlashString() + sUnfinished;
				}
				else
				{
					// With no old mission to show, the current first mission fills both sides of
					// "&&".
					sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[0].GetMissionFlashString() + sUnfinished;
					sMissions += "&&";
					sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[0].GetMissionFlashString() + sUnfinished;
				}
			}
			else
			{
				for (int i = 0; i < 3; i++)
				{
					if (StaticInfo.m_pMission.m_pCurrentMissions[i] != null)
					{
						sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[i].GetMissionFlashString() + ((!StaticInfo.m_pMission.m_bLastMissionFinished[i]) ? sUnfinished : sFinished);
					}
				}
			}
			CallFlashI1("updateCurrentMission", sMissions);
		}
		else if (StaticInfo.m_pMission.m_bJustFinish1M)
		{
			string sOldMissions = string.Empty;
			string sNewMissions = string.Empty;
			if (StaticInfo.m_pMission.m_pOldMissions[0] != null)
			{
				sOldMissions = sOldMissions + StaticInfo.m_pMission.m_pOldMissions[0].GetMissionFlashString() + sFinished;
			}
			if (StaticInfo.m_pMission.m_pCurrentMissions[0] != null)
			{
				sNewMissions = sNewMissions + StaticInfo.m_pMission.m_pCurrentMissions[0].GetMissionFlashString() + sUnfinished;
			}
			CallFlashI1("onMillionComplete", sOldMissions + "&&" + sNewMissions);
		}
		else
		{
			string sOldMissions = string.Empty;
			string sNewMissions = string.Empty;
			if (StaticInfo.m_pMission.m_pOldMissions[0] != null)
			{
				sOldMissions = sOldMissions + StaticInfo.m_pMission.m_pOldMissions[0].GetMissionFlashString() + ((!StaticInfo.m_pMission.m_bLastMissionFinished[0]) ? sUnfinished : sFinished);
			}
			// Old slots 2 and 3 appear only below grade 32, and new slots 2 and 3 only below grade
			// 31; at grade 31 the old side can list three missions while the new side lists one.
			if (StaticInfo.m_pMission.m_pOldMissions[1] != null && StaticInfo.m_pMission.m_iCurrentGrade < 32)
			{
				sOldMissions = sOldMissions + StaticInfo.m_pMission.m_pOldMissions[1].GetMissionFlashString() + ((!StaticInfo.m_pMission.m_bLastMissionFinished[1]) ? sUnfinished : sFinished);
			}
			if (StaticInfo.m_pMission.m_pOldMissions[2] != null && StaticInfo.m_pMission.m_iCurrentGrade < 32)
			{
				sOldMissions = sOldMissions + StaticInfo.m_pMission.m_pOldMissions[2].GetMissionFlashString() + ((!StaticInfo.m_pMission.m_bLastMissionFinished[2]) ? sUnfinished : sFinished);
			}
			if (StaticInfo.m_pMission.m_pCurrentMissions[0] != null)
			{
				sNewMissions = sNewMissions + StaticInfo.m_pMission.m_pCurrentMissions[0].GetMissionFlashString() + sUnfinished;
			}
			if (StaticInfo.m_pMission.m_pCurrentMissions[1] != null && StaticInfo.m_pMission.m_iCurrentGrade < 31)
			{
				sNewMissions = sNewMissions + StaticInfo.m_pMission.m_pCurrentMissions[1].GetMissionFlashString() + sUnfinished;
			}
			if (StaticInfo.m_pMission.m_pCurrentMissions[2] != null && StaticInfo.m_pMission.m_iCurrentGrade < 31)
			{
				sNewMissions = sNewMissions + StaticInfo.m_pMission.m_pCurrentMissions[2].GetMissionFlashString() + sUnfinished;
			}
			CallFlashI1("updateCurrentMission", sOldMissions + "&&" + sNewMissions);
		}
	}
	
	/// <summary>
	/// Expects "unit,price"; unit 0 pays in coins, any other unit in stars. A malformed request or
	/// a balance below the price returns with nothing changed. On success, the uncompleted missions
	/// are refreshed and saved, and the movie gets the old and new lists followed by the new
	/// balance.
	/// </summary>
	public void skipMission(string sParams)
	{
		string[] pParams = sParams.Split(',');
		int iPriceUnit = 0;
		int iPrice = 0;
		if (pParams.Length != 2 || !int.TryParse(pParams[0], out iPriceUnit) || !int.TryParse(pParams[1], out iPrice))
		{
			return;
		}
		if (iPriceUnit == 0)
		{
			if (ODataManager.GetCoin() >= iPrice)
			{
				ODataManager.SubCoin(iPrice);
			}
			else
			{
				return;
			}
		}
		else if (ODataManager.GetStar() >= iPrice)
		{
			ODataManager.SetCoin(0);
			ODataManager.SubStar(iPrice);
		}
		else
		{
			return;
		}
		string sMissions = string.Empty;
		StaticInfo.m_pMission.RefreshNoCompleteMission();
		ODataManager.Save();
		StaticInfo.m_pMission.Save();
		StaticInfo.m_pCollect.SaveCollectionData();
		StaticInfo.m_pSound.PlayerUISound((EUISound)12, 1);
		// Above grade 30 the reply is "old0,0;&&current0,0;"; otherwise up to three missions on
		// each side of "&&".
		if (StaticInfo.m_pMission.m_iCurrentGrade > 30)
		{
			if (StaticInfo.m_pMission.m_pOldMissions[0] != null)
			{
				sMissions = sMissions + StaticInfo.m_pMission.m_pOldMissions[0].GetMissionFlashString() + ",0;";
			}
			sMissions += "&&";
			if (StaticInfo.m_pMission.m_pCurrentMissions[0] != null)
			{
				sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[0].GetMissionFlashString() + ",0;";
			}
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				if (StaticInfo.m_pMission.m_pOldMissions[i] != null)
				{
					sMissions = sMissions + StaticInfo.m_pMission.m_pOldMissions[i].GetMissionFlashString() + ",0;";
				}
			}
			sMissions += "&&";
			for (int j = 0; j < 3; j++)
			{
				if (StaticInfo.m_pMission.m_pCurrentMissions[j] != null)
				{
					sMissions = sMissions + StaticInfo.m_pMission.m_pCurrentMissions[j].GetMissionFlashString() + ",0;";
				}
			}
		}
		CallFlashI1("refreshMission", sMissions);
		getUserCoins();
	}
	
	/// <summary>
	/// Sends three reward values for GetFinalRewardCoin(-1), (0) and (1). Grades 32 to 59 send all
	/// three, grade 31 sends 0 first, grade 60 sends 0 last, and every other grade sends "0,0,0".
	/// </summary>
	public void getCurrentMissionCoins()
	{
		if (StaticInfo.m_pMission.m_iCurrentGrade < 60 && StaticInfo.m_pMission.m_iCurrentGrade > 31)
		{
			CallFlashI1("updateCurrentMissionCoins", string.Format("{0},{1},{2}", StaticInfo.m_pMission.GetFinalRewardCoin(-1), StaticInfo.m_pMission.GetFinalRewardCoin(0), StaticInfo.m_pMission.GetFinalRewardCoin(1)));
		}
		else if (StaticInfo.m_pMission.m_iCurrentGrade == 31)
		{
			CallFlashI1("updateCurrentMissionCoins", string.Format("0,{0},{1}", StaticInfo.m_pMission.GetFinalRewardCoin(0), StaticInfo.m_pMission.GetFinalRewardCoin(1)));
		}
		else if (StaticInfo.m_pMission.m_iCurrentGrade == 60)
		{
			CallFlashI1("updateCurrentMissionCoins", string.Format("{0},{1},0", StaticInfo.m_pMission.GetFinalRewardCoin(-1), StaticInfo.m_pMission.GetFinalRewardCoin(0)));
		}
		else
		{
			CallFlashI1("updateCurrentMissionCoins", "0,0,0");
		}
	}
	
	/// <summary>
	/// After claiming, it refreshes both the balance and the skip cost, since the claim can change
	/// both.
	/// </summary>
	public void takeMillionReward()
	{
		StaticInfo.m_pMission.GetFinalRward();
		getUserCoins();
		getSkipMissionCost();
	}
	
	/// <summary>
	/// Modes 1 and 2 start the same single-player run with HP 4 plus 2 per HP upgrade grade; grade
	/// 3 gives 3 × 2 + 4 = 10. Mode 3 starts a local duel with a fixed HP of 10. Any other mode
	/// does nothing.
	/// </summary>
	public void startGame(string sMode)
	{
		int iMode = 0;
		int.TryParse(sMode, out iMode);
		if (iMode == 1)
		{
			StaticInfo.m_pGame.m_bNativeDeul = false;
			ConstantValues.m_iPlayerFullHP = 4;
			if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() > 0)
			{
				ConstantValues.m_iPlayerFullHP = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() * 2 + 4;
			}
			StaticInfo.m_pGame.SetState(EGameState.EGS_StartMovie);
			StaticInfo.m_pGame.m_bJump = true;
		}
		else if (iMode == 2)
		{
			StaticInfo.m_pGame.m_bNativeDeul = false;
			ConstantValues.m_iPlayerFullHP = 4;
			if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() > 0)
			{
				ConstantValues.m_iPlayerFullHP = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() * 2 + 4;
			}
			StaticInfo.m_pGame.SetState(EGameState.EGS_StartMovie);
			StaticInfo.m_pGame.m_bJump = true;
		}
		else if (iMode == 3)
		{
			StaticInfo.m_pGame.m_bNativeDeul = true;
			ConstantValues.m_iPlayerFullHP = 10;
			StaticInfo.m_pGame.SetState(EGameState.EGS_StartMovie);
			StaticInfo.m_pGame.m_bJump = true;
		}
	}
	
	public void getCareer()
	{
		// Ten fields in a fixed order that the movie reads by position: best score, jumps, coins
		// in one run, seconds played, total coins, item, grenade, super power, second-chance and
		// plane uses.
		string sCareer = ODataManager.m_iBestScore.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iJumpTime.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iCoinOneRun.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iPlaySecond.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iTotalCoin.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iItemUse.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iGrenadeUse.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iSuperPowerUSe.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iSencondUse.ToString(CultureInfo.InvariantCulture) + "," + ODataManager.m_iWarPlaneUse.ToString(CultureInfo.InvariantCulture);
		CallFlashI1("updateCareer", sCareer);
	}
	
	public void goBackMainMenu()
	{
		StaticInfo.m_pNews.JumpFullScreenAds(EChartboostPos.ECP_MainEnter);
		EnterSound(1);
	}
	
	/// <summary>
	/// One "name,0|1;" record for every achievement, where 1 means unlocked.
	/// </summary>
	public void getAchievementList()
	{
		string sAchievements = string.Empty;
		for (int i = 0; i < (int)EArchievmentsType.EAT_Max; i++)
		{
			sAchievements = sAchievements + ((EArchievmentsType)i).ToString() + "," + ((!StaticInfo.m_pGameCenter.m_bSRArchievements[i]) ? "0" : "1") + ";";
		}
		CallFlashI1("updateAchievementList", sAchievements);
	}
	
	/// <summary>
	/// Android only: one channel ID opens a fixed page, and every other channel uses the platform's
	/// more-games call.
	/// </summary>
	public void moreGames()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (AInitializer.m_sChannelID.Equals("000032"))
			{
				StaticInfo.ShowURL("http://wapgame.189.cn/c/index.html?CAF=YOUR_CAF_ID");
			}
			else
			{
				AndroidWarper.CallMoreGame();
			}
		}
	}
	
	/// <summary>
	/// Expects exactly four fields "name,type,unit,price". Type 0 buys a prop, 1 unlocks a research
	/// item, 2 starts an IAP. Types 0 and 1, and any malformed request, always end with
	/// onBuyItemComplete and fresh coin and shop data, whether or not anything was bought. Type 2
	/// returns early because OnIAPDone or OnIAPFail sends the completion later.
	/// </summary>
	public void buy(string sParams)
	{
		string[] pParams = sParams.Split(',');
		if (pParams.Length == 4)
		{
			int iBuyType = -1;
			int.TryParse(pParams[1], out iBuyType);
			if (iBuyType == 0)
			{
				if (m_pPropTable.ContainsKey(pParams[0]))
				{
					// The (byte) unboxing works only because EPropType has byte as its underlying
					// type; unboxing a boxed enum to any other integral type throws
					// InvalidCastException.
					EPropType eCell = (EPropType)(byte)m_pPropTable[pParams[0]];
					// The piggy-bank upgrade needs the PiggyBank collection and the magnet needs
					// BigMagnet; unit and price must both parse.
					bool bCanBuy = !(eCell == EPropType.EIPT_UpgradePiggyBank && !StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank));
					bCanBuy = (bCanBuy && !(eCell == EPropType.EIPT_Magnet && !StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BigMagnet)));
					int iPrice = -1;
					int iPriceUnit = -1;
					bCanBuy = (bCanBuy && int.TryParse(pParams[2], out iPriceUnit));
					bCanBuy = (bCanBuy && int.TryParse(pParams[3], out iPrice));
					// CanRealyBuy is the left operand, so it runs even when bCanBuy is already
					// false; a non-zero unit means stars.
					if (StaticInfo.m_pPropManager.m_pAllProps[(int)(byte)eCell].CanRealyBuy(iPrice, (iPriceUnit != 0) ? EPriceUnit.EPU_Star : EPriceUnit.EPU_Coin) && bCanBuy)
					{
						SOneBuy sData = new SOneBuy();
						sData.m_iMoney = ODataManager.GetCoin();
						// Star spending is logged as a negative amount and coin spending as
						// positive, for example 30 stars as -30; m_iMoney is the coin balance
						// before the purchase.
						sData.m_iMoneySpend = ((iPriceUnit != 0) ? (-iPrice) : iPrice);
						sData.m_sBoughtIitemName = StaticInfo.m_pPropManager.m_pAllProps[(int)(byte)eCell].m_sName;
						sData.m_iGrade = StaticInfo.m_pPropManager.m_pAllProps[(int)(byte)eCell].GetGrade();
						StaticInfo.m_pOnlineStatics.CommitBuyData(sData);
						m_iBombBought[(int)(byte)eCell]++;
						// The current price is read before Buy is called, so it is the price of
						// this purchase.
						m_iTotalSpend += StaticInfo.m_pPropManager.m_pAllProps[(int)(byte)eCell].GetPriceNow();
						StaticInfo.m_pSound.PlayerUISound((EUISound)6);
						StaticInfo.m_pPropManager.m_pAllProps[(int)(byte)eCell].Buy(iPrice, (iPriceUnit != 0) ? EPriceUnit.EPU_Star : EPriceUnit.EPU_Coin);
						StaticInfo.m_pPropManager.Save();
						ODataManager.Save();
						StaticInfo.m_pCollect.SaveCollectionData();
					}
				}
			}
			else if (iBuyType == 1)
			{
				if (m_pResearchTable.ContainsKey(pParams[0]))
				{
					ECollectionType eType = (ECollectionType)(byte)m_pResearchTable[pParams[0]];
					// Unlock's result picks a success or a failure sound; no other feedback is
					// sent for research.
					if (StaticInfo.m_pCollect.Unlock(eType))
					{
						StaticInfo.m_pSound.PlayerUISound((EUISound)11);
					}
					else
					{
						StaticInfo.m_pSound.PlayerUISound((EUISound)15);
					}
				}
			}
			else if (iBuyType == 2)
			{
				// Concatenating the array logs its type name, not its contents.
				Debug.Log("receive flash call buy" + pParams);
				if (m_pIAPTable.ContainsKey(pParams[0]))
				{
					m_sIAPLast = pParams[0];
					StaticInfo.m_pIAPManager.BuyIAP((EIAPType)(byte)m_pIAPTable[pParams[0]]);
					return;
				}
			}
		}
		CallFlash0("onBuyItemComplete");
		getUserCoins();
		getShopItemList();
	}
	
	/// <summary>
	/// Resets the per-visit counters that leaveShop checks for achievements.
	/// </summary>
	public void enterShop()
	{
		StaticInfo.m_pNews.JumpFullScreenAds(EChartboostPos.ECP_ShopEnter);
		StaticInfo.m_pNews.ShowBannerAds();
		m_iTotalSpend = 0;
		for (int i = 0; i < m_iBombBought.Length; i++)
		{
			m_iBombBought[i] = 0;
		}
	}
	
	/// <summary>
	/// Reports the spending achievement once the prices added up this visit exceed 15000. It
	/// reports the grenade achievement once the six grenade types bought this visit reach 10
	/// together, for example 4 fire plus 6 ice.
	/// </summary>
	public void leaveShop()
	{
		StaticInfo.m_pNews.HideBannerAds();
		if (!m_bGameCenterFatCatSend && m_iTotalSpend > 15000)
		{
			m_bGameCenterFatCatSend = true;
			StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_fat_cat);
		}
		if (!m_bGameCenterBombLoverSend)
		{
			int iGrenadesBought = 0;
			iGrenadesBought += m_iBombBought[(int)EPropType.EIPT_Grenede_Fire];
			iGrenadesBought += m_iBombBought[(int)EPropType.EIPT_Grenede_Ice];
			iGrenadesBought += m_iBombBought[(int)EPropType.EIPT_Grenede_Flash];
			iGrenadesBought += m_iBombBought[(int)EPropType.EIPT_Grenede_Poison];
			iGrenadesBought += m_iBombBought[(int)EPropType.EIPT_Grenede_Confuse];
			iGrenadesBought += m_iBombBought[(int)EPropType.EIPT_Grenede_Stum];
			if (iGrenadesBought >= 10)
			{
				m_bGameCenterBombLoverSend = true;
				StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_grenades_lover);
			}
		}
	}
	
	/// <summary>
	/// Sends six fields per prop: "type,amount,price,slot,0,unlocked;". Upgrade props send their
	/// grade as the amount and the others their count. The unlocked flag depends on a collection
	/// for the magnet (BigMagnet), the piggy bank (PiggyBank) and the cases (BombFire), and is 1
	/// for everything else.
	/// </summary>
	public void getUserArmory()
	{
		string sArmory = string.Empty;
		for (int i = 0; i < StaticInfo.m_pPropManager.m_pAllProps.Length; i++)
		{
			PropBase propBase = StaticInfo.m_pPropManager.m_pAllProps[i];
			if (propBase != null)
			{
				if (propBase.m_eType == EPropType.EIPT_UpgradeCloth || propBase.m_eType == EPropType.EIPT_UpgradeHP || propBase.m_eType == EPropType.EIPT_UpgradePiggyBank || propBase.m_eType == EPropType.EIPT_UpgradeHelmet)
				{
					sArmory = sArmory + propBase.m_eType.ToString() + ",";
					sArmory = sArmory + propBase.GetGrade().ToString(CultureInfo.InvariantCulture) + ",";
					sArmory = sArmory + propBase.GetPriceNow().ToString(CultureInfo.InvariantCulture) + ",";
					sArmory = sArmory + propBase.m_iEquiptedGird.ToString(CultureInfo.InvariantCulture) + ",";
					sArmory += "0,";
					if (propBase.m_eType == EPropType.EIPT_Magnet)
					{
						sArmory += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BigMagnet)) ? "0;" : "1;");
					}
					else if (propBase.m_eType == EPropType.EIPT_UpgradePiggyBank)
					{
						sArmory += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank)) ? "0;" : "1;");
					}
					else if (propBase.m_eType == EPropType.EIPT_SmallCase || propBase.m_eType == EPropType.EIPT_BigCase)
					{
						sArmory += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BombFire)) ? "0;" : "1;");
					}
					else
					{
						sArmory += "1;";
					}
				}
				else
				{
					sArmory = sArmory + propBase.m_eType.ToString() + ",";
					sArmory = sArmory + propBase.GetNumber().ToString(CultureInfo.InvariantCulture) + ",";
					sArmory = sArmory + propBase.GetPriceNow().ToString(CultureInfo.InvariantCulture) + ",";
					sArmory = sArmory + propBase.m_iEquiptedGird.ToString(CultureInfo.InvariantCulture) + ",";
					sArmory += "0,";
					if (propBase.m_eType == EPropType.EIPT_Magnet)
					{
						sArmory += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BigMagnet)) ? "0;" : "1;");
					}
					else if (propBase.m_eType == EPropType.EIPT_UpgradePiggyBank)
					{
						sArmory += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank)) ? "0;" : "1;");
					}
					else if (propBase.m_eType == EPropType.EIPT_SmallCase || propBase.m_eType == EPropType.EIPT_BigCase)
					{
						sArmory += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BombFire)) ? "0;" : "1;");
					}
					else
					{
						sArmory += "1;";
					}
				}
			}
		}
		CallFlashI1("updateUserArmory", sArmory);
	}
	
	/// <summary>
	/// Counts the listed names that can be acted on now and replies "column,count", echoing the
	/// column object. A prop counts when it has a positive price, CanBuy and CanGet are true, and
	/// its collection is unlocked where one is needed. A research item counts when it is still
	/// locked and its star cost is within the star balance. Names found in neither table are
	/// ignored.
	/// </summary>
	public void getItemCount(object iCollum, string sItems)
	{
		int iCount = 0;
		string[] pItems = sItems.Split(',');
		foreach (string sItem in pItems)
		{
			if (m_pPropTable.ContainsKey(sItem))
			{
				// The same byte unboxing rule as in buy applies to both tables.
				EPropType eProp = (EPropType)(byte)m_pPropTable[sItem];
				PropBase propBase = StaticInfo.m_pPropManager.m_pAllProps[(int)(byte)eProp];
				if (propBase != null && propBase.GetPriceNow() > 0 && propBase.CanBuy() && propBase.CanGet())
				{
					if (eProp == EPropType.EIPT_UpgradePiggyBank)
					{
						if (StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank))
						{
							iCount++;
						}
					}
					else if (eProp == EPropType.EIPT_Magnet)
					{
						if (StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BigMagnet))
						{
							iCount++;
						}
					}
					else
					{
						iCount++;
					}
				}
			}
			else if (m_pResearchTable.ContainsKey(sItem))
			{
				ECollectionType eType = (ECollectionType)(byte)m_pResearchTable[sItem];
				if (!StaticInfo.m_pCollect.IsUnlocked(eType) && StaticInfo.m_pCollect.m_iUnlockStarNumber[(int)(byte)eType] <= ODataManager.GetStar())
				{
					iCount++;
				}
			}
		}
		CallFlashI1("updateItemCount", string.Format("{0},{1}", iCollum, iCount));
	}
	
	/// <summary>
	/// Sends eight-field records in four groups. Props: type, grade or count, price, slot, 0,
	/// unlocked, 1 if the price unit is not the default, 0. Research: name, 0, star cost, -1, 0,
	/// unlocked, 1, 1. Consumable IAPs with a reward quantity above 0: name, quantity, price text,
	/// -1, sale index + 1, 0, 2, 2. Non-consumables: type, owned flag, price text, -1, sale index +
	/// 1, 0, 2, 2.
	/// </summary>
	public void getShopItemList()
	{
		string sShopList = string.Empty;
		for (int i = 0; i < StaticInfo.m_pPropManager.m_pAllProps.Length; i++)
		{
			PropBase propBase = StaticInfo.m_pPropManager.m_pAllProps[i];
			if (propBase != null)
			{
				sShopList = sShopList + propBase.m_eType.ToString() + ",";
				if (propBase.m_eType == EPropType.EIPT_UpgradeCloth || propBase.m_eType == EPropType.EIPT_UpgradeHP || propBase.m_eType == EPropType.EIPT_UpgradePiggyBank || propBase.m_eType == EPropType.EIPT_UpgradeHelmet)
				{
					sShopList = sShopList + propBase.GetGrade().ToString(CultureInfo.InvariantCulture) + ",";
				}
				else
				{
					sShopList = sShopList + propBase.GetNumber().ToString(CultureInfo.InvariantCulture) + ",";
				}
				sShopList = sShopList + propBase.GetPriceNow().ToString(CultureInfo.InvariantCulture) + ",";
				sShopList = sShopList + propBase.m_iEquiptedGird.ToString(CultureInfo.InvariantCulture) + ",";
				sShopList += "0,";
				if (propBase.m_eType == EPropType.EIPT_Magnet)
				{
					sShopList += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BigMagnet)) ? "0," : "1,");
				}
				else if (propBase.m_eType == EPropType.EIPT_UpgradePiggyBank)
				{
					sShopList += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank)) ? "0," : "1,");
				}
				else if (propBase.m_eType == EPropType.EIPT_SmallCase || propBase.m_eType == EPropType.EIPT_BigCase)
				{
					sShopList += ((!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BombFire)) ? "0," : "1,");
				}
				else
				{
					sShopList += "1,";
				}
				sShopList += ((propBase.GetPriceUnit() != default(EPriceUnit)) ? "1," : "0,");
				sShopList += "0;";
			}
		}
		for (int j = 0; j < (int)ECollectionType.ECT_Max; j++)
		{
			sShopList = sShopList + ((ECollectionType)j).ToString() + ",";
			sShopList += "0,";
			sShopList = sShopList + StaticInfo.m_pCollect.m_iUnlockStarNumber[j].ToString(CultureInfo.InvariantCulture) + ",";
			sShopList += "-1,";
			sShopList += "0,";
			sShopList += ((!StaticInfo.m_pCollect.IsUnlocked((ECollectionType)j)) ? "0," : "1,");
			sShopList += "1,";
			sShopList += "1;";
		}
		for (int k = 0; k < (int)EIAPType.EIAPT_Max; k++)
		{
			if (StaticInfo.m_pIAPManager.m_iRewardQuantity[k] > 0)
			{
				sShopList = sShopList + ((EIAPType)k).ToString() + ",";
				sShopList = sShopList + StaticInfo.m_pIAPManager.m_iRewardQuantity[k].ToString(CultureInfo.InvariantCulture) + ",";
				// Language 1 uses the CN price list and any other language uses the default list.
				sShopList = sShopList + ((ODataManager.m_iLaunguage != 1) ? GetPriceString(StaticInfo.m_pIAPManager.m_fPrices[k]) : GetPriceString(StaticInfo.m_pIAPManager.m_fPricesCN[k])) + ",";
				sShopList += "-1,";
				sShopList = sShopList + (StaticInfo.m_pIAPManager.m_iOnSale + 1).ToString(CultureInfo.InvariantCulture) + ",";
				sShopList += "0,";
				sShopList += "2,";
				sShopList += "2;";
			}
		}
		for (int l = 0; l < StaticInfo.m_pIAPManager.m_sAllNonCusumable.Length; l++)
		{
			sShopList = sShopList + StaticInfo.m_pIAPManager.m_sAllNonCusumable[l].m_eType.ToString() + ",";
			sShopList += ((!StaticInfo.m_pIAPManager.m_sAllNonCusumable[l].m_bObtained) ? "0," : "1,");
			sShopList = sShopList + ((ODataManager.m_iLaunguage != 1) ? GetPriceString(StaticInfo.m_pIAPManager.m_sAllNonCusumable[l].m_fPrice) : GetPriceString(StaticInfo.m_pIAPManager.m_sAllNonCusumable[l].m_fPriceCN)) + ",";
			sShopList += "-1,";
			sShopList = sShopList + (StaticInfo.m_pIAPManager.m_iOnSale + 1).ToString(CultureInfo.InvariantCulture) + ",";
			sShopList += "0,";
			sShopList += "2,";
			sShopList += "2;";
		}
		CallFlashI1("updateShopItemList", sShopList);
	}
	
	/// <summary>
	/// Unequips every prop first, then needs exactly three fields, giving slots 0 to 2 in order; an
	/// empty or unknown field leaves that slot empty. For example ",EIPT_Grenede_Ice," puts ice in
	/// slot 1 only, and a wrong field count leaves everything unequipped.
	/// </summary>
	public void setArmory(string sParams)
	{
		for (int i = 0; i < (int)EPropType.EIPT_Max; i++)
		{
			if (StaticInfo.m_pPropManager.m_pAllProps[i] != null)
			{
				StaticInfo.m_pPropManager.m_pAllProps[i].m_iEquiptedGird = -1;
			}
		}
		string[] pItems = sParams.Split(',');
		if (pItems.Length == 3)
		{
			for (int j = 0; j < 3; j++)
			{
				if (!string.IsNullOrEmpty(pItems[j]) && m_pPropTable.ContainsKey(pItems[j]))
				{
					// Unlike buy, this unboxes straight to EPropType, which is always valid for
					// these boxed values.
					EPropType eCell = (EPropType)m_pPropTable[pItems[j]];
					if (StaticInfo.m_pPropManager.m_pAllProps[(int)eCell] != null)
					{
						StaticInfo.m_pPropManager.m_pAllProps[(int)eCell].m_iEquiptedGird = j;
					}
				}
			}
		}
	}
	
	public void getUserCoins()
	{
		CallFlashI2("updateUserCoins", ODataManager.GetCoin(), ODataManager.GetStar());
	}
	
	/// <summary>
	/// Splits the price into whole units and hundredths for display: 4.99 gives whole 4 and cents
	/// 499 - 400 = 99, so "4.99".
	/// </summary>
	public static string GetPriceString(float fPrice)
	{
		int iCents = Mathf.RoundToInt(fPrice * 100f);
		int iWhole = Mathf.FloorToInt(fPrice);
		iCents -= iWhole * 100;
		return string.Format("{0}.{1}", iWhole, iCents);
	}
	
	/// <summary>
	/// For the six star packages it sends a counter request named "c" + four-digit year + two-digit
	/// month + package index 1 to 6. It then reports "done,type,mode" and refreshes the balance and
	/// shop.
	/// </summary>
	public void OnIAPDone(EIAPType eIAP, bool bDone, int iMode)
	{
		Debug.Log("Call Flash IAP Done");
		if (eIAP == EIAPType.EIAPT_Star01)
		{
			DateTime dtNow = DateTime.Now;
			// Adding 10000 and dropping the first digit pads the year to four digits (year 987
			// becomes "10987", then "0987"), and adding 100 does the same for the month (3 becomes
			// "103", then "03").
			string sYear = (dtNow.Year + 10000).ToString(CultureInfo.InvariantCulture);
			sYear = sYear.Substring(1, 4);
			string sMonth = (dtNow.Month + 100).ToString(CultureInfo.InvariantCulture);
			sMonth = sMonth.Substring(1, 2);
			m_pReporter = new WWW("http://rank.example/counter/addcounter.php?name=c" + sYear + sMonth + "1");
		}
		else if (eIAP == EIAPType.EIAPT_Star03)
		{
			DateTime dtNow = DateTime.Now;
			string sYear = (dtNow.Year + 10000).ToString(CultureInfo.InvariantCulture);
			sYear = sYear.Substring(1, 4);
			string sMonth = (dtNow.Month + 100).ToString(CultureInfo.InvariantCulture);
			sMonth = sMonth.Substring(1, 2);
			m_pReporter = new WWW("http://rank.example/counter/addcounter.php?name=c" + sYear + sMonth + "2");
		}
		else if (eIAP == EIAPType.EIAPT_Star05)
		{
			DateTime dtNow = DateTime.Now;
			string sYear = (dtNow.Year + 10000).ToString(CultureInfo.InvariantCulture);
			sYear = sYear.Substring(1, 4);
			string sMonth = (dtNow.Month + 100).ToString(CultureInfo.InvariantCulture);
			sMonth = sMonth.Substring(1, 2);
			m_pReporter = new WWW("http://rank.example/counter/addcounter.php?name=c" + sYear + sMonth + "3");
		}
		else if (eIAP == EIAPType.EIAPT_Star09)
		{
			DateTime dtNow = DateTime.Now;
			string sYear = (dtNow.Year + 10000).ToString(CultureInfo.InvariantCulture);
			sYear = sYear.Substring(1, 4);
			string sMonth = (dtNow.Month + 100).ToString(CultureInfo.InvariantCulture);
			sMonth = sMonth.Substring(1, 2);
			m_pReporter = new WWW("http://rank.example/counter/addcounter.php?name=c" + sYear + sMonth + "4");
		}
		else if (eIAP == EIAPType.EIAPT_Star15)
		{
			DateTime dtNow = DateTime.Now;
			string sYear = (dtNow.Year + 10000).ToString(CultureInfo.InvariantCulture);
			sYear = sYear.Substring(1, 4);
			string sMonth = (dtNow.Month + 100).ToString(CultureInfo.InvariantCulture);
			sMonth = sMonth.Substring(1, 2);
			m_pReporter = new WWW("http://rank.example/counter/addcounter.php?name=c" + sYear + sMonth + "5");
		}
		else if (eIAP == EIAPType.EIAPT_Star20)
		{
			DateTime dtNow = DateTime.Now;
			string sYear = (dtNow.Year + 10000).ToString(CultureInfo.InvariantCulture);
			sYear = sYear.Substring(1, 4);
			string sMonth = (dtNow.Month + 100).ToString(CultureInfo.InvariantCulture);
			sMonth = sMonth.Substring(1, 2);
			m_pReporter = new WWW("http://rank.example/counter/addcounter.php?name=c" + sYear + sMonth + "6");
		}
		CallFlashI1("onBuyIAPItemComplete", ((!bDone) ? "0" : "1") + "," + eIAP.ToString() + "," + iMode.ToString(CultureInfo.InvariantCulture));
		getUserCoins();
		getShopItemList();
	}
	
	public void OnIAPFail()
	{
		Debug.Log("Call Flash IAP Fail");
		// The third field is the sale index + 1, the same value the shop list sends.
		CallFlashI1("onBuyIAPItemComplete", "0," + m_sIAPLast + "," + (StaticInfo.m_pIAPManager.m_iOnSale + 1).ToString(CultureInfo.InvariantCulture));
		getUserCoins();
		getShopItemList();
	}
	
	/// <summary>
	/// BuyNonConsumable result 0 is reported as 2 and result 1 as 1; any other result sends nothing
	/// from here.
	/// </summary>
	public void buyNonCumsumable(string sType)
	{
		if (m_pNonCumsumableIAPTable.ContainsKey(sType))
		{
			// Boxed as ENonConsumableIAP, so the (int) unboxing relies on that enum's underlying
			// type being int.
			ENonConsumableIAP eNonConsumableIAP = (ENonConsumableIAP)(int)m_pNonCumsumableIAPTable[sType];
			int iBuyResult = StaticInfo.m_pIAPManager.BuyNonConsumable(eNonConsumableIAP);
			switch (iBuyResult)
			{
			case 0:
				OnBuyNonCumsumableResult(eNonConsumableIAP, 2);
				break;
			case 1:
				OnBuyNonCumsumableResult(eNonConsumableIAP, 1);
				break;
			}
		}
	}
	
	/// <summary>
	/// Restore result 0 is reported as success and 1 as failure, always with iAuto 0; other results
	/// send nothing from here.
	/// </summary>
	public void restoreNonCumsumable(string sType)
	{
		if (m_pNonCumsumableIAPTable.ContainsKey(sType))
		{
			ENonConsumableIAP eNonConsumableIAP = (ENonConsumableIAP)(int)m_pNonCumsumableIAPTable[sType];
			int iRestoreResult = StaticInfo.m_pIAPManager.AskForRestore(eNonConsumableIAP);
			switch (iRestoreResult)
			{
			case 0:
				OnRestoreResult(eNonConsumableIAP, true, 0);
				break;
			case 1:
				OnRestoreResult(eNonConsumableIAP, false, 0);
				break;
			}
		}
	}
	
	public void OnBuyNonCumsumableResult(ENonConsumableIAP eType, int iResult)
	{
		CallFlashI1("updateBuyNonCumsumable", string.Format("{0},{1}", eType, iResult));
	}
	
	/// <summary>
	/// iAuto 1 goes to updateRestoreNonCumsumable and any other value to
	/// updateAutoRestoreNonCumsumable; the flag sent is "0" on success and "1" on failure.
	/// </summary>
	public void OnRestoreResult(ENonConsumableIAP eType, bool bResult, int iAuto)
	{
		if (iAuto == 1)
		{
			CallFlashI1("updateRestoreNonCumsumable", string.Format("{0},{1}", eType, (!bResult) ? "1" : "0"));
		}
		else
		{
			CallFlashI1("updateAutoRestoreNonCumsumable", string.Format("{0},{1}", eType, (!bResult) ? "1" : "0"));
		}
	}
	
	public void getIAPStatusAndroid()
	{
		// One fixed channel ID always gets "1,1"; other channels send their channel and
		// environment values.
		if (AndroidWarper.m_sChannelID.Equals("999998"))
		{
			CallFlashI1("updateIAPStatusAndroid", "1,1");
			return;
		}
		CallFlashI1("updateIAPStatusAndroid", string.Format("{0},{1}", AInitializer.m_iAndroidChannel, AInitializer.m_iAndroidEnveriment));
		Debug.Log("===========================getIAPStatusAndroid============================" + string.Format("{0},{1}", AInitializer.m_iAndroidChannel, AInitializer.m_iAndroidEnveriment));
	}
	
	public void ShowMorePay()
	{
		CallFlash0("showMorePayment");
	}
	
	/// <summary>
	/// Type 0 means success and sends a counter request with suffix 0, built like those in
	/// OnIAPDone. A failure sends "1" when the device is offline and "0" otherwise.
	/// </summary>
	public void ActivateResult(int iType)
	{
		if (iType == 0)
		{
			CallFlash0("onActivationSucceed");
			DateTime dtNow = DateTime.Now;
			string sYear = (dtNow.Year + 10000).ToString(CultureInfo.InvariantCulture);
			sYear = sYear.Substring(1, 4);
			string sMonth = (dtNow.Month + 100).ToString(CultureInfo.InvariantCulture);
			sMonth = sMonth.Substring(1, 2);
			m_pReporter = new WWW("http://rank.example/counter/addcounter.php?name=c" + sYear + sMonth + "0");
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			CallFlashI1("onActivationFailed", "1");
		}
		else
		{
			CallFlashI1("onActivationFailed", "0");
		}
	}
	
	public void getActivationStatus()
	{
		// The same fixed channel ID as in getIAPStatusAndroid always reports status "2".
		if (AndroidWarper.m_sChannelID.Equals("999998"))
		{
			CallFlashI1("updateActivationStatus", "2");
			return;
		}
		CallFlashI1("updateActivationStatus", AInitializer.GetActivateResoult());
	}
	
	/// <summary>
	/// Expects "iap,param" with both numbers; anything else is ignored. On the fixed channel, iap 0
	/// activates at once and other values are passed to the IAP manager as result 0, without
	/// calling the store. Elsewhere, the item name is kept for OnIAPFail and the platform IAP is
	/// called.
	/// </summary>
	public void buyIAPAndroid(string sParams)
	{
		Debug.Log(string.Format("===============================buyIAPAndroid==============:sParams{0}", sParams));
		string[] pParams = sParams.Split(',');
		if (pParams.Length != 2)
		{
			return;
		}
		int iIAP = -1;
		int iParam = -1;
		if (!int.TryParse(pParams[0], out iIAP) || !int.TryParse(pParams[1], out iParam))
		{
			return;
		}
		if (AndroidWarper.m_sChannelID.Equals("999998"))
		{
			if (iIAP == 0)
			{
				AInitializer.ActivateDone();
			}
			else
			{
				StaticInfo.m_pIAPManager.AndroidIAPResult(0, iIAP);
			}
		}
		else
		{
			// iap 1 maps to EIAPT_Star01, 2 to the next enum value, and so on, so iap is taken as
			// 1-based.
			m_sIAPLast = ((EIAPType)(byte)((int)EIAPType.EIAPT_Star01 + iIAP - 1)).ToString();
			AndroidWarper.CallIAP(iIAP, iParam);
		}
	}
	
	public void AskActivate()
	{
		CallFlash0("showActivationDialog");
	}
	
	public void actvateWithCode()
	{
		AndroidWarper.CallExchange();
	}
	
	/// <summary>
	/// Code 4 means offline; otherwise the platform's type is shifted by one, so type 0 is sent as
	/// "1".
	/// </summary>
	public void ExchangeFailed(int iType)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			CallFlashI1("onExchangeCodeFailed", "4");
		}
		else
		{
			CallFlashI1("onExchangeCodeFailed", (iType + 1).ToString(CultureInfo.InvariantCulture));
		}
	}
	
	/// <summary>
	/// When not connected it reports "0" and also starts a network connection.
	/// </summary>
	public void getGameCenter()
	{
		if (StaticInfo.m_pGameCenter.m_bGameCenterConnected)
		{
			CallFlashI1("updateGameCenter", "1");
		}
		else
		{
			CallFlashI1("updateGameCenter", "0");
			StaticInfo.m_pNetwork.StartConnet();
		}
	}
	
	public void getPhotonConnectingStatus()
	{
		StaticInfo.m_pNetwork.UpdateSeverCondition(false);
	}
	
	public void cancelPhotonConnecting()
	{
		StaticInfo.m_pNetwork.CancelConnection();
	}
	
	public void connectWithGameCenter()
	{
		StaticInfo.m_pNetwork.ConnectViaGameCenter();
	}
	
	public void connectWithPhoton()
	{
		StaticInfo.m_pNetwork.StartConnet();
	}
	
	public void ReturnPingAndPlayer(int iPing, int iPlayer)
	{
		CallFlashI1("updatePhotonConnectingStatus", string.Format("{0},{1}", iPing, iPlayer));
	}
	
	/// <summary>
	/// Each of the keys name, maxscore and device is optional and sent on its own. A name equal to
	/// "Not in Gamecenter" is replaced by a localised unknown-player text. A name that is empty, or
	/// becomes empty after escaping, falls back to that text as well; with a language other than 0
	/// or 1 the fallback sends nothing.
	/// </summary>
	public void SendOpScoreName(Hashtable pProfile)
	{
		if (pProfile.ContainsKey("name"))
		{
			string sName = pProfile["name"] as string;
			if (sName.Equals("Not in Gamecenter") && ODataManager.m_iLaunguage == 1)
			{
				sName = "未知玩家昵称";
			}
			else if (sName.Equals("Not in Gamecenter") && ODataManager.m_iLaunguage == 0)
			{
				sName = "Unknown Player";
			}
			if (!string.IsNullOrEmpty(sName))
			{
				sName = StaticInfo.EscapeURL(sName);
				if (!string.IsNullOrEmpty(sName))
				{
					// Commas and semicolons are percent-encoded after escaping so the name cannot
					// break the movie's field and record separators.
					sName = sName.Replace(",", "%2C");
					sName = sName.Replace(";", "%3B");
					CallFlashI1("updateVSName", "1," + sName);
				}
				else if (ODataManager.m_iLaunguage == 1)
				{
					sName = "未知玩家昵称";
					CallFlashI1("updateVSName", "1," + StaticInfo.EscapeURL(sName));
				}
				else if (ODataManager.m_iLaunguage == 0)
				{
					sName = "Unknown Player";
					CallFlashI1("updateVSName", "1," + StaticInfo.EscapeURL(sName));
				}
			}
			else if (ODataManager.m_iLaunguage == 1)
			{
				sName = "未知玩家昵称";
				CallFlashI1("updateVSName", "1," + StaticInfo.EscapeURL(sName));
			}
			else if (ODataManager.m_iLaunguage == 0)
			{
				sName = "Unknown Player";
				CallFlashI1("updateVSName", "1," + StaticInfo.EscapeURL(sName));
			}
		}
		if (pProfile.ContainsKey("maxscore"))
		{
			string sMaxScore = pProfile["maxscore"] as string;
			if (!string.IsNullOrEmpty(sMaxScore))
			{
				CallFlashI1("updateVSHighestScore", "1," + sMaxScore);
			}
			else
			{
				// A missing or empty best score is sent as 0.
				CallFlashI1("updateVSHighestScore", "1,0");
			}
		}
		if (pProfile.ContainsKey("device"))
		{
			string sDevice = pProfile["device"] as string;
			CallFlashI1("updateVSOS", "1," + sDevice);
		}
	}
	
	/// <summary>
	/// When bPhoton is true it sends "platform,name,bestNetworkScore", with platform 1 Android, 2
	/// iPhone and 0 other, and "Me" if no name is known. On Android with a name set, the stored
	/// user name replaces the escaped local one. Otherwise, if the game is not in its default
	/// state, the movie is told of an invitation and the game restarts before gameCenterConnected.
	/// </summary>
	public void OnConnected(bool bPhoton)
	{
		if (bPhoton)
		{
			string sName = StaticInfo.EscapeURL(StaticInfo.m_pGameCenter.m_sLocalUserName);
			if (Application.platform == RuntimePlatform.Android && StaticInfo.m_pGameCenter.m_bNameSet)
			{
				sName = StaticInfo.m_pGameCenter.m_sUserName;
			}
			if (!string.IsNullOrEmpty(sName))
			{
				sName = sName.Replace(",", "%2C");
				sName = sName.Replace(";", "%3B");
			}
			else
			{
				sName = "Me";
			}
			string sPlatform = string.Empty;
			if (Application.platform == RuntimePlatform.Android)
			{
				sPlatform = "1,";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				sPlatform = "2,";
			}
			else
			{
				sPlatform = "0,";
			}
			CallFlashI1("photonConnected", sPlatform + sName + "," + ODataManager.m_iMaxScoreNetwork.ToString(CultureInfo.InvariantCulture));
			StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_LuckBoxOpenGood, 1);
		}
		else
		{
			if (default(EGameState) != StaticInfo.m_pGame.GetState())
			{
				CallFlash0("onGetInvitation");
				StaticInfo.m_pGame.RestartGame(false, true);
			}
			CallFlash0("gameCenterConnected");
		}
	}
	
	public void CallWaitDialog()
	{
		CallFlash0("waitToStart");
	}
	
	public void disconnect()
	{
		StaticInfo.m_pNetwork.CancelConnection();
		StaticInfo.m_pGame.SetState(EGameState.EGS_WaitForStart);
	}
	
	/// <summary>
	/// The failure notice is shown only for menu disconnects in pause, the default state or the
	/// start movie, and not while a new connection is in progress.
	/// </summary>
	public void OnDisconnect(bool bMenu)
	{
		if (bMenu && (StaticInfo.m_pGame.GetState() == EGameState.EGS_Pause || default(EGameState) == StaticInfo.m_pGame.GetState() || StaticInfo.m_pGame.GetState() == EGameState.EGS_StartMovie) && !StaticInfo.m_pNetwork.m_bConneting)
		{
			CallFlash0("onConnectFailed");
		}
	}
	
	public void OnOpReader()
	{
		CallFlash0("onAnemyReady");
	}
	
	public void giveUp()
	{
		StaticInfo.m_pNetwork.Surrender();
		StaticInfo.m_pGame.SetState(EGameState.EGS_WaitForStart);
		EnterSound(1);
	}
	
	/// <summary>
	/// GoGame runs first so the gameplay page exists before the surrender notice. The result is
	/// then computed and stored in m_eGameOverResult for the later screens.
	/// </summary>
	public void EnemySurrender(EResultType eResult)
	{
		GoGame();
		CallFlash0("onAnemyFail");
		StaticInfo.m_pGame.GameOverCalcWithResult(eResult);
		m_eGameOverResult = eResult;
		StaticInfo.m_pGame.SetState(EGameState.EGS_BeforeQuit);
	}
	
	public void getCurrentScore()
	{
		int iScore = Mathf.FloorToInt(StaticInfo.m_pGame.GetLevelScore());
		CallFlashI1("updateCurrentScore", iScore.ToString(CultureInfo.InvariantCulture));
	}
	
	public void getBestScore()
	{
		// Master mode keeps its own best score.
		int iBestScore = (!StaticInfo.m_pGame.m_bMasterMode) ? ODataManager.m_iBestScore : ODataManager.m_iMasterBestScore;
		CallFlashI1("updateBestScore", iBestScore.ToString(CultureInfo.InvariantCulture));
	}
	
	public void getMaxHp()
	{
		CallFlashI1("updateMaxHp", ConstantValues.m_iPlayerFullHP.ToString(CultureInfo.InvariantCulture));
	}
	
	public void getMaxPower()
	{
		// The power maximum sent is the gift count needed, not an energy value.
		CallFlashI1("updateMaxPower", ConstantValues.m_iXmasGiftNum.ToString(CultureInfo.InvariantCulture));
	}
	
	public void getMaxEnergy()
	{
		CallFlashI1("updateMaxEnergy", "100.0");
	}
	
	public void getMultiple()
	{
		CallFlashI1("updateMultiple", StaticInfo.m_pMission.m_iCurrentGrade.ToString(CultureInfo.InvariantCulture));
	}
	
	public void getHasJoystick()
	{
		CallFlashI1("updateHasJoystick", ODataManager.m_iUseJoyStick.ToString(CultureInfo.InvariantCulture));
	}
	
	/// <summary>
	/// Skipped in a local duel. Converts a world position to screen space and shrinks the label
	/// with distance: scale is 50 divided by the depth clamped to 50..80, so 1 up close and 0.625
	/// far away. It removes the letterbox offset of the fixed canvas: a 1920×1080 screen with a 4:3
	/// canvas gives (1920 - 1440) / 2 = 240 pixels taken off x.
	/// </summary>
	public void ShowAddScore(int iScore, Vector3 v3Pos)
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		Vector3 v3Screen = StaticInfo.m_pCamera.Get3DTo2DPos(v3Pos);
		float fScale = 50f / Mathf.Clamp(v3Screen.z, 50f, 80f);
		Vector2 v2Offset = new Vector2(0f, 0f);
		float fAspect = OCanvasManger.m_fWidth / OCanvasManger.m_fHeight;
		if ((float)Screen.width / (float)Screen.height > fAspect)
		{
			v2Offset.x = ((float)Screen.width - (float)Screen.height * fAspect) * 0.5f;
		}
		else
		{
			v2Offset.y = ((float)Screen.height - (float)Screen.width / fAspect) * 0.5f;
		}
		CallFlashI1("showMyGamingScore", iScore.ToString(CultureInfo.InvariantCulture) + "," + (v3Screen.x - v2Offset.x).ToString(CultureInfo.InvariantCulture) + "," + (v3Screen.y - v2Offset.y).ToString(CultureInfo.InvariantCulture) + "," + fScale.ToString(CultureInfo.InvariantCulture));
	}
	
	public void ShowHighScore(int iScore, int iMode)
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		CallFlashI1("showMyHighestScore", iScore.ToString(CultureInfo.InvariantCulture) + "," + iMode.ToString(CultureInfo.InvariantCulture));
	}
	
	/// <summary>
	/// Only on iPhone and outside a local duel. The flag is 1 when the escaped name equals the
	/// local user name.
	/// </summary>
	public void ShowUserScore(int iScore, string sName)
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return;
		}
		string sShownName = sName;
		if (!string.IsNullOrEmpty(sShownName))
		{
			sShownName = StaticInfo.EscapeURL(sShownName);
			sShownName = sShownName.Replace(",", "%2C");
			sShownName = sShownName.Replace(";", "%3B");
		}
		CallFlashI1("showFriendHighestScore", iScore.ToString(CultureInfo.InvariantCulture) + "," + sShownName + "," + ((!sShownName.Equals(StaticInfo.m_pGameCenter.m_sLocalUserName)) ? "0" : "1"));
	}
	
	/// <summary>
	/// These hit effects are skipped in a local duel; FrozenScreen below is not.
	/// </summary>
	public void AddBulletHole()
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		CallFlash0("addBulletHole");
	}
	
	public void FlashScreen(float fTime)
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		CallFlashI1("characterFlashing", fTime.ToString(CultureInfo.InvariantCulture));
	}
	
	public void FrozenScreen()
	{
		CallFlash0("characterFrozen");
	}
	
	public void BombHurt()
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		CallFlash0("onTouchClusterBomb");
	}
	
	public void PoisonHurt()
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		CallFlash0("characterPoisoning");
	}
	
	public void FireHurt()
	{
		if (StaticInfo.m_pGame.m_bNativeDeul)
		{
			return;
		}
		CallFlash0("characterBurn");
	}
	
	/// <summary>
	/// Modes 0 to 3 choose one of four fade animations; other modes do nothing.
	/// </summary>
	public void Fade(int iMode)
	{
		if (iMode == 0)
		{
			CallFlash0("fadeIn");
		}
		else if (iMode == 1)
		{
			CallFlash0("fadeIn2");
		}
		else if (iMode == 2)
		{
			CallFlash0("fadeIn3");
		}
		else if (iMode == 3)
		{
			CallFlash0("fadeIn4");
		}
	}
	
	public void ShowMissionComplete(IMissions pMission)
	{
		CallFlashI1("showTaskCompleteInGame", pMission.GetMissionFlashString() + ",0");
	}
	
	public void GoPause()
	{
		CallFlash0("onGamePause");
		StaticInfo.m_pGame.SetState(EGameState.EGS_Pause);
	}
	
	public void GoPauseBlack()
	{
		CallFlash0("goPause");
		StaticInfo.m_pGame.SetState(EGameState.EGS_Pause);
	}
	
	/// <summary>
	/// Always requests the pause ad and switches to slow music, but pauses only during play once
	/// the resume wait has run out; it then tells the network side and opens the pause page.
	/// </summary>
	public void pauseGame()
	{
		StaticInfo.m_pNews.JumpFullScreenAds(EChartboostPos.ECP_PauseEnter);
		if (StaticInfo.m_pGame.m_fWaitForResume <= 0f && StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming)
		{
			StaticInfo.m_pNetwork.CallPause();
			StaticInfo.m_pGame.SetState(EGameState.EGS_Pause);
			CallFlashI1("changePage", "pause");
		}
		EnterSound(2);
	}
	
	public void ShowXMas(int iCase)
	{
		CallFlashI1("updateXMasBox", iCase.ToString(CultureInfo.InvariantCulture));
	}
	
	/// <summary>
	/// Throws from slot 0 to 2 only if that slot holds a prop, then sends "slot,full cooldown,throw
	/// result" so the movie can redraw the button.
	/// </summary>
	public void useGrenade(string sGrid)
	{
		int iGrid = -1;
		int.TryParse(sGrid, out iGrid);
		if (iGrid >= 0 && iGrid <= 2 && StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[iGrid] != null)
		{
			string sThrowResult = StaticInfo.m_pGame.m_pPlayer.FlashLauncherBomb(iGrid);
			float fColdDownFull = StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[iGrid].m_fColdDownFull;
			CallFlashI1("refreshGrenade", string.Format("{0},{1},{2}", iGrid, fColdDownFull, sThrowResult));
		}
	}
	
	/// <summary>
	/// Ends the run as unfinished and sets TrainningFirstIn, so later starts skip the first-run
	/// training in startBtnPushed.
	/// </summary>
	public void exitGame()
	{
		StaticInfo.m_pGame.RestartGame(true, false);
		StaticInfo.m_pMission.OnGameNotFinish();
		EnterSound(1);
		PlayerPrefs.SetInt("TrainningFirstIn", 1);
		PlayerPrefs.Save();
		StaticInfo.m_pSocial.StopReplay();
	}
	
	public void GoGameShop()
	{
		CallFlash0("showShopInGame");
		EnterSound(2);
	}
	
	public void joystickSize(string sParam)
	{
	}
	
	/// <summary>
	/// The order sets precedence: master mode 1, connected 2, training 3, otherwise 0;
	/// JumpToGameCombineUpdate uses the same order.
	/// </summary>
	public void getGameMode()
	{
		if (StaticInfo.m_pGame.m_bMasterMode)
		{
			CallFlashI1("updateGameMode", "1");
		}
		else if (StaticInfo.m_pNetwork.m_bConnected)
		{
			CallFlashI1("updateGameMode", "2");
		}
		else if (StaticInfo.m_pGame.m_bTrainningMode)
		{
			CallFlashI1("updateGameMode", "3");
		}
		else
		{
			CallFlashI1("updateGameMode", "0");
		}
	}
	
	public void HintPower()
	{
		CallFlash0("onEnergyNotEnough");
	}
	
	public void HintGift()
	{
		CallFlash0("onPowerFull");
	}
	
	public void registMultiTouches(string sRegister)
	{
	}
	
	public void GamePressButton(string sButton)
	{
		CallFlashI1("multiTouchesTrigger", sButton);
	}
	
	/// <summary>
	/// Pause goes through pauseGame. A bomb button throws only if its slot holds a prop whose type
	/// is not the enum's default value.
	/// </summary>
	public void GamePressButtonIdentified(EGameButton eButton)
	{
		switch (eButton)
		{
		case EGameButton.EGB_Pause:
			pauseGame();
			break;
		case EGameButton.EGB_Bomb0:
			if (StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[0] != null && StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[0].m_eType != default(EPropType))
			{
				string sThrowResult = StaticInfo.m_pGame.m_pPlayer.FlashLauncherBomb(0);
				float fColdDownFull = StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[0].m_fColdDownFull;
				CallFlashI1("refreshGrenade", string.Format("{0},{1},{2}", 0, fColdDownFull, sThrowResult));
			}
			break;
		case EGameButton.EGB_Bomb1:
			if (StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[1] != null && StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[1].m_eType != default(EPropType))
			{
				string sThrowResult = StaticInfo.m_pGame.m_pPlayer.FlashLauncherBomb(1);
				float fColdDownFull = StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[1].m_fColdDownFull;
				CallFlashI1("refreshGrenade", string.Format("{0},{1},{2}", 1, fColdDownFull, sThrowResult));
			}
			break;
		case EGameButton.EGB_Bomb2:
			if (StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[2] != null && StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[2].m_eType != default(EPropType))
			{
				string sThrowResult = StaticInfo.m_pGame.m_pPlayer.FlashLauncherBomb(2);
				float fColdDownFull = StaticInfo.m_pGame.m_pPlayer.m_pEquipedProps[2].m_fColdDownFull;
				CallFlashI1("refreshGrenade", string.Format("{0},{1},{2}", 2, fColdDownFull, sThrowResult));
			}
			break;
		}
	}
	
	public void GameOverSingle()
	{
		Debug.Log("game over single?");
		CallFlashI1("changePage", "gameOver");
	}
	
	/// <summary>
	/// Sends "reason,count,score,extra;" for each of the first six score reasons that occurred.
	/// Only reason 0 sends a non-zero extra: coins before piggy minus coins before down.
	/// </summary>
	public void getScoreDetails()
	{
		string sScoreDetails = string.Empty;
		for (int i = 0; i < 6; i++)
		{
			if (StaticInfo.m_pGame.m_iScoreTimes[i] > 0)
			{
				if (i == 0)
				{
					EScoreReson eScoreReson = (EScoreReson)i;
					sScoreDetails = sScoreDetails + eScoreReson.ToString() + "," + StaticInfo.m_pGame.m_iScoreTimes[i].ToString(CultureInfo.InvariantCulture) + "," + StaticInfo.m_pGame.m_iScoreScores[i].ToString(CultureInfo.InvariantCulture) + "," + (StaticInfo.m_pGame.m_iCoinBeforePiggy - StaticInfo.m_pGame.m_iCoinBeforeDown).ToString(CultureInfo.InvariantCulture) + ";";
				}
				else
				{
					EScoreReson eScoreReson = (EScoreReson)i;
					sScoreDetails = sScoreDetails + eScoreReson.ToString() + "," + StaticInfo.m_pGame.m_iScoreTimes[i].ToString(CultureInfo.InvariantCulture) + "," + StaticInfo.m_pGame.m_iScoreScores[i].ToString(CultureInfo.InvariantCulture) + ",0;";
				}
			}
		}
		CallFlashI1("updateScoreDetails", sScoreDetails);
	}
	
	/// <summary>
	/// Type 1 uses up one of the prop at index 14; any other type deducts that prop's current price
	/// in stars. The state is set to GameOver before SecondChance is called.
	/// </summary>
	public void saveMe(string sType)
	{
		int iSaveType = 0;
		int.TryParse(sType, out iSaveType);
		if (iSaveType == 1)
		{
			StaticInfo.m_pPropManager.m_pAllProps[14].SubNumber(1);
		}
		else
		{
			ODataManager.SubStar(StaticInfo.m_pPropManager.m_pAllProps[14].GetPriceNow());
		}
		StaticInfo.m_pSound.PlayerUISound((EUISound)10);
		StaticInfo.m_pGame.SetState(EGameState.EGS_GameOver);
		StaticInfo.m_pGame.SecondChance();
		StaticInfo.m_pSound.m_bLowDown = false;
	}
	
	/// <summary>
	/// GameOverCalc runs first so every getter below reads the finished results. The rate-and-name
	/// dialog shows on Android only, after a run of at least 180 s, while no name is set.
	/// </summary>
	public void noSave()
	{
		StaticInfo.m_pNews.JumpFullScreenAds(EChartboostPos.ECP_LevelComplete);
		StaticInfo.m_pGame.GameOverCalc();
		getHasCrate();
		getPiggyBankLevel();
		getScoreDetails();
		getHasMissionComplete();
		CallFlashI1("updateCoinsEarnInGame", StaticInfo.m_pGame.m_iCoinBeforeDown.ToString(CultureInfo.InvariantCulture));
		CallFlashI1("updateCoinsEarnTotal", StaticInfo.m_pGame.m_iCoinAfterPiggy.ToString(CultureInfo.InvariantCulture));
		getGameResult();
		if (ODataManager.m_bNewHighScore)
		{
			CallFlash0("hasNewRecord");
		}
		if (StaticInfo.m_pNetwork.m_bConnected)
		{
			StaticInfo.m_pNetwork.CancelConnection();
		}
		if (StaticInfo.m_pGame.m_iLastRunTime >= 180f && !StaticInfo.m_pGameCenter.m_bNameSet && Application.platform == RuntimePlatform.Android)
		{
			CallFlash0("showRateNameDialog");
		}
	}
	
	public void gameOver()
	{
		StaticInfo.m_pGame.BeforeScore(m_eGameOverResult);
		StaticInfo.m_pGame.RestartGame(false, true);
		EnterSound(2);
	}
	
	/// <summary>
	/// Offers a continue with "1,&lt;count&gt;" when the player holds the index-14 prop, or
	/// "2,&lt;stars&gt;" when stars cover its price. Both need no master mode, no local duel, no
	/// opponent in the dual role, and no training that ends the game; otherwise "0".
	/// </summary>
	public void getGameStatus()
	{
		if (!StaticInfo.m_pGame.m_bMasterMode && !StaticInfo.m_pGame.m_bNativeDeul && (!(null != StaticInfo.m_pGame.m_pOpPlayer) || StaticInfo.m_pGame.m_pOpPlayer.m_eRole != EPlayerRole.EPR_Dual) && StaticInfo.m_pPropManager.m_pAllProps[14].GetNumber() > 0 && (!StaticInfo.m_pGame.m_bTrainningMode || !StaticInfo.m_pGame.m_bShouldTrainOverEndGame))
		{
			CallFlashI1("updateGameStatus", "1," + StaticInfo.m_pPropManager.m_pAllProps[14].GetNumber().ToString(CultureInfo.InvariantCulture));
		}
		else if (!StaticInfo.m_pGame.m_bMasterMode && !StaticInfo.m_pGame.m_bNativeDeul && (!(null != StaticInfo.m_pGame.m_pOpPlayer) || StaticInfo.m_pGame.m_pOpPlayer.m_eRole != EPlayerRole.EPR_Dual) && ODataManager.GetStar() >= StaticInfo.m_pPropManager.m_pAllProps[14].GetPriceNow() && (!StaticInfo.m_pGame.m_bTrainningMode || !StaticInfo.m_pGame.m_bShouldTrainOverEndGame))
		{
			CallFlashI1("updateGameStatus", "2," + ODataManager.GetStar().ToString(CultureInfo.InvariantCulture));
		}
		else
		{
			CallFlashI1("updateGameStatus", "0");
		}
	}
	
	public void getHasReplay()
	{
		CallFlashI1("updateHasReplay", (!StaticInfo.m_pSocial.m_bHasReplay) ? "0" : "1");
	}
	
	public void getPiggyBankLevel()
	{
		CallFlashI1("updatePiggyBankLevel", StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].GetGrade().ToString(CultureInfo.InvariantCulture));
	}
	
	public void getGameResult()
	{
		CallFlashI1("updateGameResult", StaticInfo.m_pGame.m_eGameResult.ToString());
	}
	
	public void getHasCrate()
	{
		CallFlashI1("updateHasCrate", (!StaticInfo.m_pGame.m_bLuckBoxEat) ? "0" : "1");
	}
	
	/// <summary>
	/// From grade 31 on: "4" for training, master, local duel or a dual-role opponent, "2" if the
	/// last mission finished, otherwise "3". Below grade 31: "1" only for a finished mission in a
	/// normal run, otherwise "0".
	/// </summary>
	public void getHasMissionComplete()
	{
		string sEvent = "0";
		if (StaticInfo.m_pMission.m_iCurrentGrade >= 31)
		{
			if (StaticInfo.m_pGame.m_bTrainningMode || StaticInfo.m_pGame.m_bShouldTrainOverEndGame || StaticInfo.m_pGame.m_bMasterMode || StaticInfo.m_pGame.m_bNativeDeul || (StaticInfo.m_pMission.m_iCurrentGrade >= 31 && null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.m_pOpPlayer.m_eRole == EPlayerRole.EPR_Dual))
			{
				sEvent = "4";
			}
			else if (StaticInfo.m_pMission.m_bLashHasMissionFinished)
			{
				sEvent = "2";
			}
			else
			{
				sEvent = "3";
			}
		}
		else
		{
			if (StaticInfo.m_pGame.m_bTrainningMode || StaticInfo.m_pGame.m_bShouldTrainOverEndGame || StaticInfo.m_pGame.m_bMasterMode || StaticInfo.m_pGame.m_bNativeDeul)
			{
				sEvent = "0";
			}
			else if (StaticInfo.m_pMission.m_bLashHasMissionFinished)
			{
				sEvent = "1";
			}
			else
			{
				sEvent = "0";
			}
		}
		CallFlashI1("updateHasMissionComplete", sEvent);
	}
	
	public void playAgain()
	{
		StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_Button);
		// About one replay in twenty starts master mode instead, except in a local duel.
		if (UnityEngine.Random.Range(0f, 1f) < 0.05f && !StaticInfo.m_pGame.m_bNativeDeul)
		{
			StaticInfo.m_pGame.RestartGameMasterMode();
		}
		else
		{
			StaticInfo.m_pGame.RestartGame(false, false);
		}
		EnterSound(3);
	}
	
	public void gotoArmory()
	{
		StaticInfo.m_pGame.RestartGame(false, true);
		EnterSound(3);
	}
	
	public void scoreToMainMenu()
	{
		EnterSound(1);
	}
	
	public void getCurrentEarn()
	{
		CallFlashI1("updateCurrentEarn", StaticInfo.m_pGame.m_iCoinAfterPiggy.ToString(CultureInfo.InvariantCulture));
	}
	
	/// <summary>
	/// Off iPhone it asks the server for the top five of the board matching the last result
	/// (default result best score, master mode survival, others multiplayer), and Update sends the
	/// reply. On iPhone it sends "id,name,score,isPlayer;" for each stored entry that has a score.
	/// </summary>
	public void getLeaderBoard()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (m_eGameOverResult == default(EResultType))
			{
				GameOverRankAndroid(ELeaderBoard.ELB_bestscore);
			}
			else if (m_eGameOverResult == EResultType.ERT_MasterMode)
			{
				GameOverRankAndroid(ELeaderBoard.ELB_survival_mode);
			}
			else
			{
				GameOverRankAndroid(ELeaderBoard.ELB_bestscore_multi);
			}
			return;
		}
		string sRankText = string.Empty;
		for (int i = 0; i < StaticInfo.m_pGame.m_pShowUserScore.Length; i++)
		{
			if (StaticInfo.m_pGame.m_pShowUserScore[i].m_bHasScore)
			{
				string sID = StaticInfo.m_pGame.m_pShowUserScore[i].m_sID;
				if (!string.IsNullOrEmpty(sID))
				{
					sID = StaticInfo.EscapeURL(sID);
					sID = sID.Replace(";", "%3B");
					sID = sID.Replace(",", "%2C");
				}
				string sName = StaticInfo.m_pGame.m_pShowUserScore[i].m_sName;
				if (!string.IsNullOrEmpty(sName))
				{
					sName = StaticInfo.EscapeURL(sName);
					sName = sName.Replace(";", "%3B");
					sName = sName.Replace(",", "%2C");
				}
				sRankText = sRankText + sID + "," + sName + ",";
				sRankText += StaticInfo.m_pGame.m_pShowUserScore[i].m_iScore.ToString(CultureInfo.InvariantCulture);
				sRankText += ((!StaticInfo.m_pGame.m_pShowUserScore[i].m_bIsPlayer) ? ",0;" : ",1;");
			}
		}
		CallFlashI1("updateLeaderBoard", sRankText);
	}
	
	public void enterScore()
	{
		StaticInfo.m_pNGUI.ShowReplay(true);
	}
	
	public void leaveScore()
	{
		StaticInfo.m_pNGUI.ShowReplay(false);
	}
	
	public void showReplay()
	{
		if (StaticInfo.m_pSocial.m_bHasReplay)
		{
			StaticInfo.m_pSocial.ShowReplay();
		}
	}
	
	/// <summary>
	/// The last result picks the board; results that do not match any of the listed ones open the
	/// general leaderboard.
	/// </summary>
	public void gameCenter()
	{
		if (StaticInfo.m_pGameCenter.m_bGameCenterConnected)
		{
			if (m_eGameOverResult == EResultType.ERT_MasterMode)
			{
				StaticInfo.m_pGameCenter.ShowLeaderBoardWithType(ELeaderBoard.ELB_survival_mode);
			}
			else if (m_eGameOverResult == default(EResultType))
			{
				StaticInfo.m_pGameCenter.ShowLeaderBoardWithType(ELeaderBoard.ELB_bestscore);
			}
			else if (m_eGameOverResult == EResultType.ERT_Deuce || m_eGameOverResult == EResultType.ERT_Disconnet || m_eGameOverResult == EResultType.ERT_Lose || m_eGameOverResult == EResultType.ERT_Win)
			{
				StaticInfo.m_pGameCenter.ShowLeaderBoardWithType(ELeaderBoard.ELB_bestscore_multi);
			}
			else
			{
				StaticInfo.m_pGameCenter.ShowLeaderBoard();
			}
		}
		else
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				CallFlash0("noGameCenter");
			}
			StaticInfo.m_pGameCenter.LogIn();
		}
	}
	
	public void getHasPlayedAwesomeGame()
	{
		if (StaticInfo.m_pGame.m_iLastRunTime >= 180f)
		{
			CallFlash0("updateHasPlayedAwesomeGame");
		}
	}
	
	public void getAppStore()
	{
		StaticInfo.ShowURL(ConstantValues.STORE_URL_CN);
	}
	
	/// <summary>
	/// When connected, only the network is told; otherwise play resumes locally. In training, the
	/// movement state is re-picked from the current joystick setting and its page is shown again.
	/// Remaining counts are sent where known: 8 minus coins eaten at move step 1 (3 eaten leaves
	/// 5), 2 minus planes hit at bomb step 3, and 0 at bomb step 8.
	/// </summary>
	public void resume()
	{
		if (StaticInfo.m_pNetwork.m_bConnected)
		{
			StaticInfo.m_pNetwork.PauseReady();
		}
		else
		{
			StaticInfo.m_pGame.SetState(EGameState.EGS_Gaming);
			GoGame();
			EnterSound(4);
			if (StaticInfo.m_pGame.m_bTrainningMode)
			{
				ETrainningState eTrainningState = m_eOldState;
				if (eTrainningState == ETrainningState.ETS_Move || eTrainningState == ETrainningState.ETS_MoveJoystick)
				{
					if (ODataManager.m_iUseJoyStick == 1)
					{
						eTrainningState = ETrainningState.ETS_MoveJoystick;
					}
					else
					{
						eTrainningState = ETrainningState.ETS_Move;
					}
				}
				m_eOldState = eTrainningState;
				StaticInfo.m_pGame.m_eTrainningState = eTrainningState;
				if (eTrainningState == ETrainningState.ETS_Move || eTrainningState == ETrainningState.ETS_MoveJoystick)
				{
					if (StaticInfo.m_pGame.m_iTrainSubProgress == 1 && StaticInfo.m_pGame.m_iTraingCoinEat > 0)
					{
						CallFlashI1("showTrainningWithTaskProgress", eTrainningState.ToString() + "," + m_iLastSubStep.ToString(CultureInfo.InvariantCulture) + "," + (8 - StaticInfo.m_pGame.m_iTraingCoinEat).ToString(CultureInfo.InvariantCulture));
						return;
					}
				}
				if (eTrainningState == ETrainningState.ETS_Bomb && StaticInfo.m_pGame.m_iTrainSubProgress == 3 && StaticInfo.m_pGame.m_iTraingHitPlane > 0)
				{
					CallFlashI1("showTrainningWithTaskProgress", eTrainningState.ToString() + "," + m_iLastSubStep.ToString(CultureInfo.InvariantCulture) + "," + (2 - StaticInfo.m_pGame.m_iTraingHitPlane).ToString(CultureInfo.InvariantCulture));
				}
				else if (eTrainningState == ETrainningState.ETS_Bomb && StaticInfo.m_pGame.m_iTrainSubProgress == 8)
				{
					CallFlashI1("showTrainningWithTaskProgress", eTrainningState.ToString() + "," + m_iLastSubStep.ToString(CultureInfo.InvariantCulture) + ",0");
				}
				else
				{
					CallFlashI1("showTrainning", eTrainningState.ToString() + "," + m_iLastSubStep.ToString(CultureInfo.InvariantCulture));
				}
			}
		}
	}
	
	/// <summary>
	/// Puts back the fire and ice counts that tutorail saved before overwriting them.
	/// </summary>
	public void newGame()
	{
		if (StaticInfo.m_pGame.m_bShouldTrainOverEndGame)
		{
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].SetNumber(StaticInfo.m_pGame.m_iOldFireBombNumber);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].SetNumber(StaticInfo.m_pGame.m_iOldIceBombNumber);
		}
		StaticInfo.m_pSocial.StopReplay();
		StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_Button);
		StaticInfo.m_pGame.RestartGame(false, true);
		StaticInfo.m_pMission.OnGameNotFinish();
		EnterSound(3);
	}
	
	public void restart()
	{
		if (StaticInfo.m_pGame.m_bShouldTrainOverEndGame)
		{
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].SetNumber(StaticInfo.m_pGame.m_iOldFireBombNumber);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].SetNumber(StaticInfo.m_pGame.m_iOldIceBombNumber);
		}
		StaticInfo.m_pSocial.StopReplay();
		StaticInfo.m_pMission.OnGameNotFinish();
		StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_Button);
		// Same one-in-twenty master-mode chance as playAgain.
		if (UnityEngine.Random.Range(0f, 1f) < 0.05f && !StaticInfo.m_pGame.m_bNativeDeul)
		{
			StaticInfo.m_pGame.RestartGameMasterMode();
		}
		else
		{
			StaticInfo.m_pGame.RestartGame(false, false);
		}
		EnterSound(3);
	}
	
	public void getSettings()
	{
		int iServer = (byte)StaticInfo.m_pNetwork.m_eSettingServer;
		// The six settings are joined with no separator, so the movie reads them one digit each,
		// for example "110102". This works because each setter clamps its value to one digit.
		string sSettings = string.Concat(new string[]
		{
			ODataManager.m_iLaunguage.ToString(CultureInfo.InvariantCulture),
			ODataManager.m_iMusicOn.ToString(CultureInfo.InvariantCulture),
			ODataManager.m_iUseJoyStick.ToString(CultureInfo.InvariantCulture),
			ODataManager.m_iSoundOn.ToString(CultureInfo.InvariantCulture),
			ODataManager.m_iShouldReplay.ToString(CultureInfo.InvariantCulture),
			iServer.ToString(CultureInfo.InvariantCulture)
		});
		CallFlashI1("updateSettings", sSettings);
	}
	
	/// <summary>
	/// These setters clamp to their allowed range; text that is not a number parses to 0.
	/// </summary>
	public void music(string sOn)
	{
		int iOn = 0;
		int.TryParse(sOn, out iOn);
		iOn = Mathf.Clamp(iOn, 0, 1);
		ODataManager.m_iMusicOn = iOn;
		ODataManager.Save();
	}
	
	public void joystick(string sOn)
	{
		int iOn = 0;
		int.TryParse(sOn, out iOn);
		iOn = Mathf.Clamp(iOn, 0, 1);
		ODataManager.m_iUseJoyStick = iOn;
		ODataManager.Save();
	}
	
	public void sound(string sOn)
	{
		int iOn = 0;
		int.TryParse(sOn, out iOn);
		iOn = Mathf.Clamp(iOn, 0, 1);
		ODataManager.m_iSoundOn = iOn;
		ODataManager.Save();
	}
	
	public void replay(string sOn)
	{
		Debug.Log(sOn);
		int iOn = 0;
		int.TryParse(sOn, out iOn);
		iOn = Mathf.Clamp(iOn, 0, 1);
		ODataManager.m_iShouldReplay = iOn;
		ODataManager.Save();
	}
	
	/// <summary>
	/// The server choice is kept in PlayerPrefs under server_choose instead of ODataManager.
	/// </summary>
	public void server(string sServer)
	{
		int iServer = 0;
		int.TryParse(sServer, out iServer);
		iServer = Mathf.Clamp(iServer, 0, 2);
		StaticInfo.m_pNetwork.m_eSettingServer = (EServerChoose)iServer;
		PlayerPrefs.SetInt("server_choose", iServer);
		PlayerPrefs.Save();
	}
	
	public void language(string sLanguage)
	{
		int iLanguage = 0;
		int.TryParse(sLanguage, out iLanguage);
		iLanguage = Mathf.Clamp(iLanguage, 0, 1);
		ODataManager.m_iLaunguage = iLanguage;
		ODataManager.Save();
	}
	
	/// <summary>
	/// Builds a block of device and version details. On Android it goes into a feedback email in
	/// the current language; other platforms, iPhone excepted, open the feedback page.
	/// </summary>
	public void feedback()
	{
		string sClientInfo = string.Empty;
		sClientInfo += Application.platform.ToString();
		sClientInfo += "OS Language:" + Application.systemLanguage + "; ";
		sClientInfo = sClientInfo + "Client Language:" + ((ODataManager.m_iLaunguage != 1) ? "EN" : "CN") + "\n";
		sClientInfo = sClientInfo + "Model:" + SystemInfo.deviceModel + "\n";
		sClientInfo = sClientInfo + "OS:" + SystemInfo.operatingSystem + "\n";
		sClientInfo = sClientInfo + "Mem size:" + SystemInfo.systemMemorySize + "\n";
		sClientInfo = sClientInfo + "GPU:" + SystemInfo.graphicsDeviceName + "\n";
		sClientInfo = sClientInfo + "Version:" + ConstantValues.VERSION + "." + ConstantValues.SUBVERSION.ToString(CultureInfo.InvariantCulture);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			if (ODataManager.m_iLaunguage == 0)
			{
				AndroidWarper.SendEmailMessage("Feedback", "Please write your comments and suggestions below:\n\n\nClient Info:\n" + sClientInfo, "feedback@studio.example");
			}
			else
			{
				AndroidWarper.SendEmailMessage("反馈", "请您留下宝贵的建议和意见\n\n\n版本信息:\n" + sClientInfo, "feedback@studio.example");
			}
		}
		else
		{
			StaticInfo.ShowURL(ConstantValues.m_sFeedBackPage);
		}
	}
	
	/// <summary>
	/// Unlike the first-run training, this one ends the game (m_bShouldTrainOverEndGame true). It
	/// saves the real fire and ice counts so newGame and restart can put them back, then sets both
	/// to 20 in slots 0 and 1.
	/// </summary>
	public void tutorail()
	{
		EnterSound(2);
		StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_StartButton);
		StaticInfo.m_pGame.m_bTrainningMode = true;
		StaticInfo.m_pGame.m_fBeforeTrainTime = 0.5f;
		StaticInfo.m_pGame.m_bShouldTrainOverEndGame = true;
		StaticInfo.m_pGame.RestartGameTrain();
		PropBase[] pProps = StaticInfo.m_pPropManager.ListAllEquipable();
		foreach (PropBase propBase in pProps)
		{
			if (propBase.m_eType == EPropType.EIPT_Grenede_Fire)
			{
				propBase.m_iEquiptedGird = 0;
				StaticInfo.m_pGame.m_iOldFireBombNumber = propBase.GetNumber();
				propBase.SetNumber(20);
			}
			else if (propBase.m_eType == EPropType.EIPT_Grenede_Ice)
			{
				propBase.m_iEquiptedGird = 1;
				StaticInfo.m_pGame.m_iOldIceBombNumber = propBase.GetNumber();
				propBase.SetNumber(20);
			}
			else
			{
				propBase.m_iEquiptedGird = -1;
			}
		}
	}
	
	/// <summary>
	/// Resets the handled flag before the new request so Update sends its result once.
	/// </summary>
	public void getBonus()
	{
		m_iRewardResultSend = 0;
		m_pCheckRwardRewardHttp = new WWW(ConstantValues.m_sRewardCheck + "?device=" + StaticInfo.EscapeURL(StaticInfo.Identifier()));
	}
	
	public void takeBonus()
	{
		m_pGetRwardRewardHttp = new WWW(ConstantValues.m_sRewardGet + "?device=" + StaticInfo.EscapeURL(StaticInfo.Identifier()));
	}
	
	public void UpdateBonusResult(int iResult)
	{
		if (iResult > 0)
		{
			CallFlashI1("updateTakeBonusResult", "1," + iResult.ToString(CultureInfo.InvariantCulture));
		}
		else
		{
			CallFlashI1("updateTakeBonusResult", iResult.ToString(CultureInfo.InvariantCulture));
		}
	}
	
	/// <summary>
	/// Mode "0" counts crate opens in luckbox_time and forces a better tier on opens 1, 2, 5, 10
	/// and 15 (tiers 1, 3, 3, 2, 3); every other open uses tier 0. The amount sent is the reward's
	/// grade when above 0, else its count.
	/// </summary>
	public void getCrateReward(string sMode)
	{
		if (m_pOpenRoller == null || !m_pOpenRoller.m_bInitialed)
		{
			m_pOpenRoller = new OOpenBoxManager();
			m_pOpenRoller.Initail();
		}
		m_pOpenRoller.ResetFreq();
		int iGoodThing = 0;
		if (sMode.Equals("0"))
		{
			int iLuckBoxTime = PlayerPrefs.GetInt("luckbox_time", 0);
			iLuckBoxTime++;
			PlayerPrefs.SetInt("luckbox_time", iLuckBoxTime);
			if (iLuckBoxTime == 1)
			{
				iGoodThing = 1;
			}
			else if (iLuckBoxTime == 2)
			{
				iGoodThing = 3;
			}
			else if (iLuckBoxTime == 5)
			{
				iGoodThing = 3;
			}
			else if (iLuckBoxTime == 10)
			{
				iGoodThing = 2;
			}
			else if (iLuckBoxTime == 15)
			{
				iGoodThing = 3;
			}
		}
		m_pOpenRoller.Open(iGoodThing);
		StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_LuckBoxOpen);
		if (m_pOpenRoller.m_eLastResult == EOpenBoxReward.EOBR_BigMoney || m_pOpenRoller.m_eLastResult == EOpenBoxReward.EOBR_Egg || m_pOpenRoller.m_eLastResult == EOpenBoxReward.EOBR_UpgradeCloth || m_pOpenRoller.m_eLastResult == EOpenBoxReward.EOBR_UpgradeHP || m_pOpenRoller.m_eLastResult == EOpenBoxReward.EOBR_UpgradeHelmet || m_pOpenRoller.m_eLastResult == EOpenBoxReward.EOBR_UpgradePiggy || m_pOpenRoller.m_eLastResult == EOpenBoxReward.EOBR_Star)
		{
			StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_LuckBoxOpenGood, 1);
		}
		int iRewardAmount = (m_pOpenRoller.m_pAllRewards[(int)m_pOpenRoller.m_eLastResult].m_iGrade <= 0) ? m_pOpenRoller.m_pAllRewards[(int)m_pOpenRoller.m_eLastResult].m_iNumber : m_pOpenRoller.m_pAllRewards[(int)m_pOpenRoller.m_eLastResult].m_iGrade;
		// Result and amount are read before Reward() is called.
		EOpenBoxReward eLastResult = m_pOpenRoller.m_eLastResult;
		m_pOpenRoller.Reward();
		StaticInfo.m_pPropManager.Save();
		ODataManager.Save();
		StaticInfo.m_pCollect.SaveCollectionData();
		CallFlashI1("updateCrateReward", eLastResult.ToString() + "," + iRewardAmount.ToString(CultureInfo.InvariantCulture));
	}
	
	public void getSensitivity()
	{
		CallFlashI1("updateSensitivity", StaticInfo.m_pInput.m_fSensitivity.ToString(CultureInfo.InvariantCulture));
	}
	
	public void sensitivity(string sSensitivy)
	{
		float fSensitivity = StaticInfo.m_pInput.m_fSensitivity;
		// Parsed with the invariant culture so "1.5" works on any locale; text that does not parse
		// keeps the current sensitivity.
		if (!float.TryParse(sSensitivy, NumberStyles.Float, CultureInfo.InvariantCulture, out fSensitivity))
		{
			fSensitivity = StaticInfo.m_pInput.m_fSensitivity;
		}
		StaticInfo.m_pInput.SetSensivity(fSensitivity);
	}
	
	public void resetPoint()
	{
		StaticInfo.m_pInput.Calibrate();
	}
	
	public void enterCalibrate()
	{
		m_bInCalibrate = true;
	}
	
	public void leaveCalibrate()
	{
		m_bInCalibrate = false;
	}
	
	/// <summary>
	/// Movement states show step 1 at sub-progress 0 and step sub+1 after that, with a "2,8"
	/// progress bar at sub-progress 1. The bomb state maps sub-progress 0 to 9 to steps, alerts,
	/// and the end of training. m_eOldState is updated only after the switch, so endTrainning gets
	/// the previous state.
	/// </summary>
	public void EnterTrain(ETrainningState eTrain, int iSubProgress)
	{
		switch (eTrain)
		{
		case ETrainningState.ETS_Move:
			if (iSubProgress == 0)
			{
				CallFlashI1("showTrainning", eTrain.ToString() + ",1");
				m_iLastSubStep = 1;
			}
			else
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + "," + (iSubProgress + 1).ToString(CultureInfo.InvariantCulture));
				m_iLastSubStep = iSubProgress + 1;
				if (iSubProgress == 1)
				{
					CallFlashI1("updateTrainningProgress", eTrain.ToString() + ",2,8");
				}
			}
			break;
		case ETrainningState.ETS_MoveJoystick:
			if (iSubProgress == 0)
			{
				CallFlashI1("showTrainning", eTrain.ToString() + ",1");
				m_iLastSubStep = 1;
			}
			else
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + "," + (iSubProgress + 1).ToString(CultureInfo.InvariantCulture));
				m_iLastSubStep = iSubProgress + 1;
				if (iSubProgress == 1)
				{
					CallFlashI1("updateTrainningProgress", eTrain.ToString() + ",2,8");
				}
			}
			break;
		case ETrainningState.ETS_Bomb:
			if (iSubProgress == 0)
			{
				CallFlashI1("endTrainning", m_eOldState.ToString());
				m_iLastSubStep = 1;
			}
			else if (iSubProgress == 1)
			{
				CallFlashI1("showTrainning", eTrain.ToString() + ",1");
				m_iLastSubStep = 1;
			}
			else if (iSubProgress == 2)
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + ",2");
				m_iLastSubStep = 2;
			}
			else if (iSubProgress == 3)
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + ",3");
				CallFlashI1("updateTrainningAlert", eTrain.ToString() + ",0");
				CallFlashI1("updateTrainningProgress", eTrain.ToString() + ",3,2");
				m_iLastSubStep = 3;
			}
			else if (iSubProgress == 4)
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + ",4");
				m_iLastSubStep = 4;
			}
			else if (iSubProgress == 5)
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + ",5");
				m_iLastSubStep = 5;
			}
			else if (iSubProgress == 6)
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + ",6");
				CallFlashI1("updateTrainningAlert", eTrain.ToString() + ",2");
				m_iLastSubStep = 6;
			}
			else if (iSubProgress == 7)
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + ",7");
				m_iLastSubStep = 7;
			}
			else if (iSubProgress == 8)
			{
				CallFlashI1("updateTrainningStep", eTrain.ToString() + ",8");
				m_iLastSubStep = 8;
			}
			else if (iSubProgress == 9)
			{
				CallFlashI1("endTrainning", m_eOldState.ToString());
				CallFlashI1("showTrainning", ETrainningState.ETS_Over.ToString() + ",1");
				m_iLastSubStep = 1;
			}
			break;
		}
		m_eOldState = eTrain;
	}
	
	public void ShowTrainProgress(ETrainningState eStaet, int iSub, int iRemain)
	{
		CallFlashI1("updateTrainningProgress", eStaet.ToString() + "," + iSub.ToString(CultureInfo.InvariantCulture) + "," + iRemain.ToString(CultureInfo.InvariantCulture));
	}
	
	public void TrainAlertThrowBomb()
	{
		CallFlashI1("updateTrainningAlert", ETrainningState.ETS_Bomb.ToString() + ",1");
	}
	
	public void showReplayList()
	{
		StaticInfo.ShowURL("https://everyplay.com/games/YOUR_GAME_ID");
	}
	
	public void getFreeCoins(string sFreeCoin)
	{
		if (m_pIAPTable.ContainsKey(sFreeCoin))
		{
			EIAPType eIAPType = (EIAPType)(byte)m_pIAPTable[sFreeCoin];
			StaticInfo.m_pIAPManager.BuyIAP(eIAPType);
		}
	}
	
	/// <summary>
	/// The network is sent as an index: Facebook 2, Twitter 1, Sina 0. Result 12 is coins granted,
	/// 4 not following, 7 already taken and 5 unknown; other results send nothing.
	/// </summary>
	public void LikeResoult(int iResult)
	{
		int iSocial = 0;
		switch (m_eSocialType)
		{
		case ESocialType.EST_Facebook:
			iSocial = 2;
			break;
		case ESocialType.EST_Twitter:
			iSocial = 1;
			break;
		case ESocialType.EST_Sina:
			iSocial = 0;
			break;
		}
		switch (iResult)
		{
		case 12:
			getUserCoins();
			CallFlashI1("showFreeCoinsResult", "1500");
			break;
		case 4:
			CallFlashI1("noFreeCoinsCauseNoFollow", iSocial.ToString(CultureInfo.InvariantCulture));
			break;
		case 7:
			CallFlashI1("noFreeCoinsCauseHadGotten", iSocial.ToString(CultureInfo.InvariantCulture));
			break;
		case 5:
			CallFlashI1("socialUnknownError", iSocial.ToString(CultureInfo.InvariantCulture));
			break;
		}
	}
	
	public void share(string sShareTo)
	{
		Debug.Log(sShareTo);
		if (sShareTo.Equals("sina"))
		{
			OnButton_Score_Sina();
		}
		else if (sShareTo.Equals("facebook"))
		{
			OnButton_Score_FaceBook();
		}
		else if (sShareTo.Equals("twitter"))
		{
			OnButton_Score_Twitter();
		}
	}
	
	/// <summary>
	/// If the network can post now the score is sent straight away; otherwise the target is kept
	/// and the movie asks for confirmation, and shareConfirm then posts to it.
	/// </summary>
	private void OnButton_Score_FaceBook()
	{
		if (StaticInfo.m_pSocial.CanFBSend())
		{
			StaticInfo.m_pSocial.SimpleFacebookSend();
		}
		else
		{
			m_eShareScoreType = ESocialType.EST_Facebook;
			CallFlash0("socialConfirm");
			StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_PopWindow, 1);
		}
	}
	
	private void OnButton_Score_Twitter()
	{
		if (StaticInfo.m_pSocial.CanTweet())
		{
			StaticInfo.m_pSocial.SimpleUserTwitter();
		}
		else
		{
			m_eShareScoreType = ESocialType.EST_Twitter;
			CallFlash0("socialConfirm");
			StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_PopWindow, 1);
		}
	}
	
	private void OnButton_Score_Sina()
	{
		if (StaticInfo.m_pSocial.CanSina())
		{
			StaticInfo.m_pSocial.SimpleSina();
		}
		else
		{
			m_eShareScoreType = ESocialType.EST_Sina;
			CallFlash0("socialConfirm");
			StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_PopWindow, 1);
		}
	}
	
	public void shareConfirm()
	{
		Debug.Log(m_eShareScoreType);
		StaticInfo.m_pSocial.PostScoreTo(m_eShareScoreType);
	}
	
	public void ShareResoult(bool bDone)
	{
		CallFlashI1("showShareResult", (!bDone) ? "0" : "1");
	}
	
	public void TellFaceBookChangeSetting()
	{
		CallFlash0("loginFailedFacebook");
	}
	
	public void follow()
	{
		switch (m_eSocialType)
		{
		case ESocialType.EST_Facebook:
			StaticInfo.ShowURL("YOUR_FACEBOOK_PAGE_ID");
			break;
		case ESocialType.EST_Twitter:
			StaticInfo.ShowURL("http://twitter.com/ExampleGame");
			break;
		case ESocialType.EST_Sina:
			StaticInfo.ShowURL("http://weibo.cn/example_studio");
			break;
		}
	}
	
	public void logout()
	{
		switch (m_eSocialType)
		{
		case ESocialType.EST_Facebook:
			StaticInfo.m_pSocial.LogoutFacebook();
			break;
		case ESocialType.EST_Twitter:
			StaticInfo.m_pSocial.LogoutTwitter();
			break;
		case ESocialType.EST_Sina:
			StaticInfo.m_pSocial.LogoutSina();
			break;
		}
	}
	
	public void SendEmailResult(int iResoult)
	{
	}
	
	public void V4VCResoult(int iResoult, int iCoin)
	{
	}
	
	/// <summary>
	/// Unknown names get a -1 status reply.
	/// </summary>
	public void exchangeCoins(string sArg)
	{
		if (sArg.Equals("EIAPT_DOMOB"))
		{
			StaticInfo.m_pNews.DomobSpendPoint();
		}
		else if (sArg.Equals("EIAPT_LIME"))
		{
			StaticInfo.m_pNews.LimeiGetPoint();
		}
		else
		{
			CallFlashI1("updateIntegralWallStatus", "-1,EIAPT_DOMOB");
		}
	}
	
	public void earnCoins(string sArg)
	{
		if (sArg.Equals("EIAPT_DOMOB"))
		{
			StaticInfo.m_pNews.ShowOfferWallDomob();
		}
		else if (sArg.Equals("EIAPT_LIME"))
		{
			StaticInfo.m_pNews.ShowOfferWallLimei();
		}
	}
	
	public void OnUpdateWallCoin(int iPoint, EIAPType eType)
	{
		CallFlashI1("updateIntegralWallStatus", iPoint.ToString(CultureInfo.InvariantCulture) + "," + eType.ToString());
	}
	
	public void OnWallDone()
	{
	}
	
	public void OnWallFail()
	{
		CallFlash0("onIntegralWallFailed");
	}
	
	public void getMoreGames()
	{
	}
	
	public void shareMillion()
	{
		StaticInfo.m_pSocial.Post1MTo(ESocialType.EST_Sina);
	}
	
	/// <summary>
	/// Arguments arrive as boxed doubles, so each (double) unboxing throws if the movie sends
	/// another type. Joystick width and the two positions are in ten-thousandths and rectangles in
	/// hundredths; y is flipped with 1 - y. For example 500 and 1700 give the default gift box
	/// position (0.05, 0.83).
	/// </summary>
	public void registUIElement(object fJoyWidth, object fPauseX, object fPauseY, object fPauseW, object fPauseH, object fB1X, object fB1Y, object fB1W, object fB1H, object fB2X, object fB2Y, object fB2W, object fB2H, object fB3X, object fB3Y, object fB3W, object fB3H, object fXBoxX, object fXBoxY, object fCoinX, object fCoinY)
	{
		StaticInfo.m_pInput.m_fJoystickWidth = (float)((double)fJoyWidth * 0.0001f);
		Debug.Log("=================Register UI Element==================");
		Rect[] pRects = new Rect[4];
		pRects[0] = new Rect((float)((double)fPauseX * 0.01f), (float)((double)fPauseY * 0.01f), (float)((double)fPauseW * 0.01f), (float)((double)fPauseH * 0.01f));
		pRects[1] = new Rect((float)((double)fB1X * 0.01f), (float)((double)fB1Y * 0.01f), (float)((double)fB1W * 0.01f), (float)((double)fB1H * 0.01f));
		pRects[2] = new Rect((float)((double)fB2X * 0.01f), (float)((double)fB2Y * 0.01f), (float)((double)fB2W * 0.01f), (float)((double)fB2H * 0.01f));
		pRects[3] = new Rect((float)((double)fB3X * 0.01f), (float)((double)fB3Y * 0.01f), (float)((double)fB3W * 0.01f), (float)((double)fB3H * 0.01f));
		// The names follow the rectangle order: pause button, then the three grenade slots.
		string[] sNames = new string[4] { "pauseBtn", "s0", "s1", "s2" };
		StaticInfo.m_pInput.RegisterGameButtonsInner(pRects, sNames);
		m_v2XMasPos = new Vector2((float)((double)fXBoxX * 0.0001f), 1f - (float)((double)fXBoxY * 0.0001f));
		m_v2CoinPos = new Vector2((float)((double)fCoinX * 0.0001f), 1f - (float)((double)fCoinY * 0.0001f));
		if (null != StaticInfo.m_pGame)
		{
			StaticInfo.m_pGame.ResetEatObjPos(m_v2XMasPos, m_v2CoinPos);
		}
	}
	
	/// <summary>
	/// Sends the starting HUD in one call: max HP, gift count, max energy 100, grade, game mode,
	/// and the name and count in each of the three slots. Empty slots send EIPT_None and 0. If two
	/// props share a slot, the one later in the array wins.
	/// </summary>
	public void JumpToGameCombineUpdate()
	{
		int iFullHP = ConstantValues.m_iPlayerFullHP;
		int iXmasGiftNum = ConstantValues.m_iXmasGiftNum;
		float fMaxEnergy = 100f;
		int iCurrentGrade = StaticInfo.m_pMission.m_iCurrentGrade;
		int iGameMode = 0;
		if (StaticInfo.m_pGame.m_bMasterMode)
		{
			iGameMode = 1;
		}
		else if (StaticInfo.m_pNetwork.m_bConnected)
		{
			iGameMode = 2;
		}
		else if (StaticInfo.m_pGame.m_bTrainningMode)
		{
			iGameMode = 3;
		}
		string[] pEquipNames = new string[3]
		{
			EPropType.EIPT_None.ToString(),
			EPropType.EIPT_None.ToString(),
			EPropType.EIPT_None.ToString()
		};
		int[] pEquipNumbers = new int[3] { 0, 0, 0 };
		for (int i = 0; i < StaticInfo.m_pPropManager.m_pAllProps.Length; i++)
		{
			PropBase propBase = StaticInfo.m_pPropManager.m_pAllProps[i];
			if (propBase != null && propBase.m_iEquiptedGird >= 0 && propBase.m_iEquiptedGird <= 2)
			{
				pEquipNames[propBase.m_iEquiptedGird] = propBase.m_eType.ToString();
				pEquipNumbers[propBase.m_iEquiptedGird] = propBase.GetNumber();
			}
		}
		theMovie.Invoke("onEnterGamingTest", iFullHP, iXmasGiftNum, (double)fMaxEnergy, iCurrentGrade, iGameMode, pEquipNames[0], pEquipNumbers[0], pEquipNames[1], pEquipNumbers[1], pEquipNames[2], pEquipNumbers[2]);
	}
	
	public void JumpToGameLocalCombineUpdate()
	{
	}
	
	public void NativeDuelOver()
	{
		CallFlashI1("onLocalGameOver", m_eGameOverResult.ToString());
	}
	
	public void UpdateProp(EConsolePlayer ePlayer, int iPos, EPropType eProp, int iNumber)
	{
		// Player 1 is the enum's default value and any other is player 2; the slot is sent
		// 1-based.
		CallFlashI1("updatePlayAgainstArmory", string.Format("{0},{1},{2},{3}", (ePlayer != default(EConsolePlayer)) ? 2 : 1, iPos + 1, eProp.ToString(), iNumber));
	}
	
	public void sendJoystickAxisState(string sOn)
	{
		// Only the exact string "1" turns axis sending on.
		if (sOn.Equals("1"))
		{
			m_bSendAxis = true;
		}
		else
		{
			m_bSendAxis = false;
		}
	}
	
	/// <summary>
	/// Uses the M axes of pad 1 when either one passes the 0.1 dead zone, otherwise the L axes.
	/// </summary>
	public void UpdateAxis()
	{
		if (Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MX)) > 0.1f || Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MY)) > 0.1f)
		{
			CallFlashF2("updateJoyAxisState", StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MX), StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MY));
		}
		else
		{
			CallFlashF2("updateJoyAxisState", StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_LX), StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_LY));
		}
	}
	
	public void UpdateAxisDebugInfo(string sInfo)
	{
		CallFlashI1("showDebug", sInfo);
	}
	
	public void getActivationStatusOuya()
	{
		bool nonConsumableState = StaticInfo.m_pIAPManager.GetNonConsumableState(ENonConsumableIAP.ENCIAP_OuyaActivate);
		CallFlashI1("updateActivationStatusOuya", (!nonConsumableState) ? "0" : "1");
	}
	
	public void getHas2P()
	{
		CallFlashI1("updateHas2P", (!StaticInfo.m_pInput.Has2P()) ? "0" : "1");
	}
}
