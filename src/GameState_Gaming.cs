/*
 * Runs one play session on the shared OGameManager. Enter resets the per-run counters, sets each
 * spawn timer according to the mode (training, networked match, local duel or solo), and copies
 * the leaderboard scores for the mode. Update runs each frame: it syncs the network, handles the
 * resume wait, advances training, adds score, raises fall speed, fires spawns when timers expire,
 * drives slow motion and reports achievements. Exit restores the time scale and stores the run's
 * final score, coins and duration. A spawn timer counts down only while it is positive, so -1 or
 * -5 keeps it off.
 */
using System;

using UnityEngine;
using NetLib;

public class GameState_Gaming : GameState {

	/// <summary>
	/// Seconds spent in the current training session; zeroed when Enter starts training mode and
	/// advanced by TickTrainning.
	/// </summary>
	protected float		m_fTrainningTime;

	public GameState_Gaming () {
		m_eState = EGameState.EGS_Gaming;
	}
	/// <summary>
	/// Prepares pObj for a run. The spawn timers and per-run counters set here are later read and
	/// counted down by Update.
	/// </summary>
	override public void Enter( OGameManager pObj ) {

		pObj.ResetEatObj();
		
		pObj.m_bResultCalced = false;
		
		// When the state is entered to resume a paused run or after a second chance, the replay is
		// resumed and the method returns before any reset, so the run's score, position and timers
		// are kept.
		if ( pObj.m_fWaitForResume > 0f || pObj.m_bSecondChancePressed ) {
			StaticInfo.m_pSocial.ResumeReplay();
			pObj.m_bSecondChancePressed = false;
			return;
		}
		
		pObj.m_fTrainJumpTime = -1f;
		
		// The value logged is 2 in master mode, 1 for a networked game and 0 otherwise; master
		// mode is checked first.
		if ( pObj.m_bMasterMode ) {
			Jumpmaster_Flurry.Jumpmaster_LogStartGame( 2 );
		} else if ( StaticInfo.m_pNetwork.m_bConnected ) {
			Jumpmaster_Flurry.Jumpmaster_LogStartGame( 1 );
		} else {
			Jumpmaster_Flurry.Jumpmaster_LogStartGame( 0 );
		}
		
		pObj.m_fSilentTime = -1f;
		pObj.m_fSilentTime2 = -1f;
		
		pObj.m_fLevelTime = 0;
		// The level starts at Y = -500. Update and Exit compute distance coins as -(m_fLevelY +
		// 500) / 5, so at this start value the count is 0.
		pObj.m_fLevelY = -500;
		pObj.SetLevelScore( 0f );
		pObj.SetGainCoin( 0 );
		
		pObj.m_pPlayer.gameObject.transform.position = new Vector3( 0f, pObj.m_fLevelY, 0f );
		
		// In a local duel the player starts 3 units to the left, which leaves room for the local
		// opponent created further down.
		if ( pObj.m_bNativeDeul ) {
			pObj.m_pPlayer.gameObject.transform.position = new Vector3( -3f, pObj.m_fLevelY, 0f );
		}
		
		if ( pObj.m_bMasterMode ) {
			pObj.m_pPlayer.GoGoGoMaster();
		} else {
			pObj.m_pPlayer.GoGoGo();
		}
		
		pObj.m_pFarPlane.transform.position = new Vector3( 0f, pObj.m_fLevelY - 500f, 400f );
		
		pObj.m_fConsolePropTime = -1f;
		pObj.m_fTickBombTime = -1f;
		pObj.m_fCapsureBlueTime = -1f;
		pObj.m_fItemSuperNatureTime = -1f;
		
		// Outside training, each timer gets its first delay in seconds; the negative values keep
		// typhoon, black hole and helper off unless a branch below turns them on.
		if ( !pObj.m_bTrainningMode ) {
			pObj.m_fFireRocketTime = UnityEngine.Random.Range(40f, 45f);
			pObj.m_fFireSinglePlaneTime = UnityEngine.Random.Range(5f, 10f);
			pObj.m_fFirePlaneGroupTime = UnityEngine.Random.Range(20f, 25f);
			pObj.m_fSpawnCloudTime = UnityEngine.Random.Range(0.5f, 2.5f);
			pObj.m_fSpawnFirstAidTime = 30f;
			pObj.m_fAirShipComeTime = 85f;
			pObj.m_fFrozenCameraTime = 0f;
			pObj.m_fSpawnBirdTime = 20f;
			pObj.m_fFarPanelPlaneTime = 5f;
			pObj.m_fTyphoonTime = -5f;
			pObj.m_fBlackHoleLauncerTime = -5f;
			pObj.m_fSpawnAITime = 25f;
			pObj.m_fStarTime = UnityEngine.Random.Range(30f, 240f);
			pObj.m_fSpawRingTime = 25f;
			pObj.m_fFirstCoinTime = 3f;
			
				// With the unlocked collection item, solo non-master runs roll for a hazard. A
				// roll above 0.8 (20%) enables the typhoon and delays the AI and ring to 45s.
				// Otherwise a second independent roll can enable the black hole, with chance 0.8 ×
				// 0.2 = 16%. Both branches can be overridden by the block that follows.
				if ( !pObj.m_bMasterMode && StaticInfo.m_pCollect.IsUnlocked( ECollectionType.ECT_WormholeHelmet ) && !pObj.m_bNativeDeul ) {
					
					if ( UnityEngine.Random.Range( 0f, 1f ) > 0.8f ) {

						pObj.m_fTyphoonTime = 5f;
						pObj.m_fSpawnAITime = 45f;
						pObj.m_fSpawRingTime = 45f;
					} else if ( UnityEngine.Random.Range( 0f, 1f ) > 0.8f ) {
						pObj.m_fBlackHoleLauncerTime = UnityEngine.Random.Range(5f, 25f);

						pObj.m_fSpawRingTime = 45f;
					}
				}
			
			// Networked and local duel games turn off the AI spawn, black hole, typhoon and ring,
			// and place stars every 20s. This block runs after the roll above, so it cancels
			// anything that roll enabled.
			if (StaticInfo.m_pNetwork.m_bConnected || pObj.m_bNativeDeul ) {
				pObj.m_fSpawnAITime = -5f;
				
				pObj.m_fBlackHoleLauncerTime = -5f;
				pObj.m_fTyphoonTime = -5f;
				
				if ( StaticInfo.m_pNetwork.m_bConnected ) {
					pObj.CreateOPPlayer( true );
				} else
				{
					// Only the local duel starts the console-prop, tick-bomb, blue-capsule and
					// super-power timers. Update re-arms them at 5s, 25s, 35s and 25s once each
					// one fires.
					pObj.CreateNativeOpPlayer( true );
					pObj.m_fConsolePropTime = 5f;
					pObj.m_fTickBombTime = 35f;
					pObj.m_fCapsureBlueTime = 5f;
					pObj.m_fItemSuperNatureTime = 10f;
				}
				
				pObj.m_fStarTime = 20f;
				pObj.m_fSpawRingTime = -5f;
				
			}
			pObj.m_fHelperComeTime = -5f;
			
			pObj.m_bCaseSpawned = false;
			pObj.m_bLuckBoxEat = false;
			
			// Each normal run starts at the base fall speed. Update then recomputes m_fDownSpeed
			// every frame from score and time.
			ConstantValues.m_fDownSpeed = ConstantValues.m_fDownSpeedFull;
			
		} else
		{
			// In training mode the hostile spawns are off (-1). Clouds and the far-panel plane
			// still run, and TickTrainning or TrainOver turn the others on later.
			pObj.m_fFireRocketTime = -1f;
			pObj.m_fFireSinglePlaneTime = -1f;
			pObj.m_fFirePlaneGroupTime = -1f;
			pObj.m_fSpawnCloudTime = UnityEngine.Random.Range(0.5f, 2.5f);
			pObj.m_fSpawnFirstAidTime = -1f;
			pObj.m_fAirShipComeTime = -1;
			pObj.m_fFrozenCameraTime = 0f;
			pObj.m_fSpawnBirdTime = -1f;
			pObj.m_fFarPanelPlaneTime = 5f;
			pObj.m_fTyphoonTime = -1;
			pObj.m_fBlackHoleLauncerTime = -1;
			pObj.m_fSpawnAITime = -1;
			pObj.m_fSpawRingTime = -1;
			
			pObj.m_eTrainningState = ETrainningState.ETS_Move;
			
			m_fTrainningTime = 0;
			
		}

		ScaleFormMainMenu.GetMenu().GoGame();
		
		// The best score shown matches the mode in the same order as the start log: master, then
		// networked, then solo. Training mode shows none.
		if ( !pObj.m_bTrainningMode ) {
			if ( pObj.m_bMasterMode ) {
				ScaleFormMainMenu.GetMenu().ShowHighScore( ODataManager.m_iMasterBestScore, 1 );		
			} else if ( StaticInfo.m_pNetwork.m_bConnected ) {
				
				ScaleFormMainMenu.GetMenu().ShowHighScore( ODataManager.m_iMaxScoreNetwork, 2 );
			} else
			{ 
				ScaleFormMainMenu.GetMenu().ShowHighScore( ODataManager.m_iBestScore, 0 );
			}
		}
		
		pObj.m_fOneHPTime = 0f;
		pObj.m_fGameCenterUnTouchbableScore = 0f;
		
		pObj.m_iFrozneCombo = 0;
		pObj.m_fFrozenComboTime = 0f;
		
		pObj.m_iHitPlaneNumberOneRun = 0;
		pObj.m_iFrozenTimeOneRun = 0;
		pObj.m_iEatFirstaidOneRun = 0;
		pObj.m_iEatBirdOneRun = 0;
		pObj.m_iStarOneRun = 0;
		pObj.m_iCaseOneRun = 0;
		pObj.m_iDashOneRun = 0;
		pObj.m_iNetworkBombUse = 0;
		pObj.m_fGameCenterSunshineTime = 0f;
		pObj.m_fNoDamageTime = 0f;
		pObj.m_fNoCoinScore = 0f;
		pObj.m_fIceBombTime = 0f;
		pObj.m_fFlashBombTime = 0f;
		
		// Clears the first six entries of the per-run score tallies; the arrays on pObj must hold
		// at least six elements.
		for ( int i = 0; i < 6; i++ ) {
			pObj.m_iScoreTimes[i] = 0;
			pObj.m_iScoreScores[i] = 0;
		}
		
		pObj.m_iCoinBeforeDown = 0;
		pObj.m_iCoinBeforePiggy = 0;
		pObj.m_iCoinAfterPiggy = 0;
		
		// Copies the leaderboard entries for the current mode into a new array with every
		// m_bShowed false, so Update can announce each one once. If the source list is null,
		// m_pUserScores keeps its previous value.
		if ( pObj.m_bMasterMode ) {
			pObj.ThrowMasterModeObjs();
			
			if ( StaticInfo.m_pGameCenter.m_sUserScoresMaster != null ) {
				pObj.m_pUserScores = new SUserScore[StaticInfo.m_pGameCenter.m_sUserScoresMaster.Length];
				for ( int i = 0; i < StaticInfo.m_pGameCenter.m_sUserScoresMaster.Length; i++ ) {
					pObj.m_pUserScores[i].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_iUserScore;
					pObj.m_pUserScores[i].m_sUserName = StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_sUserName;
					pObj.m_pUserScores[i].m_sUserID = StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_sUserID;
					pObj.m_pUserScores[i].m_bShowed = false;
				}
			}

		} else if ( StaticInfo.m_pNetwork.m_bConnected ) {
			if ( StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer != null ) {
				pObj.m_pUserScores = new SUserScore[StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer.Length];
				for ( int i = 0; i < StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer.Length; i++ ) {
					pObj.m_pUserScores[i].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_iUserScore;
					pObj.m_pUserScores[i].m_sUserName = StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_sUserName;
					pObj.m_pUserScores[i].m_sUserID = StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_sUserID;
					pObj.m_pUserScores[i].m_bShowed = false;
				}
			}
		}  else {
			if ( StaticInfo.m_pGameCenter.m_sUserScores != null ) {
				pObj.m_pUserScores = new SUserScore[StaticInfo.m_pGameCenter.m_sUserScores.Length];
				for ( int i = 0; i < StaticInfo.m_pGameCenter.m_sUserScores.Length; i++ ) {
					pObj.m_pUserScores[i].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScores[i].m_iUserScore;
					pObj.m_pUserScores[i].m_sUserName = StaticInfo.m_pGameCenter.m_sUserScores[i].m_sUserName;
					pObj.m_pUserScores[i].m_sUserID = StaticInfo.m_pGameCenter.m_sUserScores[i].m_sUserID;
					pObj.m_pUserScores[i].m_bShowed = false;
				}
			}
		}
		
		StaticInfo.m_pMission.OnOneGameStart( pObj.m_bMasterMode, StaticInfo.m_pNetwork.m_bConnected, pObj.m_bTrainningMode, pObj.m_bNativeDeul );
			
		StaticInfo.m_pMission.SendMissionEvent( new SMissionEvent( EMissionType.EMT_Play, StaticInfo.m_pNetwork.m_bConnected ) );

		// The score rate multiplier comes from the mission grade, clamped to 1..30. For example,
		// grade 0 gives 1 and grade 45 gives 30. Update multiplies each frame's score by it.
		ConstantValues.m_iPlayerMutiplayer = Mathf.Clamp(StaticInfo.m_pMission.m_iCurrentGrade, 1, 30);
		
	}
	/// <summary>
	/// Does nothing; all per-frame work is in Update.
	/// </summary>
	override public void Execute( OGameManager pObj ) {
	}
	
	/// <summary>
	/// Per-frame driver for the run. The order of work matters: the resume wait returns before
	/// anything else ticks, the difficulty factor fPart is computed before the spawn timers that
	/// scale by it, and the time scale is set near the end.
	/// </summary>
	override public void Update( OGameManager pObj, float fDeltaTime ) {
		
		StaticInfo.m_pNetwork.TickSync( fDeltaTime );
		
		if ( pObj.m_fSilentTime >= 0f )
			pObj.m_fSilentTime -= fDeltaTime;
		
		if ( pObj.m_fSilentTime2 >= 0f )
			pObj.m_fSilentTime2 -= fDeltaTime;
		
		// While a resume countdown is pending, the rest of the frame is skipped, so nothing
		// scores, falls or spawns.
		if ( pObj.m_fWaitForResume > 0f ) {
			
			// The per-frame decrement is clamped to 0.0003..0.003 whatever fDeltaTime is. A 0.3
			// wait therefore takes at least 100 frames, whether the game is slowed or a frame is
			// long. When the wait ends, time scale returns to 1.
			float fDelta = Mathf.Clamp( fDeltaTime, 0.0003f, 0.003f );
			
			pObj.m_fWaitForResume -= fDelta;
			
			if ( pObj.m_fWaitForResume <= 0f ) {
				
				Time.timeScale = 1f;
				pObj.m_fTickTimeScale = 1f;
				
			}

			return;
		}
		
		// Training first waits out m_fBeforeTrainTime, then enters the move step in joystick or
		// standard form depending on the saved setting, and after that advances through
		// TickTrainning each frame.
		if ( pObj.m_bTrainningMode ) {
			if ( pObj.m_fBeforeTrainTime > 0f ) {
				
				pObj.m_fBeforeTrainTime -= fDeltaTime;
				
				if ( pObj.m_fBeforeTrainTime <= 0f ) {
					if ( ODataManager.m_iUseJoyStick == 1 )
						pObj.EnterTrainningState( ETrainningState.ETS_MoveJoystick, 0 );
					else 
						pObj.EnterTrainningState( ETrainningState.ETS_Move, 0 );
				}	
			} else
			{
				TickTrainning( pObj, fDeltaTime );
			}
		}

		pObj.m_fLevelTime += fDeltaTime;
		pObj.m_fNoDamageTime += fDeltaTime;
		// Score is added only outside training or after training has reached ETS_Over. The same
		// amount also feeds the no-item and no-coin totals: downSpeed × multiplier × dt × 10. For
		// example, with multiplier 3 and dt 0.02, each frame adds 0.6 × m_fDownSpeed.
		if ( !pObj.m_bTrainningMode || pObj.m_eTrainningState == ETrainningState.ETS_Over ) {
			pObj.AddLevelScore( ConstantValues.m_fDownSpeed * ConstantValues.m_iPlayerMutiplayer * fDeltaTime * 10 );
			pObj.m_fGameCenterUnTouchbableScore += ConstantValues.m_fDownSpeed * ConstantValues.m_iPlayerMutiplayer * fDeltaTime * 10;
			pObj.m_fNoCoinScore+= ConstantValues.m_fDownSpeed * ConstantValues.m_iPlayerMutiplayer * fDeltaTime * 10;
		}
		
		// Mission progress is sent every frame as floored values, so the mission system receives
		// repeated events with the same number between whole units.
		StaticInfo.m_pMission.SendMissionEvent( new SMissionEvent( EMissionType.EMT_SurviveSec, Mathf.FloorToInt( pObj.m_fLevelTime ), StaticInfo.m_pNetwork.m_bConnected ) );
		StaticInfo.m_pMission.SendMissionEvent( new SMissionEvent( EMissionType.EMT_SurviveNoDamage, Mathf.FloorToInt( pObj.m_fNoDamageTime ), StaticInfo.m_pNetwork.m_bConnected ) );
		StaticInfo.m_pMission.SendMissionEvent( new SMissionEvent( EMissionType.EMT_ScoreNoItemUse, Mathf.FloorToInt( pObj.m_fGameCenterUnTouchbableScore ), StaticInfo.m_pNetwork.m_bConnected ) );
		StaticInfo.m_pMission.SendMissionEvent( new SMissionEvent( EMissionType.EMT_Score, Mathf.FloorToInt( pObj.GetLevelScore() ), StaticInfo.m_pNetwork.m_bConnected ) );
		StaticInfo.m_pMission.SendMissionEvent( new SMissionEvent( EMissionType.EMT_ScoreNoCoin, Mathf.FloorToInt( pObj.m_fNoCoinScore ), StaticInfo.m_pNetwork.m_bConnected ) );
		
		// The difficulty factor fPart lies in 0..11 and blends score (full at 500000) with squared
		// time (full at 150s). For example, at 75s and 250000 points: 0.5 × 0.4 + 0.25 × 0.6 =
		// 0.35, then × 11 = 3.85.
		float fScorePart = pObj.GetLevelScore() / ( 500000f );
		fScorePart = Mathf.Clamp01( fScorePart );
		
		float fTimePart = pObj.m_fLevelTime / ( 150f );
		fTimePart = Mathf.Clamp01( fTimePart * fTimePart );
		
		float fPart = fScorePart * 0.4f + fTimePart * 0.6f;
		fPart *= 11;

		// Fall speed is the base speed plus fPart, and the level Y moves down by it each frame, so
		// the player descends faster as the run goes on.
		ConstantValues.m_fDownSpeed = ConstantValues.m_fDownSpeedFull + fPart;
		pObj.m_fLevelY -= fDeltaTime * ConstantValues.m_fDownSpeed;
		
		pObj.m_fLevelYSpeed = ConstantValues.m_fDownSpeed;
		
		// The far plane follows the level 500 below it and rises 10 units over the first 200
		// seconds. Its texture offset scrolls slowly to give drift.
		float fFarTemp = Mathf.Clamp( pObj.m_fLevelTime, 0, 200) / 200;
		pObj.m_pFarPlane.transform.position = new Vector3( 0, pObj.m_fLevelY - 500 + 10 * fFarTemp, 400 );
		
		pObj.m_pFarPlane.renderer.material.mainTextureOffset = pObj.m_pFarPlane.renderer.material.mainTextureOffset - new Vector2( 0f, fDeltaTime * 0.01f );
		
		// Rocket, single-plane and plane-group timers count down faster as difficulty grows. At
		// fPart 3.85 they drain 4.85 times faster than real time. Each re-arms with a random delay
		// after firing.
		if ( pObj.m_fFireRocketTime > 0 ) {
			pObj.m_fFireRocketTime -= fDeltaTime * ( 1 + fPart );
			if ( pObj.m_fFireRocketTime <= 0 ) {
				pObj.FireBullet( BulletPathPrepare.GetRocketPath() );
				pObj.m_fFireRocketTime = UnityEngine.Random.Range(5f, 30f);
			}
		}
		
		if ( pObj.m_fFireSinglePlaneTime > 0f ) {
			pObj.m_fFireSinglePlaneTime -= fDeltaTime * ( 1f + fPart );
			if ( pObj.m_fFireSinglePlaneTime <= 0f ) {
				pObj.FireBullet( BulletPathPrepare.GetSinglePlanePath() );
				pObj.m_fFireSinglePlaneTime = UnityEngine.Random.Range(6f, 15f);
			}
		}
		
		if ( pObj.m_fFirePlaneGroupTime > 0f ) {
			pObj.m_fFirePlaneGroupTime -= fDeltaTime * ( 1f + fPart );
			if ( pObj.m_fFirePlaneGroupTime <= 0f ) {
				
				SBulletInfo[] tempInfos = BulletPathPrepare.GetPlaneGroupPath();
				// If the group path is not valid, nothing fires and the timer retries in 0.1s
				// instead of waiting a full interval.
				if ( tempInfos[ 0 ].IsValid() ) {
					pObj.FireBullet( tempInfos[ 0 ] );
					pObj.FireBullet( tempInfos[ 1 ] );
					pObj.FireBullet( tempInfos[ 2 ] );
					pObj.m_fFirePlaneGroupTime = UnityEngine.Random.Range(15f, 22f);
				} else
					pObj.m_fFirePlaneGroupTime = 0.1f;
			}
		}
		
		// Cloud spawning has no positive-only guard, so it runs in every mode and re-arms every
		// 1.5–2s.
		pObj.m_fSpawnCloudTime -= fDeltaTime;
		
		if ( pObj.m_fSpawnCloudTime < 0f ) {
			pObj.FireBullet( BulletPathPrepare.GetCloudPath() );
			pObj.m_fSpawnCloudTime = UnityEngine.Random.Range(1.5f, 2f);
		}
		
		if ( pObj.m_fFarPanelPlaneTime > 0f ) {
			pObj.m_fFarPanelPlaneTime -= fDeltaTime;
			if ( pObj.m_fFarPanelPlaneTime <= 0f ) {
				
				pObj.FireBullet( BulletPathPrepare.GetFarPanelPlanePath() );
				
				pObj.m_fFarPanelPlaneTime = UnityEngine.Random.Range(8f, 12f);
			}
		}
		
		if ( pObj.m_fSpawnFirstAidTime > 0f ) {
			pObj.m_fSpawnFirstAidTime -= fDeltaTime;
			if ( pObj.m_fSpawnFirstAidTime <= 0f ) {
				pObj.FireBullet( BulletPathPrepare.GetFirstaidPath() );
				
					// The first-aid interval grows with difficulty: the base first-aid time × (1 +
					// fPart).
					pObj.m_fSpawnFirstAidTime = ConstantValues.m_fFirstaidTime * ( 1f + fPart );
			}
		}
		
		if ( pObj.m_fSpawnBirdTime > 0f ) {
			pObj.m_fSpawnBirdTime -= fDeltaTime;
			if ( pObj.m_fSpawnBirdTime <= 0f ) {
				pObj.FireBullet( BulletPathPrepare.GetBirdPath() );
				
					pObj.m_fSpawnBirdTime = 30f;
			}
		}
		
		// A star always fires once its timer runs out, but the timer is re-armed for 20s only in a
		// networked game. Elsewhere the first star is the only one.
		if ( pObj.m_fStarTime > 0f ) {
			pObj.m_fStarTime -= fDeltaTime;
			if ( pObj.m_fStarTime <= 0f ) {
				pObj.FireBullet( BulletPathPrepare.GetStarPosOutsideStorm() );
				
				if ( StaticInfo.m_pNetwork.m_bConnected ) {
					pObj.m_fStarTime = 20f;
				}
			}
		}
		
		if ( pObj.m_fAirShipComeTime > 0f ) {
		
			pObj.m_fAirShipComeTime -= fDeltaTime;
			if ( pObj.m_fAirShipComeTime <= 0f ) {
				// Only the host, or an unconnected game, launches the airship, and the host tells
				// the peer to spawn one. If CanUse is false when the timer expires, the timer
				// stays at or below zero and no launch is retried.
				if ( pObj.m_pAirShip.CanUse() ) {
					
					if ( !StaticInfo.m_pNetwork.m_bConnected || StaticInfo.m_pNetwork.m_bIsServer ) {
						
						pObj.m_pAirShip.Launch( null );
						
						if ( StaticInfo.m_pNetwork.m_bConnected )
						{
							StaticInfo.m_pNetwork.SendSpawnAirship();
						}
					}
					
					pObj.m_fAirShipComeTime = 155f;
				}
			}
			
		}
		
		// The typhoon and black hole are skipped in a local duel. Neither timer is re-armed after
		// firing, so each fires at most once per run.
		if ( pObj.m_fTyphoonTime > 0 ) {
			if ( !pObj.m_bNativeDeul ) {
				pObj.m_fTyphoonTime -= fDeltaTime;
				if ( pObj.m_fTyphoonTime <= 0 ) {
					if ( pObj.m_pTyphoon.CanUse() ) {
						pObj.m_pTyphoon.Launch( null );
						pObj.m_pTyphoon.SetParams( new Vector3( UnityEngine.Random.Range( -ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x ) * 0.8f, pObj.GetLevelY() - UnityEngine.Random.Range( 50f, 70f ), UnityEngine.Random.Range( -ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y ) * 0.8f ), new Vector3( 0, 0, 0 ), 1 );
					}
				}
			}
		}
		
		if ( pObj.m_fSpawRingTime > 0 ) {
			
			if ( !pObj.m_bNativeDeul ) {
				// The ring countdown is held at a fresh 30–40s while the airship is usable and
				// moving up. Otherwise it counts down, and it re-arms only after a successful
				// launch.
				if ( !pObj.m_pAirShip.CanUse() || pObj.m_pAirShip.m_eMove != ItemAirShip.EAirShipMove.EASM_Up ) {
					pObj.m_fSpawRingTime -= fDeltaTime;
				} else {
					pObj.m_fSpawRingTime = UnityEngine.Random.Range(30f, 40f);
				}
				
				if ( pObj.m_fSpawRingTime <= 0 ) {
					if ( pObj.m_pRing.CanUse() ) {
						pObj.m_pRing.Launch( null );
						pObj.m_pRing.SetParams( new Vector3( UnityEngine.Random.Range( -ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x ) * 0.8f, pObj.GetLevelY() - UnityEngine.Random.Range( 50f, 70f ), UnityEngine.Random.Range( -ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y ) * 0.8f ), new Vector3( 0, 0, 0 ), 1 );
						
						pObj.m_fSpawRingTime = UnityEngine.Random.Range(30f, 40f);
					}
				}
			}
		}
		
		if ( pObj.m_fBlackHoleLauncerTime > 0 ) {
			if ( !pObj.m_bNativeDeul ) {
				pObj.m_fBlackHoleLauncerTime -= fDeltaTime;
				if ( pObj.m_fBlackHoleLauncerTime <= 0 ) {
					pObj.FireBullet( BulletPathPrepare.GetBlackHoleLauncherPath() );
				}
			}
		}
		
		// After its delay the AI opponent is born once, if one exists.
		if ( pObj.m_fSpawnAITime > 0 ) {
			pObj.m_fSpawnAITime -= fDeltaTime;
			if ( pObj.m_fSpawnAITime <= 0 ) {
				if ( null != pObj.m_pOpPlayer ) {
					pObj.m_pOpPlayer.Born( new Vector3( 0, 0, 0 ) );
				}
			}
		}
		
		// The helper fires when its timer drops strictly below zero. The next interval is 30–60s
		// scaled by 1 + fPart. Enter sets it to -5, so it stays off unless another caller arms it.
		if ( pObj.m_fHelperComeTime > 0 ) {
			pObj.m_fHelperComeTime -= fDeltaTime;
			if ( pObj.m_fHelperComeTime < 0 ) {
				pObj.FireBullet( BulletPathPrepare.GetCallHelperLauncherPath() );
			
					pObj.m_fHelperComeTime = ( 1 + fPart ) * UnityEngine.Random.Range(30f, 60f);
			}
		}
		
		if ( pObj.m_fFirstCoinTime > 0 ) {
			pObj.m_fFirstCoinTime -= fDeltaTime;
			if ( pObj.m_fFirstCoinTime <= 0 ) {
				// The first coins, ten of them, are laid out from one random start angle in
				// 0..6.28 radians (about a full turn). The timer is not re-armed, so this happens
				// once.
				float fAngel = UnityEngine.Random.Range(0f, 6.28f);
				for ( int i = 0; i < 10; i++ ) {
					pObj.FireBullet( BulletPathPrepare.GetCoinInStormPath( i, fAngel ) );
				}
			}
		}
		
		// Each named leaderboard entry with a positive score is announced once, when the run's
		// score first passes it. The m_bShowed flag prevents repeats.
		if ( pObj.m_pUserScores != null ) {
			for ( int i = 0; i < pObj.m_pUserScores.Length; i++ ) {
				if ( !string.IsNullOrEmpty( pObj.m_pUserScores[i].m_sUserName ) &&
					pObj.m_pUserScores[i].m_iUserScore > 0 &&
					!pObj.m_pUserScores[i].m_bShowed &&
					pObj.m_pUserScores[i].m_iUserScore < pObj.GetLevelScore() ) {
					
					pObj.m_pUserScores[i].m_bShowed = true;
					
					ScaleFormMainMenu.GetMenu().ShowUserScore( (int)pObj.m_pUserScores[i].m_iUserScore, pObj.m_pUserScores[i].m_sUserName );
				}
			}			
		}

		if ( pObj.m_fConsolePropTime > 0 ) {
			pObj.m_fConsolePropTime -= fDeltaTime;
			if ( pObj.m_fConsolePropTime <= 0 ) {
				pObj.m_fConsolePropTime = 5f;
				pObj.FireBullet( BulletPathPrepare.GetConsolePropPath() );
			}
		}
		
		if ( pObj.m_fTickBombTime > 0 ) {
			pObj.m_fTickBombTime -= fDeltaTime;
			if ( pObj.m_fTickBombTime <= 0 ) {
				pObj.m_fTickBombTime = 25;
				if ( pObj.m_pTickBomb.CanUse() ) {
					pObj.m_pTickBomb.Launch( null );
				}
			}
		}
		
		if ( pObj.m_fCapsureBlueTime > 0 ) {
			pObj.m_fCapsureBlueTime -= fDeltaTime;
			if ( pObj.m_fCapsureBlueTime <= 0 ) {
				pObj.m_fCapsureBlueTime = 35f;
				pObj.FireBullet( BulletPathPrepare.GetSimpleEatable( ItemBase.EItemType.EIT_CapsureBlue ) );
			}
		}
		
		if ( pObj.m_fItemSuperNatureTime > 0 ) {
			pObj.m_fItemSuperNatureTime -= fDeltaTime;
			if ( pObj.m_fItemSuperNatureTime <= 0 ) {
				pObj.m_fItemSuperNatureTime = 25f;
				
				pObj.FireBullet( BulletPathPrepare.GetSimpleEatable( ItemBase.EItemType.EIT_ItemSuperPower ) );
			}
		}
		
		// The ice and flash bomb timers only count down here; anything that reads them happens
		// outside this state.
		if ( pObj.m_fIceBombTime > 0 ) {
			pObj.m_fIceBombTime -= fDeltaTime;
		}
		
		if ( pObj.m_fFlashBombTime > 0 ) {
			pObj.m_fFlashBombTime -= fDeltaTime;
		}
		
		// The slow-motion timer is capped to 0..3 and sets Time.timeScale, and its decrement is
		// divided by the current time scale. In mode 0 the scale falls from 1 to 0.1 over the
		// first 0.1s, stays at 0.1, then ramps back, for example 0.55 at 0.25s remaining and 1 at
		// 0.
		if ( pObj.m_fFrozenCameraTime > 0 ) {
			if ( pObj.m_iFrozenMode == 0 ) {
				pObj.m_fFrozenCameraTime -= ( fDeltaTime / Time.timeScale );
				pObj.m_fFrozenCameraTime = Mathf.Clamp( pObj.m_fFrozenCameraTime, 0f, 3f );
				
				float fTemp = 0.1f;
				
				if ( pObj.m_fFrozenCameraTime > 2.9f ) {
					fTemp = 1 - 9 * ( 3 - pObj.m_fFrozenCameraTime );
				} else if ( pObj.m_fFrozenCameraTime < 0.5f ) {
					fTemp = 1 - 1.8f * pObj.m_fFrozenCameraTime;
				}
				
				fTemp = Mathf.Clamp( fTemp, 0.1f, 1f );
				Time.timeScale = fTemp;
			} else if ( pObj.m_iFrozenMode == 1 ) {
				pObj.m_fFrozenCameraTime -= ( fDeltaTime * 1.5f / Time.timeScale );
				pObj.m_fFrozenCameraTime = Mathf.Clamp( pObj.m_fFrozenCameraTime, 0f, 3f );
				
				float fTemp = 0.4f;
				
				if ( pObj.m_fFrozenCameraTime > 2.5f ) {
					fTemp = 1 - 1.2f * ( 3 - pObj.m_fFrozenCameraTime );
				} else if ( pObj.m_fFrozenCameraTime < 0.5f ) {
					fTemp = 1 - 1.2f * pObj.m_fFrozenCameraTime;
				}
				
				fTemp = Mathf.Clamp( fTemp, 0.4f, 1f );
				Time.timeScale = fTemp;
			} else if ( pObj.m_iFrozenMode == 2 ) {
				pObj.m_fFrozenCameraTime -= ( fDeltaTime * 1.2f / Time.timeScale );
				pObj.m_fFrozenCameraTime = Mathf.Clamp( pObj.m_fFrozenCameraTime, 0f, 3f );
				
				float fTemp = 0.4f;
				
				if ( pObj.m_fFrozenCameraTime > 2.5f ) {
					fTemp = 1 - 1.2f * ( 3 - pObj.m_fFrozenCameraTime );
				} else if ( pObj.m_fFrozenCameraTime < 0.5f ) {
					fTemp = 1 - 1.2f * pObj.m_fFrozenCameraTime;
				}
				
				fTemp = Mathf.Clamp( fTemp, 0.4f, 1f );
				Time.timeScale = fTemp;
			}
		} else
		{
			// With no slow motion the time scale is 1 every frame, which clears any scale left
			// over from before.
			Time.timeScale = 1f;
		}
		
		int iScore = Mathf.FloorToInt( pObj.GetLevelScore() );
		// Coins are the distance fallen divided by 5 plus the coins collected. For example, Y =
		// -1500 gives 200 distance coins plus m_iGainCoin.
		int iCoinTemp = Mathf.FloorToInt( -(pObj.m_fLevelY + 500 ) / 5 ) + pObj.GetGainCoin();
		
		// Each achievement is reported at most once, guarded by its flag on pObj. Enter does not
		// clear these flags.
		if ( !pObj.m_bGameCenter100000ScoreSend && iScore > 100000 ) {
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_100000points );
			pObj.m_bGameCenter100000ScoreSend = true;
		}
		
		if ( !pObj.m_bGameCenter200000ScoreSend && iScore > 200000 ) {
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_200000points );
			pObj.m_bGameCenter200000ScoreSend = true;
		}
		
		if ( !pObj.m_bGameCenter500000ScoreSend && iScore > 500000 ) {
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_500000points );
			pObj.m_bGameCenter500000ScoreSend = true;
		}
		
		if ( !pObj.m_bGameCenter200CoinSend && iCoinTemp > 250 ) {
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_payday );
			pObj.m_bGameCenter200CoinSend = true;
		}
		
		if ( !pObj.m_bGameCenter1000CoinSend && iCoinTemp > 1000 ) {
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_saving_account );
			pObj.m_bGameCenter1000CoinSend = true;
		}
		
		if ( !pObj.m_bGameCenter10000CoinSend && iCoinTemp > 10000 ) {
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_jumpmaster_inc );
			pObj.m_bGameCenter10000CoinSend = true;
		}
		
		// The timer counts only continuous time below 2 HP and resets to zero whenever HP is 2 or
		// more. After 20 unbroken seconds the report is sent once.
		if ( !pObj.m_bOneHPTimeSend ) {
			if ( pObj.m_pPlayer.GetHp() < 2 ) {
				pObj.m_fOneHPTime += fDeltaTime;
			} else
				pObj.m_fOneHPTime = 0;
			
			if ( pObj.m_fOneHPTime > 20f ) {
				pObj.m_bOneHPTimeSend = true;
				StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_areo_elite );
			}
		}
		
		if ( !pObj.m_b5MinitesSend && pObj.m_fLevelTime > 300 ) {
			pObj.m_b5MinitesSend = true;
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_top_gun );
		}
		
		// The frozen combo window counts down only after slow motion has ended, and the combo
		// resets when the window runs out.
		if ( pObj.m_fFrozenComboTime > 0 && pObj.m_fFrozenCameraTime <= 0 ) {
			pObj.m_fFrozenComboTime -= fDeltaTime;
			if ( pObj.m_fFrozenComboTime <= 0 ) {
				pObj.m_iFrozneCombo = 0;
			}
		}
		
		if ( !pObj.m_bGameCenterUnTouchableSend && pObj.m_fGameCenterUnTouchbableScore > 1000*1000 ) {
			pObj.m_bGameCenterUnTouchableSend = true;
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_untouchable );
		}
		
	}
	
	/// <summary>
	/// Ends the run by restoring normal time, clearing slow motion so it cannot carry over, and
	/// storing score, coins (same formula as Update) and whole seconds played.
	/// </summary>
	override public void Exit( OGameManager pObj ) {

		Time.timeScale = 1f;
		pObj.m_fTickTimeScale = 1f;
		
		pObj.m_fFrozenCameraTime = 0f;
		
		pObj.m_iLastScore = Mathf.FloorToInt( pObj.GetLevelScore() );
		pObj.m_iLastCoin = Mathf.FloorToInt( -(pObj.m_fLevelY + 500 ) / 5 ) + pObj.GetGainCoin();
		pObj.m_iLastRunTime = Mathf.FloorToInt( pObj.m_fLevelTime );
		
	}
	
	/// <summary>
	/// Advances the training script. It is called from Update only after the pre-training wait has
	/// ended.
	/// </summary>
	public void TickTrainning( OGameManager pObj, float fDeltaTime ) {
		
		m_fTrainningTime += fDeltaTime;
		
		if ( pObj.m_eTrainningState == ETrainningState.ETS_Move ||
			pObj.m_eTrainningState == ETrainningState.ETS_MoveJoystick ) {
			if ( pObj.m_iTrainSubProgress == 1 ) {
				// During move sub-step 1, one coin is placed each time the next frame would cross
				// a whole second. Coins sit on a circle of radius 50 at angle m_fTrainningTime, 15
				// below the level, so they wrap around the player over time.
				if ( Mathf.FloorToInt(m_fTrainningTime) != Mathf.FloorToInt( m_fTrainningTime + fDeltaTime ) ) {
					
					pObj.FireBullet( BulletPathPrepare.GetCoinTrainPath( new Vector3( Mathf.Sin( m_fTrainningTime ), 0f, Mathf.Cos( m_fTrainningTime ) ) * 50 + new Vector3( 0f, pObj.GetLevelY() - 15, 0f ) ) );
				}
			}
		}
		
		// When the jump timer expires, the manager's TrainingOnJumpTime handles the next step.
		if ( pObj.m_fTrainJumpTime > 0f ) {
			pObj.m_fTrainJumpTime -= fDeltaTime;
			if ( pObj.m_fTrainJumpTime <= 0f ) {
				pObj.TrainingOnJumpTime();
			}
		}
		
		// Bomb sub-step 3 arms the single-plane timer at 3s only if it is off, so Update fires
		// planes and re-arms them at 6–15s. The other move and bomb steps keep it off at -1.
		if ( pObj.m_eTrainningState == ETrainningState.ETS_Bomb &&
			pObj.m_iTrainSubProgress == 3 ) {
			
			if ( pObj.m_fFireSinglePlaneTime < 0f )
				pObj.m_fFireSinglePlaneTime = 3f;
			
			
		} else if ( pObj.m_eTrainningState == ETrainningState.ETS_Move ||
			pObj.m_eTrainningState == ETrainningState.ETS_MoveJoystick ||
			pObj.m_eTrainningState == ETrainningState.ETS_Bomb ) {
			pObj.m_fFireSinglePlaneTime = -1f;
		}
		
		// When this countdown passes zero, TrainOver is called once, and the next branch decides
		// between quitting and normal play.
		if ( pObj.m_iTraingOver > 0f ) {
			pObj.m_iTraingOver -= fDeltaTime;
			if ( pObj.m_iTraingOver <= 0f ) {
				TrainOver( pObj );
			}
		}
		
		
	}
	
	/// <summary>
	/// Finishes training in one of two ways. If training should end the game, it restores the saved
	/// fire and ice grenade counts and moves to BeforeQuit. Otherwise it turns the current session
	/// into a normal run.
	/// </summary>
	public void TrainOver( OGameManager pObj ) {
		if ( pObj.m_bShouldTrainOverEndGame ) {
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].SetNumber(pObj.m_iOldFireBombNumber);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].SetNumber(pObj.m_iOldIceBombNumber);
			pObj.SetState( EGameState.EGS_BeforeQuit );
		} else {
			// Training mode is left in place. The saved preference records that training has been
			// seen, and the normal spawn timers start with shorter first delays than Enter uses.
			pObj.m_bTrainningMode = false;
			pObj.m_fBeforeTrainTime = -1f;
			
			PlayerPrefs.SetInt( "TrainningFirstIn", 1 );
			PlayerPrefs.Save();
			
			pObj.m_fFireRocketTime = UnityEngine.Random.Range(5f, 10f);
			pObj.m_fFireSinglePlaneTime = UnityEngine.Random.Range(5f, 10f);
			pObj.m_fFirePlaneGroupTime = UnityEngine.Random.Range(5f, 10f);
			pObj.m_fSpawnFirstAidTime = 30f;
			pObj.m_fAirShipComeTime = 45f;
			pObj.m_fFrozenCameraTime = 0f;
			pObj.m_fTyphoonTime = -5f;
			pObj.m_fBlackHoleLauncerTime = -5f;
			
			// This repeats Enter's hazard roll: a 20% typhoon chance, then a 16% overall
			// black-hole chance. Unlike Enter, it does not delay the ring.
			if ( !pObj.m_bMasterMode && StaticInfo.m_pCollect.IsUnlocked( ECollectionType.ECT_WormholeHelmet ) && !pObj.m_bNativeDeul ) {
				if ( UnityEngine.Random.Range( 0f, 1f ) > 0.8f ) {
					pObj.m_fTyphoonTime = 5f;
					pObj.m_fSpawnAITime = 45f;
				} else if ( UnityEngine.Random.Range( 0f, 1f ) > 0.8f ) {
					pObj.m_fBlackHoleLauncerTime = UnityEngine.Random.Range(5f, 25f);
				}
			}
			
			pObj.m_fStarTime = UnityEngine.Random.Range(10f, 240f);
	
			// Fifty reward coins follow an arc of radius 50 from 0 to 4.9 radians, each 10–80
			// units below the level. Setting ETS_Over then lets Update start adding score.
			for ( int i = 0; i < 50; i++ ) {
				pObj.FireBullet( BulletPathPrepare.GetCoinTrainPath( new Vector3( Mathf.Sin( i * 0.1f ), 0f, Mathf.Cos( i * 0.1f ) ) * 50 + new Vector3( 0f, pObj.GetLevelY() - UnityEngine.Random.Range(10f, 80f), 0f ) ) );
			}
			pObj.m_eTrainningState = ETrainningState.ETS_Over;
		}
	}
	
}
