/*
 * Takes a player out of a round in one of several ways. HitToCamera handles a rocket or plane
 * strike, Sink a local player whose HP ran out, NetworkSink the remote duel opponent, and
 * BoostAway an AI knocked out of the arena. Each path clears m_bGoGoGo, so later damage calls on
 * the same player return early. Each then starts its animation, clears status effects and plays
 * the crowd reaction when the other side is still active. The local paths also record m_iDieWay,
 * notify the network peer and move the game to EGS_BeforeQuit. HitToCamera first walks a chain of
 * escapes, and any one of them leaves the player alive.
 */
using UnityEngine;

public partial class APlayer : MonoBehaviour {


	/// <summary>
	/// The return value is not a plain hit flag. It is true for an inactive player, a network
	/// opponent, a diving player, a GoShop evade and an actual death. It is false for superman, an
	/// AI knock-away, a helmet save, training protection and a collection save. Each escape that
	/// counts as destroying a rocket sends the mission event.
	/// </summary>
	public bool HitToCamera(bool bRocket)
	{
		if(!m_bGoGoGo)
		{
			return true;
		}

		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return true;
		}

		if(m_fRingTime > 0)
		{
			return true;
		}

		// After a GoShop item has been eaten and can no longer be used, the local player evades
		// every hit.
		if(m_eRole == EPlayerRole.EPR_Player && null != StaticInfo.m_pGame.m_pGoShop  && !StaticInfo.m_pGame.m_pGoShop.CanUse() && StaticInfo.m_pGame.m_pGoShop.IsEat())
		{
			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
			if(bRocket)
			{
				StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestoryRocket, StaticInfo.m_pNetwork.m_bConnected));
			}
			return true;
		}

        if (m_fSupermanOn > 0)
        {
            StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
			if(bRocket)
			{
				StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestoryRocket, StaticInfo.m_pNetwork.m_bConnected));
			}
			return false;
        }

		// An AI is never killed this way; it is knocked away instead.
		if(m_eRole == EPlayerRole.EPR_AI)
		{
			BoostAway();
			return false;
		}

		// Helmet upgrade, used outside a native duel: grade g reads m_iValues[g - 1] as a percent
		// chance to block. A value of 25 gives a 0.25 chance for Random.Range(0, 1) to fall below
		// it.
		if(StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet].GetGrade() > 0 && !m_pOwner.m_bNativeDeul)
		{ 
			Upgrade_Helmet pHelmet = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet] as Upgrade_Helmet;
			float fRate = pHelmet.m_iValues[pHelmet.GetGrade() - 1] * 0.01f;
			if(UnityEngine.Random.Range(0f, 1f) < fRate)
			{
				if(null != m_pShieldParticle)
				{
                    m_pShieldParticle.Emit();
				}
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);

				if(bRocket)
				{
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestoryRocket, StaticInfo.m_pNetwork.m_bConnected));
				}
				return false;
			}
 	 	}

		// During training, until the last step, the player is shielded from these hits.
		if(StaticInfo.m_pGame.m_bTrainningMode && StaticInfo.m_pGame.m_eTrainningState != ETrainningState.ETS_Over)
		{
			if(null != m_pShieldParticle)
			{
				m_pShieldParticle.Emit();
			}
			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
			return false;
		}
		
		// Unlock
		if((StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Rocket) && bRocket  && !m_pOwner.m_bNativeDeul) || (StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Plane) && !bRocket && !m_pOwner.m_bNativeDeul))
		{
			// With the rocket collection unlocked (for rockets) or the plane collection unlocked
			// (for other hits), outside a native duel, a player above 2 HP drops to exactly 2
			// instead of dying. At 2 HP or less the hit still kills.
			if(GetHp() > 2)
			{
				if(null != m_pShieldParticle)
				{
					m_pShieldParticle.Emit();
				}

				SetHp(2);
				if(bRocket)
				{
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestoryRocket, StaticInfo.m_pNetwork.m_bConnected));
				}
				return false;
			}
		}

		// Death sequence: the player is marked inactive first, so re-entrant damage calls return
		// early.
		StaticInfo.m_pGame.GetHurt();
		m_bGoGoGo = false;
		if(StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo)
		{
			StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Exciting);
		}

		SetHp(0);

		if(null != m_p1P)
		{
			m_p1P.renderer.enabled = false;
		}
		if(null != m_p2P)
		{
			m_p2P.renderer.enabled = false;
		}

		// Tells the peer, then moves the game to its pre-quit state.
		m_pEatBirdEmiter.emit = false;
		if(StaticInfo.m_pNetwork.m_bConnected)
		{
			StaticInfo.m_pNetwork.SendPlayerKilled();
		}
		StaticInfo.m_pGame.SetState(EGameState.EGS_BeforeQuit);
		// The fly-to-camera death lasts 0.5 seconds from the saved position.
		m_fFlyToCameraTime = 0.5f;
		m_vOldFlyCameraPos = transform.position;
		PlayerAnimation(EAnimationState.EAS_FlyToCamera);
		// CheckDieWay runs before ClearBuffers, so the effects still running at the moment of the
		// hit can decide the reported cause.
		m_iDieWay = 1;
		CheckDieWay(EPlayerDieWay.EPD_V2);
        // The greedy achievement fires once if the player died while the eaten meat was still
        // showing.
        if (!m_bGameCenterGreedySend)
        {
            if (m_pBirdMeat.renderer.enabled)
            {
                m_bGameCenterGreedySend = true;
                StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_greedy);
            }
        }

		ClearBuffers();
		return true;
	}

	/// <summary>
	/// Death path shared by bullets, bombs and poison for the local player and the AI copy; a
	/// network opponent ignores it. The order matters: the player is marked inactive, the peer is
	/// told, the state is changed, and then the sink animation starts from the current position.
	/// </summary>
	public void Sink()
	{
		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return;
		}
		m_bGoGoGo = false;
		m_pEatBirdEmiter.emit = false;
		if(StaticInfo.m_pNetwork.m_bConnected)
		{
			StaticInfo.m_pNetwork.SendPlayerKilled();
		}
		StaticInfo.m_pGame.SetState(EGameState.EGS_BeforeQuit);
		m_fSink = 1;
		PlayerAnimation(EAnimationState.EAS_Sink);
		m_vOldFlyCameraPos = transform.position;
		m_iDieWay = 2;
		m_fSinkSpeed = 0;
		ClearBuffers();

		if(null != m_p1P)
		{
			m_p1P.renderer.enabled = false;
		}
		if(null != m_p2P)
		{
			m_p2P.renderer.enabled = false;
		}
		StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Die);
		if(null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo)
		{
			StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Exciting);
		}
	}

	/// <summary>
	/// Replays a sink that the remote opponent reported. Unlike Sink, it does not check the role,
	/// send to the network or change the game state. It plays sounds from the opponent's side and
	/// zeroes HP through the network controller.
	/// </summary>
	public void NetworkSink()
	{
		m_bGoGoGo = false;
		m_pEatBirdEmiter.emit = false;
		m_fSink = 1;
		PlayerAnimation(EAnimationState.EAS_Sink);
		m_vOldFlyCameraPos = transform.position;
		m_iDieWay = 2;
		m_fSinkSpeed = 0;
		ClearBuffers();
		StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Die);
		if(StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
		{
			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Exciting);
		}
		
		ONetworkController pController = m_pController as ONetworkController;
		pController.SetHP(0);
	}

	/// <summary>
	/// Knocks an opponent out of the arena. HP drops to 0 and a 5 second boost starts, measured
	/// from the position relative to the current level height. Any jetpack explodes.
	/// </summary>
	public void BoostAway()
	{
		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return;
		}
		if(StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
		{
			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Exciting);
		}
		m_bGoGoGo = false;
		SetHp(0);
		m_fBoostTime = 5;
		m_vBoostStartOffset = transform.position - new Vector3(0,StaticInfo.m_pGame.GetLevelY(), 0);
        if(m_pJatpack != null)
        {
		    m_pJatpack.ExplodeRandom();
        }

		// An AI kill scores 2000 with the German collection unlocked outside a native duel,
		// otherwise 300. It also sends the mission event and reports the close-combat achievement
		// once.
		if(m_eRole == EPlayerRole.EPR_AI)
		{
			StaticInfo.m_pGame.AddScore(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_German) && !m_pOwner.m_bNativeDeul ? 2000 : 300, transform.position, EScoreReson.ESR_AI);
			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DefeatAI, StaticInfo.m_pNetwork.m_bConnected));
			if(!m_bGameCenterCloseCombatSend)
			{
				m_bGameCenterCloseCombatSend = true;
				StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_close_combat);
			}
		}

		// Knocking away a confused opponent reports the disorientation achievement once.
		// ClearBuffers runs after this check, so the confuse timer is still readable here.
		if(m_fConfuseOn > 0 && !m_bGameCenterDisorientSend)
		{
			StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_disorientation_game);
			m_bGameCenterDisorientSend = true;
		}
		ClearBuffers();
		StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Panic);
	}
}
