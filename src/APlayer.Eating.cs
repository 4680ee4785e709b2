/*
 * Applies the effects of things the player picks up: the bird, items on the ground, the
 * super-nature prop and props handled by a console controller. Each method sets timers and flags
 * that OnTick and the movement code read, and passes counters to the game manager. Several of them
 * call ClearBuffers, so a pickup can also end status effects that are running.
 */
using UnityEngine;

public partial class APlayer : MonoBehaviour
{
	/// <summary>
	/// A network duel opponent ignores the call. Otherwise the meat shows for 4.5 seconds with its
	/// emitter. With the bird collection unlocked outside a native duel, eating the bird also
	/// clears every running status effect. The game is notified and the sound plays even when there
	/// is no meat object.
	/// </summary>
	public void EatBird()
	{
		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return;
		}
		if(null != m_pBirdMeat)
		{
			m_fMeatTime = 4.5f;
			m_pBirdMeat.renderer.enabled = true;
			m_pEatBirdEmiter.emit = true;

			if(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Bird) && !m_pOwner.m_bNativeDeul)
			{
				ClearBuffers();
			}
		}
		StaticInfo.m_pGame.EatBird();
		StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_EatChiken);
	}

	public void EatEatebale(ItemBase.EItemType eType, ItemEatable pItem)
	{
		// A ring coin is worth 5 and any other Coin20 item is worth 10. A failed cast counts as a
		// normal coin.
		if(eType == ItemBase.EItemType.EIT_Coin20)
		{
			ItemCoin20 coin = pItem as ItemCoin20;
			if(null != coin && coin.m_bRingCoin)
			{
				StaticInfo.m_pGame.AddGainCoin(5);
			}
			else
			{
				StaticInfo.m_pGame.AddGainCoin(10);
			}
			StaticInfo.m_pGame.EatCoin();
		}
		else if(eType == ItemBase.EItemType.EIT_Star)
		{
			ODataManager.AddStar(1);
			StaticInfo.m_pGame.EatStar();
		}
		else if(eType == ItemBase.EItemType.EIT_Case)
		{
			StaticInfo.m_pGame.m_bLuckBoxEat = true;
			StaticInfo.m_pGame.EatCase();
		}
		else if(eType == ItemBase.EItemType.EIT_EatableFirstaid)
		{
			FirstAid();
		}
		else if(eType == ItemBase.EItemType.EIT_CapsureBlue)
		{
			// Ignored while superman is active. Otherwise it clears status effects and starts the
			// shrink timer from full, and the speed trails turn on. MoveToWard speeds the player
			// up while the timer runs, and OnTick turns the trails off when it ends.
			if(m_fSupermanOn <= 0)
			{	
				ClearBuffers();
				m_fSmallTime = ConstantValues.m_fFullSmallTime ;
                m_fSmallPhase = 0;
				foreach(TrailRenderer pTrail in m_pSpeedTrail)
				{
					pTrail.enabled = true;
				}
			}	
		}
		else if(eType == ItemBase.EItemType.EIT_ItemSuperPower)
		{
			// Starts a burst of super throws. OnTick fires the first fire bomb after 0.5 seconds
			// and re-arms with AngrySepTime until m_iAngryThrow reaches 0, for three throws in
			// all.
			m_fAngryTime = 0.5f;
			m_iAngryThrow = 3;
		}
	}


	/// <summary>
	/// A short 4 second invulnerability. GoGoGo uses it when a network session is connected.
	/// </summary>
	public void SmallSuperMan()
	{
		m_fSupermanOn = 4;
		m_pSupermanEmitter.emit = true;
	}


	/// <summary>
	/// Only the super-nature prop is handled, and only then does it return true. It grants 8
	/// seconds of superman, puts out any fire and clears status effects. For the local player it
	/// plays the sound and reports the achievement once.
	/// </summary>
	public bool EatProp(EPropType eType)
	{
		if(eType == EPropType.EIPT_SupperNature)
		{
			m_fSupermanOn = 8f;
			m_pSupermanEmitter.emit = true;

			m_fCatchFireTime = 0;
			m_pCatchFireParticle.emit = false;
			m_pCatchFireSmokeParticle.emit = false;
			ClearBuffers();
			if(m_eRole == EPlayerRole.EPR_Player)
			{
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Super);
				if(!m_bGameCenterSuperManSend)
				{
					m_bGameCenterSuperManSend = true;
					StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_I_am_a_superman);
				}
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns false unless this player is driven by a console controller; otherwise the result
	/// comes from that controller.
	/// </summary>
	public bool EatConsoleProp(EPropType eProp)
	{
		if(!(m_pController is OConsoleController))
		{
			return false;
		}

		return (m_pController as OConsoleController).EatProp(eProp);
	}

}
