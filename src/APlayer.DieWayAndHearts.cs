/*
 * Decides which death cause is reported to the game, and lays out the heart icons above the player
 * from its current HP. CheckDieWay picks one cause by looking at the final cause and at the status
 * timers that are still running. A call made before ClearBuffers zeroes those timers, as in
 * HitToCamera and BulletHurt, lets them change the result. PutHearts runs from OnTick on every
 * tick: it hides every icon, then shows up to eight full hearts and one half heart in one or two
 * centred rows. The static flags latch achievement reports and are shared by every player
 * instance.
 */
using UnityEngine;

public partial class APlayer : MonoBehaviour
{
	/// <summary>
	/// Set true when the looping JumpoutReady clip starts, either directly or after the intro turn
	/// finishes in TickAnimRate. Set false when the turn clip begins.
	/// </summary>
	public bool m_bOnJumpReady = false;

	/// <summary>
	/// Seconds left of the eaten-bird effect. EatBird sets it to 4.5 and OnTick counts it down. At
	/// zero OnTick hides the meat and stops its emitter. While it is positive, power recovers with
	/// the chicken multiplier.
	/// </summary>
	[HideInInspector]
	public float m_fMeatTime = 0;

	/// <summary>
	/// Records how the player died: 1 after the fly-to-camera death in HitToCamera, 2 after Sink or
	/// NetworkSink.
	/// </summary>
	public int m_iDieWay = 0;
	/// <summary>
	/// Set to 0.5 by HitToCamera when the fly-to-camera death starts.
	/// </summary>
	public float m_fFlyToCameraTime = 0;

	/// <summary>
	/// Static one-shot latches. Each is set true the first time its achievement is reported, so
	/// later deaths or hits skip the report. Because they are static, every APlayer shares them,
	/// and nothing in this class clears them.
	/// </summary>
	public static bool m_bGameCenterGreedySend = false;
	public static bool m_bGameCenterCloseCombatSend = false;
	public static bool m_bGameCenterPurePoisonSend = false;
	public static bool m_bGameCenterAirsickSend = false;
	public static bool m_bGameCenterSuperManSend = false;
	public static bool m_bGameCenterDisorientSend = false;

	/// <summary>
	/// Set to 1 by Sink and NetworkSink when the sink death starts. The speed is reset to 0 at the
	/// same time.
	/// </summary>
	public float m_fSink = 0;
	public float m_fSinkSpeed = 0;

	/// <summary>
	/// Set to 5 by BoostAway when an opponent is knocked out of the arena.
	/// </summary>
	[HideInInspector]
	public float m_fBoostTime = 0;
	[HideInInspector]
	public float m_fBoostSign = 0;
	[HideInInspector]
	public float m_fBoostHeightOffset = 0;

	/// <summary>
	/// Static, so the jetpack prefab is loaded from Resources once by the first AttachJatpack call
	/// and then reused for every AI.
	/// </summary>
	public static GameObject m_pAIJatpackPrefab;
	[HideInInspector]
	public AJatpack m_pJatpack;

	/// <summary>
	/// Six equip slots indexed by grid number. RestartProps fills them, LauncherBomb and
	/// FlashLauncherBomb use them by index, and TickLaunchers ticks only slots 0 to 2.
	/// </summary>
	[HideInInspector]
	public PropBase[] m_pEquipedProps;

	/// <summary>
	/// Returned by FlashLauncherBomb when the current training step does not allow the requested
	/// slot.
	/// </summary>
	public static string m_sTrainningDisable = "TrainningDisable";

	[HideInInspector]
	public int m_iGoShopState = 0;

	/// <summary>
	/// True while the player is alive and controllable; GoGoGo and Born set it and every death path
	/// clears it. Most damage and status handlers return early when it is false, so a dead player
	/// cannot be hit twice.
	/// </summary>
	public bool m_bGoGoGo = false;

	/// <summary>
	/// Priority order: a poison final cause always wins. Next, a V2 hit with the meat visible is
	/// reported as chicken. After that come magnet, stun, confuse, then ice or low power as slow,
	/// and only then the final cause. For example, a bullet kill while stunned and not magnetised
	/// reports EPD_Stun, not EPD_Bullet.
	/// </summary>
	public void CheckDieWay(EPlayerDieWay eFinal)
	{
		if(eFinal == EPlayerDieWay.EPD_Poison)
		{
			StaticInfo.m_pGame.ReportDieWat(EPlayerDieWay.EPD_Poison);
			return;
		}
		if(eFinal == EPlayerDieWay.EPD_V2 && m_pBirdMeat.renderer.enabled)
		{
			StaticInfo.m_pGame.ReportDieWat(EPlayerDieWay.EPD_Chicken);
			return;
		}
		if(m_fMagOn > 0)
		{
			StaticInfo.m_pGame.ReportDieWat(EPlayerDieWay.EPD_Mag);
			return;
		}
		if(m_fStumOn > 0)
		{
			StaticInfo.m_pGame.ReportDieWat(EPlayerDieWay.EPD_Stun);
			return;
		}
		if(m_fConfuseOn > 0)
		{
			StaticInfo.m_pGame.ReportDieWat(EPlayerDieWay.EPD_Confuse);
			return;
		}
		if(m_fIceOn > 0 || m_fPower < ConstantValues.m_fPlayerSlowDownPower)
		{
			StaticInfo.m_pGame.ReportDieWat(EPlayerDieWay.EPD_Slow);
			return;
		}
		StaticInfo.m_pGame.ReportDieWat(eFinal);
	}

	/// <summary>
	/// Called every tick. The two-row layout supports at most 16 HP, because eight full icons cover
	/// 16.
	/// </summary>
	protected void PutHearts()
	{
		// In a native two-player duel the 1P or 2P marker replaces the hearts: a dead player shows
		// neither, the local player shows 1P, and the console opponent shows 2P. All hearts are
		// hidden in each case. Any missing heart object ends the method at once.
		if(null != m_p1P && null != m_p2P)
		{
			if(StaticInfo.m_pGame.m_bNativeDeul)
			{
				if(GetHp() < 1)
				{
					m_p1P.renderer.enabled = false;
					m_p2P.renderer.enabled = false;
					for(int i = 0 ; i < 8 ; ++i)
					{
						if(null == m_pHeartFull[i])
						{
							return;
						}
						m_pHeartFull[i].renderer.enabled = false;
					}
					m_pHeartHalf.renderer.enabled = false;
				}
				else
				{
					if(m_eRole == EPlayerRole.EPR_Player)
					{
						m_p1P.renderer.enabled = true;
						m_p2P.renderer.enabled = false;
						for(int i = 0 ; i < 8 ; ++i)
						{
							if(null == m_pHeartFull[i])
							{
								return;
							}

							m_pHeartFull[i].renderer.enabled = false;
						}
						m_pHeartHalf.renderer.enabled = false;
						return;
					}
					else if(m_eRole == EPlayerRole.EPR_DualNative)
					{
						m_p2P.renderer.enabled = true;
						m_p1P.renderer.enabled = false;

						for(int i = 0 ; i < 8 ; ++i)
						{
							if(null == m_pHeartFull[i])
							{
								return;
							}
							m_pHeartFull[i].renderer.enabled = false;
						}
						m_pHeartHalf.renderer.enabled = false;
						return;
					}
				}
			}
			
			// Reached outside a native duel, or in a duel for roles other than Player and
			// DualNative; both markers are hidden.
			m_p1P.renderer.enabled = false;
			m_p2P.renderer.enabled = false;
		}

		// Only the local player shows hearts; other roles keep whatever the duel branch set.
		if(m_eRole != EPlayerRole.EPR_Player)
		{
			return;
		}

		// Every icon is hidden before the new layout is built, so lowering HP never leaves stale
		// hearts on screen.
		if(null == m_pHeartHalf)
		{
			return;
		}

		for(int i = 0 ; i < 8 ; ++i)
		{
			if(null == m_pHeartFull[i])
			{
				return;
			}
			m_pHeartFull[i].renderer.enabled = false;
		}

		m_pHeartHalf.renderer.enabled = false;

		// HP outside 1 to 16 leaves all icons hidden; 0 shows no hearts after death.
		if(GetHp() <= 0 || GetHp() > 16)
		{
			return;
		}
		
		// Spacing between icons in local units. Rows are centred on x = 0 by starting at -(count -
		// 1) / 2 spacings.
		float fDis = 1;
		if(GetHp() <= 8)
		{
			// Single row for HP 1 to 8. The 0.01 guards the float floor against rounding. For HP
			// 7: iFull = floor(7.01 / 2) = 3, bHalf is true, and iAll = 4, so fStart = -1.5. The
			// full hearts go at -1.5, -0.5 and 0.5, and the half heart goes at 1.5.
			int iFull = Mathf.FloorToInt((GetHp() + 0.01f) / 2);
			bool bHalf = (iFull * 2 == GetHp()) == false;
			int iAll = bHalf ? iFull + 1 : iFull;
			float fStart = (iAll - 1) * -0.5f * fDis;
			for(int i = 0 ; i < iFull ; ++i)
			{
				m_pHeartFull[i].renderer.enabled = true;
				m_pHeartFull[i].transform.localPosition =  new Vector3(fStart + i * fDis, 0, 0);
			}

			if(bHalf)
			{
				m_pHeartHalf.renderer.enabled = true;
				m_pHeartHalf.transform.localPosition =  new Vector3(fStart + iFull * fDis, 0, 0);
				// The half icon gets a 180 degree yaw, unlike the (270, 0, 0) used for full icons
				// in InitialPlayer.
				m_pHeartHalf.transform.localEulerAngles = new Vector3(270, 180, 0);
			}

		}
		else
		{
			// Two rows for HP 9 to 16: a top row of full hearts at y = spacing and the rest below
			// at y = 0. A total of five or six icons puts three on top instead of four. For HP 11:
			// iFull = 5, a half heart is needed, and iAll = 6, so iTopMax = 3. The bottom row then
			// has two full hearts at -1 and 0 and the half heart at 1.
			int iFull = Mathf.FloorToInt((GetHp() + 0.01f) / 2);
			bool bHalf = (iFull * 2 == GetHp()) == false;
			int iAll = bHalf ? iFull + 1 : iFull;
			int iTopMax = 4;
			if(iAll == 5 || iAll == 6)
			{
				iTopMax = 3;
			}
			int iTopAll = iAll - iTopMax;
			int iTopFull = iFull - iTopMax;
			float fStart = (iTopMax - 1) * -0.5f * fDis;
			for(int i = 0 ; i < iTopMax ; ++i)
			{
				m_pHeartFull[i].renderer.enabled = true;
				m_pHeartFull[i].transform.localPosition =  new Vector3(fStart + i * fDis, fDis, 0);
			}
			
			// The bottom row is centred on its own count, iTopAll, which includes the half heart.
			fStart = (iTopAll - 1) * -0.5f * fDis;
			for(int i = 0 ; i < iTopFull ; ++i)
			{
				m_pHeartFull[i + iTopMax].renderer.enabled = true;
				m_pHeartFull[i + iTopMax].transform.localPosition =  new Vector3(fStart + i * fDis, 0, 0);
			}
			
			if(bHalf)
			{
				m_pHeartHalf.renderer.enabled = true;
				m_pHeartHalf.transform.localPosition =  new Vector3(fStart + iTopFull * fDis, 0, 0);
				m_pHeartHalf.transform.localEulerAngles = new Vector3(270, 180, 0);
			}

		}

	}
}
