/*
 * Handles bullet damage and first-aid healing for a player. Both go through the offset HP
 * accessors, and a bullet death hands over to CheckDieWay and Sink.
 */
using UnityEngine;

public partial class APlayer : MonoBehaviour
{
	/// <summary>
	/// Returns false only while superman is active; every other path returns true. Small, diving,
	/// AI and GoShop-protected players take no damage. m_fLastHitTime spaces hits, so bullets
	/// arriving within m_fPlayerBulletSep of the last hit cost no HP. The death check still runs on
	/// every call.
	/// </summary>
	public bool BulletHurt()
	{
		if(!m_bGoGoGo)
		{
			return true;
		}
		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return true;
		}
		if(m_fSmallTime > 0)
		{
			return true;
		}
		if(m_fRingTime > 0)
		{
			return true;
		}
		if(m_fSupermanOn > 0)
		{
			return false;
		}
		if(m_eRole == EPlayerRole.EPR_AI)
		{
			return true;
		}
		if(m_eRole == EPlayerRole.EPR_Player && null != StaticInfo.m_pGame.m_pGoShop && !StaticInfo.m_pGame.m_pGoShop.CanUse() && StaticInfo.m_pGame.m_pGoShop.IsEat())
		{
			return true;
		}
		if(m_fLastHitTime <= 0)
		{
			m_fLastHitTime = ConstantValues.m_fPlayerBulletSep;
			AddHp(-1);
			StaticInfo.m_pGame.GetHurt();
			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Hurt);
		}
		if(GetHp() <= 0)
		{
			SetHp(0);
			CheckDieWay(EPlayerDieWay.EPD_Bullet);
			Sink();
		}
		else
		{
			PlayerAnimation(EAnimationState.EAS_Attacked);
			ScaleFormMainMenu.GetMenu().AddBulletHole();
		}
		return true;
	}

	/// <summary>
	/// With the first-aid collection unlocked outside a native duel, HP goes straight to full.
	/// Otherwise it rises by 4 and is clamped to the range 0 to full; for example, 14 + 4 with a
	/// full value of 16 becomes 16.
	/// </summary>
	public void FirstAid()
	{
		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return;
		}

		if(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Firstaid) && !m_pOwner.m_bNativeDeul)
		{
			SetHp(ConstantValues.m_iPlayerFullHP);
		}
		else
		{
			AddHp(4);
			SetHp(Mathf.Clamp(GetHp(), 0, ConstantValues.m_iPlayerFullHP));
		}
		StaticInfo.m_pGame.EatFirstaid();
	}
}
