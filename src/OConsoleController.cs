/*
 * Per-player controllers turn input or received state into movement, dashes, animation and item
 * use for an APlayer each frame. OPlayerController keeps the controlled player: Initial must run
 * before OnTick, and each subclass overrides both. OConsoleController reads the keyboard and a
 * numbered controller for one of two local players into move, dash and throw fields, then OnTick
 * applies them and spends items from a four-slot inventory. ONativePlayerController moves the
 * player from axes held on the shared StaticInfo.m_pInput object. OJumperController only switches
 * animations by game state, and ONetworkController copies flags, position, animation and HP that
 * outside code sets onto the player.
 */
using UnityEngine;

public class OConsoleController : OPlayerController
{
	/// <summary>
	/// Slot requested this tick, where ECT_0 means none; OnTick casts it to int to index the slot
	/// arrays and sets it back to ECT_0 at its end.
	/// </summary>
	public EConsoleThrow	m_eThrow		=	EConsoleThrow.ECT_0;
	public EConsolePlayer	m_eID;
	/// <summary>
	/// Slot i holds m_eEquip[i] with count m_iEquip[i]. A count of zero or less marks the slot free
	/// even if a type is still stored, and EIPT_Max marks a slot cleared by Initial or Reset.
	/// </summary>
	public EPropType[]		m_eEquip;
	public int[]			m_iEquip;
	public float[]			m_fColdDown;
	public Vector2			m_vMoveDir		=	new Vector2(0.0f, 0.0f);
	public Vector2			m_vDashDir		=	new Vector2(0.0f, 0.0f);
	/// <summary>
	/// Raised during CheckInput by the Ouya event or the Start button and consumed at the start of
	/// the next OnTick, so the pause reaches the menu one tick after the request.
	/// </summary>
	public bool				m_bCallPause;
	public OuyaEvent		m_pOuya;
	
	/// <summary>
	/// Adds one prop and reports it to the menu. A matching slot with a positive count is stacked
	/// first, else the first free slot is taken. Example: slots [Fire x2, free, Ice x1, free];
	/// eating Ice gives Ice x2, eating Poison gives slot 1 Poison x1. Returns false only when all
	/// four slots hold other props.
	/// </summary>
	public bool EatProp(EPropType eProp)
	{
		for(int i=0; i<4; ++i)
		{
			if (m_iEquip[i] > 0 && m_eEquip[i] == eProp)
			{
				m_iEquip[i] ++;
				ScaleFormMainMenu.GetMenu().UpdateProp(m_eID, i, eProp, m_iEquip[i]);
				return true;
			}
		}
		// Reached only when no slot of this type could be stacked.
		for (int i=0; i<4; ++i)
		{
			if (m_iEquip[i] <= 0)
			{
				m_eEquip[i] = eProp;
				m_iEquip[i] = 1;
				ScaleFormMainMenu.GetMenu().UpdateProp(m_eID, i, eProp, m_iEquip[i]);
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Creates the slot arrays that EatProp, Reset and OnTick index, so it must run first. If no
	/// GameObject named OuyaEvent exists, m_pOuya stays null and CheckInput skips the Ouya pause
	/// check.
	/// </summary>
	public override void Initial(APlayer pPlayer)
	{
		base.Initial(pPlayer);
		
		m_eEquip			=	new EPropType[4];
		m_iEquip			=	new int[4];
		m_fColdDown			=	new float[4];

		for(int i=0; i<4; ++i)
		{
			m_eEquip[i]	=	EPropType.EIPT_Max;
			m_iEquip[i]	=	0;
		}

		pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Idle);
		m_bCallPause	=	false;
		
		GameObject pGo	=	GameObject.Find("OuyaEvent");
		if (null != pGo)
		{
			m_pOuya	=	pGo.GetComponent<OuyaEvent>();
		}
	}
	
	/// <summary>
	/// Reuses the arrays from Initial rather than creating them, so Initial must have run. Move and
	/// dash vectors are left untouched.
	/// </summary>
	public void Reset(EConsolePlayer ePlayer)
	{
		for(int i=0; i<4; ++i)
		{
			m_eEquip[i]	=	EPropType.EIPT_Max;
			m_iEquip[i]	=	0;
		}
		
		m_eThrow		=	EConsoleThrow.ECT_0;
		m_eID			=	ePlayer;
		m_bCallPause	=	false;
	}
	
	/// <summary>
	/// Returns early when there is no player, HP is below 1 or the game is not in EGS_Gaming. In
	/// those cases the move and dash vectors keep whatever the last full call set.
	/// </summary>
	public void CheckInput(float fDeltaTime)
	{
		if (null == m_pPlayer || m_pPlayer.GetHp() < 1 || EGameState.EGS_Gaming != StaticInfo.m_pGame.GetState())
		{
			return;
		}
		
		// The Ouya flag is cleared here so one press yields one pause request.
		if (null != m_pOuya && true == m_pOuya.m_bPause)
		{
			m_bCallPause			=	true;
			m_pOuya.m_bPause	=	false;
		}
		
		// Cleared every call so that releasing all keys and sticks stops movement.
		m_vMoveDir							=	new Vector2(0.0f, 0.0f);
		m_vDashDir							=	new Vector2(0.0f, 0.0f);
		
		if (EConsolePlayer.ECP_P1 == m_eID)
		{
			if (Input.GetKey(KeyCode.W))
			{
				m_vMoveDir	+=	new Vector2(0.0f, 1.0f);
			}
			if (Input.GetKey(KeyCode.S))
			{
				m_vMoveDir	+=	new Vector2(0.0f, -1.0f);
			}
			if (Input.GetKey(KeyCode.A))
			{
				m_vMoveDir	+=	new Vector2(-1.0f, 0.0f);
			}
			if (Input.GetKey(KeyCode.D))
			{
				m_vMoveDir	+=	new Vector2(1.0f, 0.0f);
			}
			if (Input.GetKey(KeyCode.I))
			{
				m_eThrow	=	EConsoleThrow.ECT_1;
			}
			if (Input.GetKey(KeyCode.L))
			{
				m_eThrow	=	EConsoleThrow.ECT_2;
			}
			if (Input.GetKey(KeyCode.K))
			{
				m_eThrow	=	EConsoleThrow.ECT_3;
			}
			if (Input.GetKey(KeyCode.J))
			{
				m_eThrow	=	EConsoleThrow.ECT_4;
			}
			if (Input.GetKey(KeyCode.F))
			{
			}
			if (Input.GetKey(KeyCode.G))
			{
			}
			if (Input.GetKey(KeyCode.H))
			{
			}
		}
		else if (EConsolePlayer.ECP_P2 == m_eID)
		{
			// Player 2 uses the arrow keys and the keypad, with the same summing and overwrite
			// order as player 1.
			if (Input.GetKey(KeyCode.UpArrow))
			{
				m_vMoveDir	+=	new Vector2(0.0f, 1.0f);
			}
			if (Input.GetKey(KeyCode.DownArrow))
			{
				m_vMoveDir	+=	new Vector2(0.0f, -1.0f);
			}
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				m_vMoveDir	+=	new Vector2(-1.0f, 0.0f);
			}
			if (Input.GetKey(KeyCode.RightArrow))
			{
				m_vMoveDir	+=	new Vector2(1.0f, 0.0f);
			}
			if (Input.GetKey(KeyCode.Keypad5))
			{
				m_eThrow	=	EConsoleThrow.ECT_1;
			}
			if (Input.GetKey(KeyCode.Keypad3))
			{
				m_eThrow	=	EConsoleThrow.ECT_2;
			}
			if (Input.GetKey(KeyCode.Keypad2))
			{
				m_eThrow	=	EConsoleThrow.ECT_3;
			}
			if (Input.GetKey (KeyCode.Keypad1))
			{
				m_eThrow	=	EConsoleThrow.ECT_4;
			}
		}
		
		// Key sums stay within -1..1 per axis, so these bounds only cap larger values.
		m_vMoveDir.x = Mathf.Clamp(m_vMoveDir.x, -3.0f, 3.0f);
		m_vMoveDir.y = Mathf.Clamp(m_vMoveDir.y, -3.0f, 3.0f);

		// Controller 1 overrides the keyboard only when some axis passes the 0.03 dead zone or a
		// button is down, so an idle controller does not erase keyboard movement.
		if (EConsolePlayer.ECP_P1 == m_eID)
		{
			if (Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_LX)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_LY)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MX)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MY)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_RX)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_RY)) > 0.03f	||
				StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_1, true)											||
				StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_2, true)											||
				StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_3, true)											||
				StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_4, true)											||
				StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_Start, true) )
			{
				// The MX/MY pair is used before the left stick, and the Y axes are negated when
				// building the vector.
				if (Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MX)) > 0.03f ||
					Mathf.Abs(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MY)) > 0.03f )
				{
					m_vMoveDir							=	new Vector2(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MX), -StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_MY));				
				}
				else
				{
					m_vMoveDir							=	new Vector2(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_LX), -StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_LY));				
				}

				// The dash comes from the right stick alone. If only a button woke the controller,
				// this is near zero and falls below OnTick's dash threshold.
				m_vDashDir		=	new Vector2(StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_RX), -StaticInfo.m_pInput.GetAxis(1, EJoyStickAxis.EJSA_RY));
				// The else-if chain picks one slot per tick in the order ECK_4, ECK_1, ECK_3,
				// ECK_2, and it overrides any throw chosen from the keyboard. With no button down,
				// the keyboard choice stays.
				if (StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_4, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_1;
				}
				else if (StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_1, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_2;
				}
				else if (StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_3, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_3;
				}
				else if (StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_2, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_4;
				}
				
				if (StaticInfo.m_pInput.GetKey(1, EConsoleKey.ECK_Start, true))
				{
					m_bCallPause	=	true;
				}
			}
		}
		// Same mapping as player 1, but read from controller 2.
		if (EConsolePlayer.ECP_P2 == m_eID)
		{
			if (Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_LX)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_LY)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_MX)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_MY)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_RX)) > 0.03f	||
				Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_RY)) > 0.03f	||
				StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_1, true)											||
				StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_2, true)											||
				StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_3, true)											||
				StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_4, true)											||
				StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_Start, true) )
			{
				if (Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_MX)) > 0.03f ||
					Mathf.Abs(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_MY)) > 0.03f )
				{
					m_vMoveDir							=	new Vector2(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_MX), -StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_MY));				
				}
				else
				{
					m_vMoveDir							=	new Vector2(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_LX), -StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_LY));				
				}

				m_vDashDir		=	new Vector2(StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_RX), -StaticInfo.m_pInput.GetAxis(2, EJoyStickAxis.EJSA_RY));
				if (StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_4, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_1;
				}
				else if (StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_1, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_2;
				}
				else if (StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_3, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_3;
				}
				else if (StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_2, true))
				{
					m_eThrow	=	EConsoleThrow.ECT_4;
				}
				
				if (StaticInfo.m_pInput.GetKey(2, EConsoleKey.ECK_Start, true))
				{
					m_bCallPause	=	true;
				}
			}
		}
	}
	/// <summary>
	/// The order is: pending pause, fresh input, movement or death animation, then the requested
	/// throw, and finally the throw request is cleared. Unity's Input.GetKey reports keys that are
	/// held, so a held throw key sets m_eThrow again on each tick.
	/// </summary>
	public override void OnTick(float fDeltaTime)
	{
		if (null == m_pPlayer)
		{
			return;
		}
		
		if (true == m_bCallPause)
		{
			m_bCallPause	=	false;
			ScaleFormMainMenu.GetMenu().ConsolePausePress();
		}

		CheckInput(fDeltaTime);
		
		if (m_pPlayer.m_bGoGoGo)
		{
			if (EGameState.EGS_Gaming == StaticInfo.m_pGame.GetState() || EGameState.EGS_BeforeQuit == StaticInfo.m_pGame.GetState())
			{
				// A dash needs a stick length above about 0.707 (squared 0.5). The vector is
				// zeroed only when DashToward reports success.
				if (m_vDashDir.sqrMagnitude > 0.5f)
				{
					if (m_pPlayer.DashToward(m_vDashDir))
					{
						m_vDashDir	=	new Vector2(0.0f, 0.0f);
					}
				}
				m_pPlayer.MoveToWard(m_vMoveDir, fDeltaTime);
				m_pPlayer.TickLaunchers(fDeltaTime);
			}
		}
		else
		{
			// Death sequences run only in EGS_BeforeQuit and are picked by m_iDieWay: 1 flies
			// toward the camera and 2 sinks.
			if (EGameState.EGS_BeforeQuit == StaticInfo.m_pGame.GetState() && false == m_pPlayer.m_bGoGoGo)
			{
				if (1 == m_pPlayer.m_iDieWay)
				{
					// The timer t counts down and is clamped into 0..1. The horizontal part of the
					// old position is scaled by t/0.5, and the height is LevelY + (1 - t/0.5) *
					// 2.25. At t=0.5 the player sits at the old spot at LevelY; at t=0.25 it is
					// half way and 1.125 up; at t=0 it is at the horizontal origin and 2.25 up.
					if (m_pPlayer.m_fFlyToCameraTime > 0.0f)
					{
						m_pPlayer.m_fFlyToCameraTime	-=	fDeltaTime;
						m_pPlayer.m_fFlyToCameraTime	=	Mathf.Clamp01(m_pPlayer.m_fFlyToCameraTime);

						m_pPlayer.transform.position	=	Vector3.Scale(m_pPlayer.m_vOldFlyCameraPos, new Vector3(1.0f, 0.0f, 1.0f)) * (m_pPlayer.m_fFlyToCameraTime / 0.5f) + new Vector3(0.0f, StaticInfo.m_pGame.GetLevelY() + (1.0f - m_pPlayer.m_fFlyToCameraTime / 0.5f) * 2.25f, 0.0f);
						// True only on the tick where t crosses 0.3, so the sound and shake fire
						// once.
						if (m_pPlayer.m_fFlyToCameraTime < 0.3f && m_pPlayer.m_fFlyToCameraTime + fDeltaTime > 0.3f)
						{
							StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_HitCamera);
							StaticInfo.m_pCamera.ShakeCamera();
						}
					}
					else
					{
						// Once t reaches 0, the player is held at LevelY+2.25 while t keeps
						// falling. Below -2, which is about two more seconds, the game moves to
						// EGS_GameOver.
						m_pPlayer.transform.position	=	new Vector3(m_pPlayer.transform.position.x, StaticInfo.m_pGame.GetLevelY() + 2.25f, m_pPlayer.transform.position.z);
						m_pPlayer.m_fFlyToCameraTime	-=	fDeltaTime;
						if (m_pPlayer.m_fFlyToCameraTime < -2.0f)
						{
							StaticInfo.m_pGame.SetState(EGameState.EGS_GameOver);
						}
					}
				}
				else if (2 == m_pPlayer.m_iDieWay)
				{
					// The sink speed grows by 30 per second. Scale drops the stored Y, so each
					// tick the height is LevelY plus only this tick's step along m_v3RealDownDir
					// (for example 30 * 0.02 = 0.6 after one second at dt 0.02). The state becomes
					// EGS_GameOver once m_fSink falls below -2.
					m_pPlayer.m_fSinkSpeed			+=	fDeltaTime * 30.0f;
					m_pPlayer.transform.position	=	Vector3.Scale(m_pPlayer.m_vOldFlyCameraPos, new Vector3(1.0f, 0.0f, 1.0f)) + new Vector3(0.0f, StaticInfo.m_pGame.GetLevelY(), 0.0f) + m_pPlayer.m_fSinkSpeed * ConstantValues.m_v3RealDownDir * fDeltaTime;
					m_pPlayer.m_vOldFlyCameraPos	=	m_pPlayer.transform.position;
					m_pPlayer.m_fSink				-=	fDeltaTime;
					
					if (m_pPlayer.m_fSink < -2.0f)
					{
						StaticInfo.m_pGame.SetState(EGameState.EGS_GameOver);
					}
				}
			}
		}
		
		if (EConsoleThrow.ECT_0 != m_eThrow)
		{
			// In native duel mode the player's own slots are spent. Otherwise ECT_1 to ECT_3 are
			// forwarded to the menu as bomb buttons.
			if (StaticInfo.m_pGame.m_bNativeDeul)
			{
				if (EPropType.EIPT_Max != m_eEquip[(int)m_eThrow] && m_iEquip[(int)m_eThrow] > 0)
				{
					ItemBase.EItemType	eBomb	=	ItemBase.EItemType.EIT_None;
					bool				bNet	=	false;
					// Grenade and magnet props map to bomb item types. bNet is true for poison,
					// stun, confuse and magnet, and false for fire and ice.
					if (EPropType.EIPT_Grenede_Fire == m_eEquip[(int)m_eThrow])
					{
						eBomb	=	ItemBase.EItemType.EIT_Bomb_Fire;
					}
					else if (EPropType.EIPT_Grenede_Ice == m_eEquip[(int)m_eThrow])
					{
						eBomb	=	ItemBase.EItemType.EIT_Bomb_Ice;
					}
					else if (EPropType.EIPT_Grenede_Poison == m_eEquip[(int)m_eThrow])
					{
						eBomb	=	ItemBase.EItemType.EIT_Bomb_Poison;
						bNet	=	true;
					}
					else if (EPropType.EIPT_Grenede_Stum == m_eEquip[(int)m_eThrow])
					{
						eBomb	=	ItemBase.EItemType.EIT_Bomb_Stum;
						bNet	=	true;
					}
					else if (EPropType.EIPT_Grenede_Confuse == m_eEquip[(int)m_eThrow])
					{
						eBomb	=	ItemBase.EItemType.EIT_Bomb_Confuse;
						bNet	=	true;
					}
					else if (EPropType.EIPT_Magnet == m_eEquip[(int)m_eThrow])
					{
						eBomb	=	ItemBase.EItemType.EIT_Bomb_Mag;
						bNet	=	true;
					}

					if (ItemBase.EItemType.EIT_None != eBomb)
					{
						// Player 1 aims at the other player and player 2 at the player, through
						// the two ItemPropBase generators.
						if (EConsolePlayer.ECP_P1 == m_eID)
						{
							SBulletInfo	sBomb	=	ItemPropBase.GenerateBulletInfoAgainstOpPlayer(bNet);
							sBomb.m_eType	=	eBomb;
							StaticInfo.m_pGame.FireBullet(sBomb);
						}
						else
						{
							SBulletInfo	sBomb	=	ItemPropBase.GenerateBulletInfoAgainstPlayer(bNet);
							sBomb.m_eType	=	eBomb;
							StaticInfo.m_pGame.FireBullet(sBomb);
						}
					}
					else
					{
						// A SupperNature prop is applied to this player instead of being thrown.
						if (EPropType.EIPT_SupperNature == m_eEquip[(int)m_eThrow])
						{
							m_pPlayer.EatProp(EPropType.EIPT_SupperNature);
						}
					}
					
					// Any occupied slot loses one count even when it matched neither a bomb nor
					// SupperNature. When the count reaches 0 the type stays, but EatProp treats
					// the slot as free.
					m_iEquip[(int)m_eThrow]--;
					ScaleFormMainMenu.GetMenu().UpdateProp(m_eID, (int)m_eThrow, m_eEquip[(int)m_eThrow], m_iEquip[(int)m_eThrow]);
				}
			}
			else
			{
				if (EConsoleThrow.ECT_1 == m_eThrow)
				{
					ScaleFormMainMenu.GetMenu().GamePressButtonIdentified(EGameButton.EGB_Bomb0);
				}
				else if (EConsoleThrow.ECT_2 == m_eThrow)
				{
					ScaleFormMainMenu.GetMenu().GamePressButtonIdentified(EGameButton.EGB_Bomb1);
				}
				else if (EConsoleThrow.ECT_3 == m_eThrow)
				{
					ScaleFormMainMenu.GetMenu().GamePressButtonIdentified(EGameButton.EGB_Bomb2);
				}
			}
		}
		// Cleared so each request is acted on in only one tick.
		m_eThrow	=	EConsoleThrow.ECT_0;
	}
}

/// <summary>
/// Drives the player from the arrow and dash axes stored on the shared input object, with the same
/// dash threshold and death sequences as OConsoleController.
/// </summary>
public class ONativePlayerController : OPlayerController
{
	public override void Initial(APlayer pPlayer)
	{
		base.Initial(pPlayer);
		
		pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Idle);
	}

	public override void OnTick(float fDeltaTime)
	{
		if (null == m_pPlayer)
		{
			return;
		}
		
		// Touches are cleared while the player is not active.
		if (false == m_pPlayer.m_bGoGoGo)
		{
			StaticInfo.m_pInput.ClearTouches();
		}
		
		if (m_pPlayer.m_bGoGoGo)
		{
			if (EGameState.EGS_Gaming == StaticInfo.m_pGame.GetState() || EGameState.EGS_BeforeQuit == StaticInfo.m_pGame.GetState())
			{
				if (StaticInfo.m_pInput.m_v2DashAxe.sqrMagnitude > 0.5f)
				{
					if (m_pPlayer.DashToward(StaticInfo.m_pInput.m_v2DashAxe))
					{
						// The dash is consumed by zeroing the shared axis, so other readers of
						// m_v2DashAxe also see it cleared.
						StaticInfo.m_pInput.m_v2DashAxe	=	new Vector2(0.0f, 0.0f);
					}
				}
				m_pPlayer.MoveToWard(StaticInfo.m_pInput.m_v2ArrawAxe, fDeltaTime);
				m_pPlayer.TickLaunchers(fDeltaTime);
			}
		}
		else
		{
			if (EGameState.EGS_BeforeQuit == StaticInfo.m_pGame.GetState() && false == m_pPlayer.m_bGoGoGo)
			{
				if (1 == m_pPlayer.m_iDieWay)
				{
					if (m_pPlayer.m_fFlyToCameraTime > 0.0f)
					{
						m_pPlayer.m_fFlyToCameraTime	-=	fDeltaTime;
						m_pPlayer.m_fFlyToCameraTime	=	Mathf.Clamp01(m_pPlayer.m_fFlyToCameraTime);

						m_pPlayer.transform.position	=	Vector3.Scale(m_pPlayer.m_vOldFlyCameraPos, new Vector3(1.0f, 0.0f, 1.0f)) * (m_pPlayer.m_fFlyToCameraTime / 0.5f) + new Vector3(0.0f, StaticInfo.m_pGame.GetLevelY() + (1.0f - m_pPlayer.m_fFlyToCameraTime / 0.5f) * 2.25f, 0.0f);
						if (m_pPlayer.m_fFlyToCameraTime < 0.3f && m_pPlayer.m_fFlyToCameraTime + fDeltaTime > 0.3f)
						{
							StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_HitCamera);
							StaticInfo.m_pCamera.ShakeCamera();
						}
					}
					else
					{
						m_pPlayer.transform.position	=	new Vector3(m_pPlayer.transform.position.x, StaticInfo.m_pGame.GetLevelY() + 2.25f, m_pPlayer.transform.position.z);
						m_pPlayer.m_fFlyToCameraTime	-=	fDeltaTime;
						if (m_pPlayer.m_fFlyToCameraTime < -2.0f)
						{
							StaticInfo.m_pGame.SetState(EGameState.EGS_GameOver);
						}
					}
				}
				else if (2 == m_pPlayer.m_iDieWay)
				{
					m_pPlayer.m_fSinkSpeed			+=	fDeltaTime * 30.0f;
					m_pPlayer.transform.position	=	Vector3.Scale(m_pPlayer.m_vOldFlyCameraPos, new Vector3(1.0f, 0.0f, 1.0f)) + new Vector3(0.0f, StaticInfo.m_pGame.GetLevelY(), 0.0f) + m_pPlayer.m_fSinkSpeed * ConstantValues.m_v3RealDownDir * fDeltaTime;
					m_pPlayer.m_vOldFlyCameraPos	=	m_pPlayer.transform.position;
					m_pPlayer.m_fSink				-=	fDeltaTime;
					
					if (m_pPlayer.m_fSink < -2.0f)
					{
						StaticInfo.m_pGame.SetState(EGameState.EGS_GameOver);
					}
				}
			}
		}
	}
}

/// <summary>
/// Subclasses call base.Initial first, because their own Initial uses m_pPlayer.
/// </summary>
public class OPlayerController
{
	protected APlayer			m_pPlayer;
	
	public virtual void Initial(APlayer pPlayer)
	{
		m_pPlayer	=	pPlayer;
	}
	
	public virtual void OnTick(float fDeltaTime)
	{
	}
}

/// <summary>
/// SetAsJumper must be called before Initial for the jumper animation to be chosen.
/// </summary>
public class OJumperController : OPlayerController
{
	protected bool	m_bJumper;
	public	bool	m_bToDoor;
	
	public void SetAsJumper()
	{
		m_bJumper				=	true;
	}
	
	public override void Initial(APlayer pPlayer)
	{
		base.Initial(pPlayer);
		
		if (m_bJumper)
		{
			m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_StandIdle);
			m_bToDoor			=	false;
		}
		else
		{
			m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_StandIdleNoOffset);
		}
	}
	
	public override void OnTick(float fDeltaTime)
	{
		if (m_bJumper)
		{
			// The turn animation plays once on entering EGS_StartMovie. m_bToDoor is cleared in
			// EGS_Gaming, so a later EGS_StartMovie plays it again.
			if (EGameState.EGS_StartMovie == StaticInfo.m_pGame.GetState() && false == m_bToDoor)
			{
				m_bToDoor				=	true;
				m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_StandIdleToTurn);
			}
			else if (EGameState.EGS_Gaming == StaticInfo.m_pGame.GetState())
			{
				m_bToDoor	=	false;
			}
		}
	}
}

/// <summary>
/// Outside code writes the public fields, and OnTick copies them onto the player's effects,
/// position, animation and health bar each tick.
/// </summary>
public class ONetworkController : OPlayerController
{
	public	Vector3						m_vLastPos		=	new Vector3(0.0f, 0.0f, 0.0f);
	public	APlayer.EAnimationState		m_eLastAnim;
	public	bool						m_bMagOn;
	public	bool						m_bFireOn;
	public	bool						m_bSuperOn;
	public	bool						m_bConfuseOn;
	public	bool						m_bIceOn;
	public	bool						m_bStunOn;
	public	bool						m_bPoisonOn;
	public	bool						m_bFlashOn;
	public	bool						m_bEatOn;
	public	ABloodLine					m_pBloodLine;
	public	int							m_iPlayerHP;
	
	public override void Initial(APlayer pPlayer)
	{
		base.Initial(pPlayer);
		
		m_vLastPos		=	new Vector3(0.0f, 0.0f, 0.0f);
		m_eLastAnim		=	APlayer.EAnimationState.EAS_None;
		m_bMagOn		=	false;
		m_bFireOn		=	false;
		m_bSuperOn		=	false;
		m_bConfuseOn	=	false;
		m_bIceOn		=	false;
		m_bStunOn		=	false;
		m_bPoisonOn		=	false;
		m_bFlashOn		=	false;
		m_bEatOn		=	false;
		// The health bar is attached 2.5 units ahead and 1 unit up, tilted 15 degrees and turned
		// 180 degrees, and filled to the other side's full HP.
		m_pBloodLine	=	pPlayer.m_pOwner.AttachBloodLine(pPlayer.gameObject, new Vector3(0.0f, 1.0f, 2.5f), new Vector3(1.0f, 1.0f, 1.0f));
		m_pBloodLine.transform.localEulerAngles	=	new Vector3(15.0f, 180.0f, 0.0f);
		m_pBloodLine.Reset(StaticInfo.m_pNetwork.m_iOtherFullHP);
	}
	
	public void SetSyncString()
	{
	}
	
	public string GetSyncString()
	{
		return string.Empty;
	}

	public override void OnTick(float fDeltaTime)
	{
		if (null == m_pPlayer)
		{
			return;
		}
		
		if(null != m_pPlayer.m_pSupermanEmitter)
		{
			m_pPlayer.m_pSupermanEmitter.emit	=	m_bSuperOn;
		}
		
		if (null != m_pPlayer.m_pConfuseMesh)
		{
			m_pPlayer.m_pConfuseMesh.renderer.enabled	=	m_bConfuseOn;
			// The confuse mesh spins 360 degrees per second about its local Z.
			m_pPlayer.m_pConfuseMesh.transform.localEulerAngles	+=	360.0f * fDeltaTime * new Vector3(0.0f, 0.0f, 1.0f);
		}
		
		if (null != m_pPlayer.m_pIceMesh)
		{
			m_pPlayer.m_pIceMesh.renderer.enabled	=	m_bIceOn;
		}
		
		if (null != m_pPlayer.m_pFlashMesh)
		{
			m_pPlayer.m_pFlashMesh.renderer.enabled	=	m_bFlashOn;
		}
		
		if (null != m_pPlayer.m_pGasOnEmitter)
		{
			m_pPlayer.m_pGasOnEmitter.emit	=	m_bPoisonOn;
		}

		if (null != m_pPlayer.m_pStumMesh)
		{
			m_pPlayer.m_pStumMesh.GetComponentInChildren<Renderer>().renderer.enabled	=	m_bStunOn;
			// The stun mesh is turned toward the camera, then spun about Z.
			m_pPlayer.m_pStumMesh.transform.LookAt(StaticInfo.m_pCamera.m_pCameraObj.transform, m_pPlayer.m_pStumMesh.transform.up);
			m_pPlayer.m_pStumMesh.transform.localEulerAngles	+=	360.0f * fDeltaTime * new Vector3(0.0f, 0.0f, 1.0f);
		}
		
		if (null != m_pPlayer.m_pMagnetMesh)
		{
			m_pPlayer.m_pMagnetMesh.renderer.enabled	=	m_bMagOn;
		}
		
		if (null != m_pPlayer.m_pEatBirdEmiter)
		{
			m_pPlayer.m_pEatBirdEmiter.emit		=	m_bEatOn;
		}
		if (null != m_pPlayer.m_pBirdMeat)
		{
			m_pPlayer.m_pBirdMeat.renderer.enabled	=	m_bEatOn;
		}

		if (null != m_pPlayer.m_pCatchFireParticle)
		{
			m_pPlayer.m_pCatchFireParticle.emit	=	m_bFireOn;
		}
		if (null != m_pPlayer.m_pCatchFireSmokeParticle)
		{
			m_pPlayer.m_pCatchFireSmokeParticle.emit	=	m_bFireOn;
		}
		
		if (m_pPlayer.m_bGoGoGo)
		{
			m_pPlayer.MoveTo(m_vLastPos, true, fDeltaTime);
			// Frozen and fly-to-camera animations are skipped and never replayed from the received
			// value.
			if (APlayer.EAnimationState.EAS_FrozenR != m_eLastAnim  &&  APlayer.EAnimationState.EAS_FrozenL != m_eLastAnim && APlayer.EAnimationState.EAS_FlyToCamera != m_eLastAnim)
			{
				m_pPlayer.PlayerAnimation(m_eLastAnim);
			}
			m_pBloodLine.SetNow(m_iPlayerHP);
		}
		else
		{
			// When dead and m_fBackToLife is not positive, the player sinks with the same step
			// formula as die way 2 in OConsoleController. It stops once m_fSink reaches -2, and no
			// game-state change is made here.
			if (m_pPlayer.m_fBackToLife <= 0.0f)
			{
				if (m_pPlayer.m_fSink > -2.0f)
				{
					m_pPlayer.m_fSinkSpeed			+=	fDeltaTime * 30.0f;
					m_pPlayer.transform.position	=	Vector3.Scale(m_pPlayer.m_vOldFlyCameraPos, new Vector3(1.0f, 0.0f, 1.0f)) + new Vector3(0.0f, StaticInfo.m_pGame.GetLevelY(), 0.0f) + m_pPlayer.m_fSinkSpeed * ConstantValues.m_v3RealDownDir * fDeltaTime;
					m_pPlayer.m_vOldFlyCameraPos	=	m_pPlayer.transform.position;
					m_pPlayer.m_fSink				-=	fDeltaTime;
				}
			}
		}
	}
	
	/// <summary>
	/// SetFullHP and SetHP need the health bar created in Initial.
	/// </summary>
	public void SetFullHP(int iHP)
	{
		m_pBloodLine.Reset(iHP);
	}
	
	public void SetHP(int iHP)
	{
		m_pBloodLine.SetNow(iHP);
	}
	
	/// <summary>
	/// Only the item type is copied from the received bomb; the rest is generated locally against
	/// the player. m_iNetwork is set to 2 before firing, and then the throw animation and sound
	/// play.
	/// </summary>
	public void ThrowBomb(SBulletInfo sBomb)
	{
		SBulletInfo	sLocalBomb	=	ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
		sLocalBomb.m_eType		=	sBomb.m_eType;
		sLocalBomb.m_iNetwork	=	2;
		StaticInfo.m_pGame.FireBullet(sLocalBomb);
		
		m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
		StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Throw);
	}
}
