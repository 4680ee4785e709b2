/*
 * Shared behaviour for launched prop bombs. Setup caches the Explode, Smoke and Mesh children and
 * hides them, and Launch shows them and picks a spin. OnTick tests contact with both players,
 * flies the bomb, and calls Explode at m_fFlyingTime. Explode hits nearby players and, for allowed
 * launchers, the pool items chosen by the m_bHit flags. Subclasses set the type, the flags and the
 * clip.
 */
using UnityEngine;

public class ItemPropLaucnBase : ItemBullet
{
	public Renderer				m_pMesh;
	public ParticleEmitter		m_pExplode;
	
	public ParticleEmitter		m_pSmoke;

	/// <summary>
	/// Shared by all bombs. Once a flag is set, Explode does not report that achievement again
	/// while it stays true.
	/// </summary>
	public static bool m_bGameCenterKill5SameTimeSend = false;
	public static bool m_bGameCenterSlowDownSend = false;

	/// <summary>
	/// These flags choose which pool item types Explode may hit: planes (including plane groups),
	/// rockets and airships.
	/// </summary>
	protected bool m_bHitPlane;
	protected bool m_bHitRocket;
	protected bool m_bHitAirship;
	protected EBombClip m_eClip;
	
	protected Vector3 m_vRandomRot = new Vector3(0, 0, 0);
	
	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		
		// Explode and Smoke are optional and stay null if absent. Mesh is read without a check, so
		// it must exist.
		GameObject pOb = GameObject.Find(gameObject.name + "/Explode");
		if(null != pOb)
		{
			m_pExplode = pOb.particleEmitter;
		}
		
		pOb = GameObject.Find(gameObject.name + "/Smoke");
		if(null != pOb)
		{
			m_pSmoke = pOb.particleEmitter;
		}
		
		m_pMesh = GameObject.Find(gameObject.name + "/Mesh").renderer;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		
		if(null != m_pExplode)
		{
			m_pExplode.emit = false;
		}
		if(null != m_pSmoke)
		{
			m_pSmoke.emit = false;
		}
		m_pMesh.enabled = false;
		
		// OnTick's contact test runs only while m_bCheckPlayer is true.
		m_bCheckPlayer = false;
		m_bCheckPlayerNear = false;
		m_bAttackable = false;
		
	}
	
	public override void Launch (APlayer pLauncher)
	{
		base.Launch(pLauncher);
		
		if(null != m_pSmoke)
		{
			m_pSmoke.emit = true;
		}
		m_pMesh.enabled = true;
		
		m_vRandomRot = new Vector3(UnityEngine.Random.Range(-360.0f, 360), UnityEngine.Random.Range(-360.0f, 360), UnityEngine.Random.Range(-360.0f, 360));
	}
	
	public override void OnTick (float fDeltaTime)
	{
		m_fLifeTime += fDeltaTime;
		// Contact test for each player. The player must be racing and must not be the launcher.
		// The bomb's height must lie between playerY - m_fCheckHeightLow and playerY + m_fRadius,
		// and its squared distance must be under (m_fRadius + m_fCurrentSize)². For example,
		// radius 1 and size 2 give a limit of 9.
		if(m_fLifeTime > 0.2f && m_eItemState == EItemState.EIS_Flying)
		{
			APlayer pPlayer = StaticInfo.m_pGame.m_pPlayer;
			if(null != pPlayer)
			{
				if(pPlayer.m_bGoGoGo && m_pLauncher != pPlayer && m_bCheckPlayer)
				{
					if(transform.position.y > pPlayer.GetPosition().y - m_fCheckHeightLow)
					{
						if(transform.position.y < pPlayer.GetPosition().y + m_fRadius)
						{
							float fDistanceSquare = (transform.position - pPlayer.transform.position).sqrMagnitude;
							if(fDistanceSquare < (m_fRadius + 1 * pPlayer.m_fCurrentSize) * (m_fRadius + 1 * pPlayer.m_fCurrentSize))
							{
								HitPlayer(pPlayer);
							}
						}
					}
				}
			}


			pPlayer = StaticInfo.m_pGame.m_pOpPlayer;
			if(null != pPlayer)
			{
				if(pPlayer.m_bGoGoGo && m_pLauncher != pPlayer && m_bCheckPlayer)
				{
					if(transform.position.y > pPlayer.GetPosition().y - m_fCheckHeightLow)
					{
						if(transform.position.y < pPlayer.GetPosition().y + m_fRadius)
						{
							float fDistanceSquare = (transform.position - pPlayer.transform.position).sqrMagnitude;
							if(fDistanceSquare < (m_fRadius + 1 * pPlayer.m_fCurrentSize) * (m_fRadius + 1 * pPlayer.m_fCurrentSize))
							{
								HitPlayer(pPlayer);
							}
						}
					}
				}
			}
		}
		
		if(m_eItemState == EItemState.EIS_Flying)
		{
			// The bomb is pinned to the launch point, which also becomes m_vStartPos, so the arc
			// begins where the launcher was when the hold ended.
			if(m_fLifeTime < 0.2f)
			{
				if(null != m_pLauncher)
				{
					transform.position = m_pLauncher.GetBombLaunchPos();
					m_vStartPos = m_pLauncher.GetBombLaunchPos();
				}
			}
			else
			{
				float fLevelY = StaticInfo.m_pGame.GetLevelY();
				
				float fParam = Mathf.Clamp01((m_fLifeTime - 0.2f) / (m_fFlyingTime - 0.2f));
				
				Vector3 vXZ = m_vStartPos * (1 - fParam) + m_vEndPos * fParam;
				
				if(m_fFlyingTime > 0.5f)
				{
					// Long flights arc. fT = sqrt(fParam) peaks at fParam 0.25, scaled by
					// m_fBombUp. It then blends to land m_fBombDown above level Y.
					float fT = Mathf.Sqrt(fParam);
					float fH = -4 * fT * fT + 4 * fT;
					if(fT < 0.5f)
					{
						fH *= ConstantValues.m_fBombUp;
					}
					else
					{
						fH = ConstantValues.m_fBombUp * fH + ConstantValues.m_fBombDown * (1 - fH);
					}
					
					transform.position = Vector3.Scale(vXZ, new Vector3(1, 0, 1)) + new Vector3(0, fLevelY + fH, 0);
				}
				else
				{
					// Short flights move straight from level Y to level Y + m_fBombQuickDown as
					// fParam goes from 0 to 1.
					transform.position = Vector3.Scale(vXZ, new Vector3(1, 0, 1)) + new Vector3(0, fLevelY + fParam * ConstantValues.m_fBombQuickDown, 0);
				}
				
				transform.eulerAngles += m_vRandomRot * fDeltaTime;
				
				if(m_fLifeTime >= m_fFlyingTime)
				{
					Explode();
				}
			}
		}
		
		if(m_eItemState == EItemState.EIS_BeforeGone)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if(m_fBeforeGoneTime <= 0)
			{
				Gone();
			}
		}
	}
	
	public override void Explode ()
	{
		if(null != m_pExplode)
		{
			m_pExplode.Emit();
		}
		
		StaticInfo.m_pSound.BombExplode(m_eClip, transform.position);
		m_pMesh.enabled = false;

		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;
		
		int iHitPlane = 0;
		int iHitCrazy = 0;
		
		// Player hits are measured on the XZ plane: within 5 units (25 squared) for high arcs, and
		// within about 17.3 units (300 squared) for quick drops.
		bool bHitHigh = m_fFlyingTime > 0.5f;
		
		if(null != StaticInfo.m_pGame.m_pPlayer)
		{
			if(StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
			{
				// The launcher itself is excluded; a null launcher can hit both players.
				if(StaticInfo.m_pGame.m_pPlayer != m_pLauncher || null == m_pLauncher)
				{
					Vector3 vDist = Vector3.Scale(StaticInfo.m_pGame.m_pPlayer.transform.position - transform.position, new Vector3(1, 0, 1));
					if(vDist.sqrMagnitude < (bHitHigh ? 25.0f : 300.0f))
					{
						StaticInfo.m_pGame.m_pPlayer.HitByLaunchedBomb(m_eItemType);
					}
				}
			}
		}
		
		if(null != StaticInfo.m_pGame.m_pOpPlayer)
		{
			if(StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo)
			{
				if(StaticInfo.m_pGame.m_pOpPlayer != m_pLauncher || null == m_pLauncher)
				{
					Vector3 vDist = Vector3.Scale(StaticInfo.m_pGame.m_pOpPlayer.transform.position - transform.position, new Vector3(1, 0, 1));
					if(vDist.sqrMagnitude < (bHitHigh ? 25.0f : 300.0f))
					{
						StaticInfo.m_pGame.m_pOpPlayer.HitByLaunchedBomb(m_eItemType);
					}
				}
			}
		}
		
		// && binds tighter than ||, so the duel clause needs both a native duel and an opponent
		// launcher.
		if(StaticInfo.m_pGame.m_pPlayer == m_pLauncher || StaticInfo.m_pNetwork.m_bConnected || StaticInfo.m_pGame.m_bNativeDeul && StaticInfo.m_pGame.m_pOpPlayer == m_pLauncher)  //only player itself & multi player can explode the item
		{
			foreach(ItemBase pItem in StaticInfo.m_pGame.m_pItemPool)
			{
				// Only items whose CanUse is false are considered. A HitByPlayer result of 1
				// counts as a plane hit, and 2 counts as a crazy hit.
				if(null != pItem && !pItem.CanUse())
				{
					int iHit = 0;
					if(pItem.m_eItemType == EItemType.EIT_Rocket && m_bHitRocket)
					{
						iHit = pItem.HitByPlayer(this);
					}
					else if((pItem.m_eItemType == EItemType.EIT_Plane || pItem.m_eItemType == EItemType.EIT_PlaneGroup) && m_bHitPlane)
					{
						iHit = pItem.HitByPlayer(this);
					}
					else if(pItem.m_eItemType == EItemType.EIT_AirShip && m_bHitAirship)
					{
						iHit = pItem.HitByPlayer(this);
					}
					
					if(iHit == 1)
					{
						++iHitPlane;
					}
					if(iHit == 2)
					{
						++iHitCrazy;
					}
				}
			}
			
			// Runs only for the local player's bomb outside a native duel. More than 5 crazy or 10
			// plane hits plays the exciting sound; 10 or more crazy hits reports an achievement; 5
			// or more plane hits with an ice bomb reports another.
			if(StaticInfo.m_pGame.m_pPlayer == m_pLauncher && !StaticInfo.m_pGame.m_bNativeDeul) 
			{
				if(iHitCrazy > 5 || iHitPlane > 10)
				{
					if(m_pOwner.m_pPlayer.m_bGoGoGo)
					{
						StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Exciting);
					}
					}
				
				if(!m_bGameCenterKill5SameTimeSend && iHitCrazy >= 10)
				{
					StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_death_from_above);
					m_bGameCenterKill5SameTimeSend = true;
				}
				if(!m_bGameCenterSlowDownSend && iHitPlane >= 5 && m_eItemType == EItemType.EIT_Bomb_Ice)
				{
					StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_mr_freeze);
					m_bGameCenterSlowDownSend = true;
				}

			}
			
			StaticInfo.m_pGame.BombExplode(m_eItemType);
		}
	
		StaticInfo.m_pCamera.ShakeCamera();
	}
	
	public override void Gone()
	{
		base.Gone();
		
		if(null != m_pExplode)
		{
			m_pExplode.emit = false;
		}
		if(null != m_pSmoke)
		{
			m_pSmoke.emit = false;
		}
		m_pMesh.enabled = false;
	}
	
	public override string GetNamePrefix ()
	{
		return "ItemPropLaucnBase";
		
	}
}
