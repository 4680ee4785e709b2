/*
 * A coin pickup that flies like the other eatables and is then pulled toward players.
 * m_bDerivedFixComponent is set before the base calls, so ItemEatable skips its own mesh lookup
 * and hit defaults and the coin uses its own object and values. OnTick runs the base flight first
 * and then shifts the coin, unless m_bRingCoin is set. Once landed, the coin makes the glow burst
 * now and then.
 */
using UnityEngine;
using System;
public class ItemCoin20 : ItemEatable
{
	protected ParticleEmitter m_pRealGlow;
	protected float m_fGlowTime = 0;
	[HideInInspector]
	public bool m_bRingCoin = false;
	public ItemCoin20()
	{
	}
	public override void EditorFixComponents()
	{
		m_bDerivedFixComponent = true;
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_Coin20;
		m_pMeshObj = this.gameObject;
		m_vStartRot = m_pMeshObj.transform.localEulerAngles;
		m_pMesh = m_pMeshObj.GetComponentsInChildren<Renderer>();
	}
	public override void FixComponents( OGameManager pOwner )
	{
		m_bDerivedFixComponent = true;
		base.FixComponents(pOwner);
		// The per-item glow is cleared, so the base Launch and Gone leave it alone. The glow
		// emitter comes from the game manager and is moved to this coin before each burst.
		m_pGlow = null;
		m_pRealGlow = pOwner.m_pCoinGlow;
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 6;
		m_fRadius = 2;
		m_eItemType = ItemBase.EItemType.EIT_Coin20;
		m_vRotAxe = new Vector3(360,  0, 0);
		m_fCheckHeightLow = 10;
		m_bHavePitch = true;
		m_vExplodePos = new Vector3(0, -0.5784645f, 0);
		m_pExplode = pOwner.m_pCoinExplode;
	}
	public override void Launch( APlayer pLauncher )
	{
		base.Launch(null);
		if (null != m_pMeshObj)
		{
			m_pMeshObj.transform.localEulerAngles = new Vector3(0, 90, 0);
		}
        m_fGlowTime = UnityEngine.Random.Range(0.8f, 1.2f);
        m_bRingCoin = false;
	}
	public override void OnTick( float fDeltaTime )
	{
		base.OnTick(fDeltaTime);
		if (!m_bRingCoin)
		{
			if (null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pGame.m_pPlayer.m_fDashTime > 0)
			{
				Vector3 vMove = fDeltaTime * 40f * (StaticInfo.m_pGame.m_pPlayer.GetPosition() - this.transform.position).normalized;
				this.transform.position += vMove;
				// The base OnTick rewrites the position by interpolating start and end, so both
				// are shifted by the same step. Without this, the pull would be undone on the next
				// tick while the coin is still flying.
				m_vStartPos += vMove;
				m_vEndPos += vMove;
			}
			else
			{
				bool bOpDashing = false;
				if (null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pNetwork.m_bConnected && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo)
				{
					if (APlayer.EAnimationState.EAS_DashD == StaticInfo.m_pGame.m_pOpPlayer.GetCurrentAnim() ||
						APlayer.EAnimationState.EAS_DashL == StaticInfo.m_pGame.m_pOpPlayer.GetCurrentAnim() ||
						APlayer.EAnimationState.EAS_DashR == StaticInfo.m_pGame.m_pOpPlayer.GetCurrentAnim() ||
						APlayer.EAnimationState.EAS_DashU == StaticInfo.m_pGame.m_pOpPlayer.GetCurrentAnim())
					{
						Vector3 vMove = fDeltaTime * 40f * (StaticInfo.m_pGame.m_pOpPlayer.GetPosition() - this.transform.position).normalized;
						this.transform.position += vMove;
						m_vStartPos += vMove;
						m_vEndPos += vMove;
						bOpDashing = true;
					}
				}
				// The slower pull, 8 units per second toward the local player, needs three things:
				// no opponent dash, a typhoon that CanUse rejects while it is in cover mode, and a
				// magnet prop whose m_iEquiptedGird is not -1.
				if (!bOpDashing && !StaticInfo.m_pGame.m_pTyphoon.CanUse() && StaticInfo.m_pGame.m_pTyphoon.m_eMode == ItemTyphoon.ETyphoon_State.ETS_Cover && StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Magnet].m_iEquiptedGird > -1)
				{
					Vector3 vMove = fDeltaTime * 8f * (StaticInfo.m_pGame.m_pPlayer.GetPosition() - this.transform.position).normalized;
					this.transform.position += vMove;
					m_vStartPos += vMove;
					m_vEndPos += vMove;
				}
			}
		}
		// Glow bursts start only after the flight time has passed and repeat every 0.8 to 1.2
		// seconds.
		if (m_fGlowTime > 0 && ItemBase.EItemState.EIS_Flying == m_eItemState && m_fLifeTime >= m_fFlyingTime)
		{
			m_fGlowTime -= fDeltaTime;
			if (m_fGlowTime <= 0)
			{
				m_pRealGlow.transform.position = transform.position + new Vector3(0, 1f, 0);
				m_pRealGlow.Emit();
                m_fGlowTime = UnityEngine.Random.Range(0.8f, 1.2f);
			}
		}
	}
	public override string GetNamePrefix()
	{
			return "20Coin";
	}
}
