/*
 * Manages the player's equipped throwable props and the status effects that hostile bombs apply.
 * RestartProps loads the six equip slots from the prop manager, LauncherBomb and FlashLauncherBomb
 * spend power to use a slot, and TickLaunchers counts down slot cooldowns. HitByLaunchedBomb turns
 * an incoming bomb type into a timed effect (confuse, flash, ice, poison, stun or magnet) or into
 * fire damage. OnTick counts those timers down, and movement and CheckDieWay read them.
 * ClearBuffers zeroes them and hides their visuals, so each new effect replaces any effect already
 * running.
 */
using UnityEngine;
using System;

public partial class APlayer : MonoBehaviour {


	/// <summary>
	/// Only the JumpoutReady clip is frozen and resumed here; other clips are handled by
	/// LateUpdate.
	/// </summary>
	public void OnPause()
	{
		m_pAnimation["JumpoutReady"].speed = 0;
	}

	public void OnResume()
	{
		m_pAnimation["JumpoutReady"].speed = 1;
	}


	/// <summary>
	/// Empties all six slots first, so props that are no longer equipped are dropped. Each
	/// equipable prop then goes into the slot named by its grid index; a negative index means
	/// unequipped. Finally each equipped prop gets RestartGame.
	/// </summary>
	public void RestartProps()
	{
		for(int i = 0 ; i < 6 ; ++i)
		{
			m_pEquipedProps[i] = null;
		}
		PropBase[] pEquiped = StaticInfo.m_pPropManager.ListAllEquipable();
		if(null != pEquiped)
		{
			foreach(PropBase pProp in pEquiped)
			{
				if(pProp.m_iEquiptedGird >= 0)
				{
					m_pEquipedProps[pProp.m_iEquiptedGird] = pProp;
				}
			}
		}
		
		foreach(PropBase pProp in m_pEquipedProps)
		{
			if(null != pProp)
			{
				pProp.RestartGame();
			}
		}
	}


	/// <summary>
	/// Does nothing while inactive, stunned or confused, or when the slot is empty. Too little
	/// power shows the power hint. A successful use pays the cost, plays the throw and tells the
	/// game. Every other result, whether cooldown, out of stock or something else, has about a 20
	/// percent chance, from Random above 0.8, of throwing a banana instead.
	/// </summary>
	public void LauncherBomb(int iGridIndex)
	{
		if(!m_bGoGoGo)
		{
			return;
		}

		if(m_fStumOn > 0 ||m_fConfuseOn > 0)
		{
			return;
		}

		if(null != m_pEquipedProps[iGridIndex] && m_fPower < m_pEquipedProps[iGridIndex].m_fPowerCost)
		{
			ScaleFormMainMenu.GetMenu().HintPower();
			return;
		}
		if(null != m_pEquipedProps[iGridIndex])
		{
			EPropUseResult eResult = m_pEquipedProps[iGridIndex].Use();
			if(eResult == EPropUseResult.EPUR_ColdDown)
			{
				if(UnityEngine.Random.Range(0f, 1f) > 0.8f)
				{
					PlayerAnimation(EAnimationState.EAS_Throw);
					StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetBananaPath());
				}
			}
			else if(eResult == EPropUseResult.EPUR_Done)
            {
				m_fPower -= m_pEquipedProps[iGridIndex].m_fPowerCost;
				PlayerAnimation(EAnimationState.EAS_Throw);
				StaticInfo.m_pGame.UseItem(m_pEquipedProps[iGridIndex].m_eType);
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Throw);
			}
			else if(eResult == EPropUseResult.EPUR_Number)
			{
				if(UnityEngine.Random.Range(0f, 1f) > 0.8f)
				{
					PlayerAnimation(EAnimationState.EAS_Throw);
					StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetBananaPath());
				}
			}
			else
			{
				if(UnityEngine.Random.Range(0f, 1f) > 0.8f)
				{
					PlayerAnimation(EAnimationState.EAS_Throw);
					StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetBananaPath());
				}
			}
		}
	}

    /// <summary>
    /// Same use logic as LauncherBomb, but returns a string for the UI. It returns a reason such as
    /// UnableToMove, UnableToThrow, NoStamina or NotEquip, the trainer's block string, or the
    /// prop's use result as its enum name. Training checks run before the stun check, so a blocked
    /// training step wins over stun.
    /// </summary>
    public string FlashLauncherBomb(int iGridIndex){
		if(!m_bGoGoGo)
		{
			return "UnableToMove";
		}
		// In the bomb training step, sub-steps 1 and 3 allow only slot 0, and sub-steps 5 and 7
		// allow only slot 1. Sub-steps 1 and 5 also tell the trainer which bomb was fired. Every
		// other sub-step blocks firing, and so do the two movement training steps.
		if(m_pOwner.m_bTrainningMode)
		{
			if(m_pOwner.m_eTrainningState == ETrainningState.ETS_Bomb)
			{
				if(m_pOwner.m_iTrainSubProgress == 1 || m_pOwner.m_iTrainSubProgress == 3 )
				{
					if(iGridIndex != 0)
					{
						return m_sTrainningDisable;
					}
					if(m_pOwner.m_iTrainSubProgress == 1)
					{
						m_pOwner.TrainingOnFireBomb(true);
					}

				}
				else if(m_pOwner.m_iTrainSubProgress == 5 || m_pOwner.m_iTrainSubProgress == 7 )
				{
					if(iGridIndex != 1)
					{
						return m_sTrainningDisable;
					}
					if(m_pOwner.m_iTrainSubProgress == 5)
					{
						m_pOwner.TrainingOnFireBomb(false);
					}
				}
				else{
					return m_sTrainningDisable;
				}
			}
			else if(m_pOwner.m_eTrainningState == ETrainningState.ETS_Move || m_pOwner.m_eTrainningState == ETrainningState.ETS_MoveJoystick )
			{
				return m_sTrainningDisable;
			}
		}

		if(m_fStumOn > 0)
		{
			return "UnableToMove";
		}


		if(m_fConfuseOn > 0)
		{
			return "UnableToThrow";
		}

		if(null != m_pEquipedProps[iGridIndex] && m_fPower < m_pEquipedProps[iGridIndex].m_fPowerCost)
		{
			return "NoStamina";
		}
		if(null != m_pEquipedProps[iGridIndex])
		{
			EPropUseResult eResult = m_pEquipedProps[iGridIndex].Use();
			if(eResult == EPropUseResult.EPUR_ColdDown)
			{
				if(UnityEngine.Random.Range(0f, 1f) > 0.8f)
				{
					PlayerAnimation(EAnimationState.EAS_Throw);
					StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetBananaPath());
				}
			}
			else if(eResult == EPropUseResult.EPUR_Done)
			{
				m_fPower -= m_pEquipedProps[iGridIndex].m_fPowerCost;
				PlayerAnimation(EAnimationState.EAS_Throw);
				StaticInfo.m_pGame.UseItem(m_pEquipedProps[iGridIndex].m_eType);
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Throw);
			}
			else if(eResult == EPropUseResult.EPUR_Number)
			{
				if(UnityEngine.Random.Range(0f, 1f) > 0.8f)
				{
					PlayerAnimation(EAnimationState.EAS_Throw);
					StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetBananaPath());
				}
			}
			else
			{
				if(UnityEngine.Random.Range(0f, 1f) > 0.8f)
				{
					PlayerAnimation(EAnimationState.EAS_Throw);
					StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetBananaPath());
				}
			}
			return eResult.ToString();
		}
		else
		{
			return "NotEquip";
		}
	}


	/// <summary>
	/// Ticks only slots 0 to 2. A cooldown can end slightly below zero, since it is checked only
	/// for being positive before the subtraction. During the bomb training step slot 0 is ticked
	/// twice per call, so it recovers at double speed.
	/// </summary>
	public void TickLaunchers(float fDeltaTime)
	{
		for(int i = 0 ; i < 3 ; ++i)
		{
			if(null != m_pEquipedProps[i] && m_pEquipedProps[i].m_fColdDown > 0)
			{
				m_pEquipedProps[i].m_fColdDown -= fDeltaTime;
				if(m_pOwner.m_bTrainningMode && i == 0)
				{
					if( m_pOwner.m_eTrainningState == ETrainningState.ETS_Bomb)
					{
						m_pEquipedProps[i].m_fColdDown -= fDeltaTime;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignored for a network opponent, an inactive player or a diving player. For each bomb type,
	/// active superman only plays the evade sound. Otherwise status effects are cleared first, and
	/// then the new effect starts.
	/// </summary>
	public void HitByLaunchedBomb(ItemBase.EItemType eType)
	{
		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return;
		}

		if(!m_bGoGoGo)
		{
			return;
		}

		if(m_fRingTime > 0)
		{
			return;
		}

        // Cloth upgrade outside a native duel: grade g reads m_iValues[g - 1] as a percent
        // reduction, so 30 gives fScale 0.7. The scale shortens only the local player's durations;
        // other roles get the full length.
        float fScale = 1;
		if(StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].GetGrade() > 0 && !m_pOwner.m_bNativeDeul)
		{
			Upgrade_Cloth pCloth = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth] as Upgrade_Cloth;
			float fRate = pCloth.m_iValues[pCloth.GetGrade()-1] * 0.01f;
			fScale = 1 - fRate;
		}

		if(eType == ItemBase.EItemType.EIT_Bomb_Confuse)
		{
            if (m_fSupermanOn <= 0)
            {
				if(m_eRole == EPlayerRole.EPR_AI)
				{
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_HitAI, EPropType.EIPT_Grenede_Confuse, StaticInfo.m_pNetwork.m_bConnected));
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Confuse);
				}
                ClearBuffers();
				if(m_eRole == EPlayerRole.EPR_Player)
				{
					// Confuse lasts 4 seconds times the scale. MoveToWard inverts input while it
					// runs, and OnTick spins the icon.
					m_fConfuseOn = 4f * fScale;
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Confuse);
				}
				else{
					m_fConfuseOn = 4f;
				}
				
                if (null != m_pConfuseMesh)
				{  
                    m_pConfuseMesh.renderer.enabled = true;  
                }  
				if(m_eRole == EPlayerRole.EPR_Player && !m_bGameCenterAirsickSend)
				{
					m_bGameCenterAirsickSend = true;
					StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_airsick);
				}
			}
            else
            {
				if(m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
				}
				else
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Evade);
				}
			}
		}
		else if(eType == ItemBase.EItemType.EIT_Bomb_Flash)		
		{
            if (m_fSupermanOn <= 0)
            {
				if(m_eRole == EPlayerRole.EPR_AI)
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Flashed);
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_HitAI, EPropType.EIPT_Grenede_Flash, StaticInfo.m_pNetwork.m_bConnected));
				}
                ClearBuffers();
				if(m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Flashed);
					// Flash lasts 3 seconds times the scale, and the same scale is passed to the
					// camera flash.
					m_fFlashOn = 3f * fScale;
				}
				else{
					m_fFlashOn = 3f;
				}
                if (m_eRole == EPlayerRole.EPR_Player)
                {
                    StaticInfo.m_pCamera.FlashCameraBig(fScale);
                }
                if (null != m_pFlashMesh)
				{  
                    m_pFlashMesh.renderer.enabled = true;
                } 
            }
            else 
            {
                if (m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
				}
				else
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Evade);
				}
            }
		}
		else if(eType == ItemBase.EItemType.EIT_Bomb_Ice)
		{
            if (m_fSupermanOn <= 0)
            {
				if(m_eRole == EPlayerRole.EPR_AI)
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Ice);
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_HitAI, EPropType.EIPT_Grenede_Ice, StaticInfo.m_pNetwork.m_bConnected));
					// Hitting the AI with ice during training moves the training forward.
					if( StaticInfo.m_pGame.m_bTrainningMode && StaticInfo.m_pGame.m_eTrainningState != ETrainningState.ETS_Over)
					{
						StaticInfo.m_pGame.TrainingOnBombAI();
					}
				}
                ClearBuffers();
				
				if(null != m_pIceMesh)
				{  
					m_pIceMesh.enabled = true;  
				}  
				if(m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Ice);
					// Ice lasts 5 seconds times the scale. It slows movement to 0.3 in MoveToWard
					// and MoveTo, and counts as a slow death in CheckDieWay.
					m_fIceOn = 5f * fScale;
				}
				else{
					m_fIceOn = 5f;
				}
            }
            else
            {
                if (m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
				}
				else
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Evade);
				}
            }
		}
		else if(eType == ItemBase.EItemType.EIT_Bomb_Poison)
		{
            if (m_fSupermanOn <= 0)
            {
				if(m_eRole == EPlayerRole.EPR_AI)
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Gas);
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_HitAI, EPropType.EIPT_Grenede_Poison, StaticInfo.m_pNetwork.m_bConnected));
				}
				else
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Gas);
				}
                ClearBuffers();
                // Poison is not scaled here. The timer always starts at 300, and the cloth scale
                // stretches the damage interval in OnTick instead.
                m_fPoisonOn = 300;
				if(null != m_pGasOnEmitter)
				{
					m_pGasOnEmitter.emit = true;
				}
			}
            else
            {
                if (m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
				}
				else
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Evade);
				}
            }
		}
		else if(eType == ItemBase.EItemType.EIT_Bomb_Stum)
		{
            if (m_fSupermanOn <= 0)
            {
				if(m_eRole == EPlayerRole.EPR_AI)
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Stun);
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_HitAI, EPropType.EIPT_Grenede_Stum, StaticInfo.m_pNetwork.m_bConnected));
				}
                ClearBuffers();
				if(m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Stun);
					// Stun lasts 2 seconds times the scale. It freezes movement and blocks dashing
					// and throwing.
					m_fStumOn = 2f * fScale;
				}
				else{
					m_fStumOn = 2f;
				}
                if (null != m_pStumMesh)
				{  
					m_pStumMesh.GetComponentInChildren<Renderer>().enabled = true;  
				}  
			}
            else
            {
                if (m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
				}
				else
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Evade);
				}
            }
		}
		else if(eType == ItemBase.EItemType.EIT_Bomb_Mag)
		{
            if (m_fSupermanOn <= 0)
            {
				if(m_eRole == EPlayerRole.EPR_AI)
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Magnet);
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_HitAI, EPropType.EIPT_Magnet, StaticInfo.m_pNetwork.m_bConnected));
				}
                ClearBuffers();
				if(m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Magnet);
					// Magnet lasts 10 seconds times the scale. While two magnetised players are
					// both active, OnTick pulls them toward each other.
					m_fMagOn = 10f * fScale;
				}
				else{
					m_fMagOn = 10f;
				}
				m_pMagnetMesh.renderer.enabled = true;
			}
            else
            {
                if (m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
				}
				else
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Evade);
				}
            }
		}
		else if(eType == ItemBase.EItemType.EIT_Bomb_Fire)
		{
            if (m_fSupermanOn <= 0)
            {
				if(m_eRole == EPlayerRole.EPR_AI)
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Fire);
					StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_HitAI, EPropType.EIPT_Grenede_Fire, StaticInfo.m_pNetwork.m_bConnected));
				}
				else if(m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Fire);
					StaticInfo.m_pGame.GetHurt();
					ScaleFormMainMenu.GetMenu().FireHurt();
				}
				// Fire costs 1 HP and sets the player burning for 3 seconds. ClearBuffers runs
				// before CheckDieWay here, so only low power can change the reported cause from
				// EPD_Bomb to slow.
				AddHp(-1);
				ClearBuffers();
				CatchFire();
				if(GetHp() <= 0)
				{
					SetHp(0);
					if(m_eRole == EPlayerRole.EPR_AI)
					{
						BoostAway();
					}
					else if(m_eRole == EPlayerRole.EPR_Player)
					{
						CheckDieWay(EPlayerDieWay.EPD_Bomb);
						Sink();
					}
				}
            }
            else
            {
                if (m_eRole == EPlayerRole.EPR_Player)
				{
					StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Evade);
				}
				else
				{
					StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Evade);
				}
            }
		}
	}

	/// <summary>
	/// Falls back to the player's own position when the grenade bone was not found.
	/// </summary>
	public Vector3 GetBombLaunchPos()
	{
		if(null == m_pPropPoint)
		{
			return GetPosition();
		}
		return m_pPropPoint.transform.position;
	}

	/// <summary>
	/// Zeroes the six bomb effect timers and the shrink timer, and hides their meshes, emitters and
	/// trails. Superman, fire, meat, dive and revival timers are left running. Size returns to 1.
	/// </summary>
	public void ClearBuffers()
	{
		m_fConfuseOn = 0;
		m_fIceOn = 0;
		m_fFlashOn = 0;
		m_fPoisonOn = 0;
		m_fStumOn = 0;
		m_fMagOn = 0;
		m_fSmallTime = 0;
		foreach(TrailRenderer pTrail in m_pSpeedTrail)
		{
			pTrail.enabled = false;
		}

		SetSize(1f);
		if(null != m_pIceMesh)
		{
			m_pIceMesh.enabled = false;
		}
		if(null != m_pMagnetMesh)
        {
            m_pMagnetMesh.renderer.enabled = false;
        }
		if(null != m_pConfuseMesh)
		{
			m_pConfuseMesh.renderer.enabled = false;
		}
 
 
		if(null != m_pGasOnEmitter)
		{
			m_pGasOnEmitter.emit = false;
		}

		if(null != m_pStumMesh)
		{
			m_pStumMesh.GetComponentInChildren<Renderer>().enabled = false;
		}

		if(null != m_pFlashMesh)
		{
			m_pFlashMesh.renderer.enabled = false;
		}

	}

	/// <summary>
	/// Scales the whole player uniformly and remembers the size.
	/// </summary>
	public void SetSize(float fSize)
	{
		m_fCurrentSize = fSize;
		transform.localScale = new Vector3(fSize, fSize, fSize);
	}


};
