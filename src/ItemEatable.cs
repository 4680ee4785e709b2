/*
 * Base for collectibles. Each OnTick advances the lifetime, tests the local player and a
 * dual-native opponent for contact, and calls HitPlayer on a hit. It then moves the item from
 * start to end over m_fFlyingTime, spins the mesh, and counts down the BeforeGone state to Gone.
 * HitPlayer and GoneExplode share one effect: place the explode emitter, pick a clip by item type,
 * play it with a rising or random pitch, and hide the mesh and emitters. Only HitPlayer hands the
 * item to the player and sends it over the network.
 */
using UnityEngine;
using System;
public class ItemEatable : ItemBullet
{
	protected bool m_bHavePitch = false;
	public GameObject m_pMeshObj;
	public Renderer[] m_pMesh;
	public ParticleEmitter m_pGlow;
	public ParticleEmitter m_pTrail;
	public ParticleEmitter m_pExplode;
	protected bool m_bDeriveOnTick3 = false;
	public Vector3 m_vRotAxe = new Vector3(0, 360, 0);
	public Vector3 m_vStartRot = new Vector3(0, 0, 0);
	protected Vector3 m_vExplodePos = new Vector3(0, 0, 0);
	/// <summary>
	/// These two are static, so all eatables share one pitch sequence.
	/// </summary>
	static protected float m_fLastPitchTime = 0f;
	static protected float m_fPitch = 0;
	protected bool m_bDerivedFixComponent = false;
	public ItemEatable()
	{
	}
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		if (!m_bDerivedFixComponent)
		{
			m_pMeshObj = GameObject.Find(this.name + "/Mesh");
			m_vStartRot = m_pMeshObj.transform.localEulerAngles;
			m_pMesh = m_pMeshObj.GetComponentsInChildren<Renderer>();
			GameObject pGlow = GameObject.Find(this.name + "/Glow");
			if (null != pGlow)
			{
				m_pGlow = pGlow.particleEmitter;
			}
		}
	}
	public override void FixComponents( OGameManager pOwner )
	{
		base.FixComponents(pOwner);
		if (!m_bDerivedFixComponent)
		{
			m_bCheckPlayer = true;
			m_bAttackable = false;
			m_fCheckHeightLow = 6;
			m_fRadius = 2;
		}
	}
	public override void Launch( APlayer pLauncher )
	{
		base.Launch(pLauncher);
		foreach (Renderer mesh in m_pMesh)
		{
			if (null != mesh)
			{
				mesh.enabled = true;
			}
		}
		if (null != m_pGlow)
		{
			m_pGlow.emit = true;
		}
		if (null != m_pTrail)
		{
			m_pTrail.emit = true;
		}
	}
	public override void OnTick( float fDeltaTime )
	{
		m_fLifeTime += fDeltaTime;
		TickSound(fDeltaTime);
		if (ItemBase.EItemState.EIS_Flying == m_eItemState)
		{
			APlayer pPlayer = StaticInfo.m_pGame.m_pPlayer;
			// The local player is tested only when m_bGoGoGo is set and that player did not launch
			// the item.
			if (null != pPlayer && pPlayer.m_bGoGoGo && m_pLauncher != pPlayer && m_bCheckPlayer)
			{
				if (transform.position.y > pPlayer.GetPosition().y - m_fCheckHeightLow)
				{
					if (transform.position.y < pPlayer.GetPosition().y + m_fCheckHeightLow)
					{
						// The distance is horizontal: y is zeroed and the squared distance is
						// compared with (m_fRadius + player size) squared. With radius 2 and size
						// 1, a hit needs fR below 9, that is within 3 units. The height test is a
						// strict band of ±m_fCheckHeightLow.
						float fR = Vector3.Scale(new Vector3(1, 0, 1), this.transform.position - pPlayer.transform.position).sqrMagnitude;
						if (fR < (m_fRadius + 1 * pPlayer.m_fCurrentSize) * (m_fRadius + 1 * pPlayer.m_fCurrentSize))
						{
							HitPlayer(pPlayer);
						}
					}
				}
			}
			APlayer pOpPlayer = StaticInfo.m_pGame.m_pOpPlayer;
			// The opponent is tested only in the EPR_DualNative role, and whether it launched the
			// item is not considered.
			if (null != pOpPlayer && pOpPlayer.m_eRole == EPlayerRole.EPR_DualNative && pOpPlayer.m_bGoGoGo && m_bCheckPlayer)
			{
				if (transform.position.y > pOpPlayer.GetPosition().y - m_fCheckHeightLow)
				{
					if (transform.position.y < pOpPlayer.GetPosition().y + m_fCheckHeightLow)
					{
						float fR = Vector3.Scale(new Vector3(1, 0, 1), this.transform.position - pOpPlayer.transform.position).sqrMagnitude;
						if (fR < (m_fRadius + 1 * pOpPlayer.m_fCurrentSize) * (m_fRadius + 1 * pOpPlayer.m_fCurrentSize))
						{
							HitPlayer(pOpPlayer);
						}
					}
				}
			}
		}
		// When this is set, a derived class keeps the hit checks but does its own motion and
		// countdown.
		if (m_bDeriveOnTick3)
		{
			return;
		}
		if (ItemBase.EItemState.EIS_Flying == m_eItemState)
		{
			if (this.transform.position.y - StaticInfo.m_pGame.GetLevelY() > 30f)
			{
				Gone();
			}
			// The item moves by linear interpolation: fRate 0.25 puts it at 75% start plus 25%
			// end. After m_fFlyingTime the position is no longer written here, so the item stays
			// at the last interpolated point.
			if (m_fLifeTime <= m_fFlyingTime)
			{
				float fRate = m_fLifeTime / m_fFlyingTime;
				this.transform.position = m_vStartPos * (1.0f - fRate) + m_vEndPos * fRate;
			}
			if (null != m_pMeshObj)
			{
				// m_vRotAxe is in degrees per second. The default (0,360,0) turns the mesh once a
				// second about Y.
				m_pMeshObj.transform.localEulerAngles = m_vStartRot + m_vRotAxe * m_fLifeTime;
			}
		}
		else if (ItemBase.EItemState.EIS_BeforeGone == m_eItemState)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if (m_fBeforeGoneTime <= 0)
			{
				Gone();
			}
		}
	}
	public override void HitPlayer( APlayer pPlayer )
	{
		if (ItemBase.EItemState.EIS_Flying == m_eItemState)
		{
			m_fBeforeGoneTime = 1.5f;
			m_eItemState = ItemBase.EItemState.EIS_BeforeGone;
			// The effect, clip and hiding happen only when an explode emitter is assigned. The
			// handoff to the player below runs either way.
			if (null != m_pExplode)
			{
				m_pExplode.transform.position = this.transform.position + Vector3.Scale(this.transform.localScale, m_vExplodePos);

				m_pExplode.Emit();
				AudioClip pClip = null;
				if (EItemType.EIT_Coin20 == m_eItemType)
				{	
					pClip = StaticInfo.m_pSound.m_pEatCoin;
					StaticInfo.m_pGame.LaunchEatObj(EEatObj.EEO_Coin, this.transform.position );
				}
				else if (EItemType.EIT_Case == m_eItemType)
				{
					pClip = StaticInfo.m_pSound.m_pEatCase;
				}
				else if (EItemType.EIT_Star == m_eItemType)
				{
					pClip = StaticInfo.m_pSound.m_pEatStar;
				}
				else if (EItemType.EIT_EatableFirstaid == m_eItemType)
				{
					pClip = StaticInfo.m_pSound.m_pEatEatableFirstaid;
				}
				// Pickups less than a second apart raise the shared phase by 0.1 until it reaches
				// pi; a longer gap resets it to 0. The pitch sin(p - pi/2)*0.4 + 1.4 so climbs
				// from 1.0 at p=0 to about 1.8 after some 32 quick pickups.
				if (m_bHavePitch)
				{
					if (Mathf.Abs(m_fLastPitchTime - Time.time) > 1)
					{
						m_fPitch = 0;
					}
					else if(m_fPitch < Mathf.PI)
					{
						m_fPitch += 0.1f;
					}
					m_fLastPitchTime = Time.time;
					StaticInfo.m_pSound.EatSound(pClip, (Mathf.Sin(m_fPitch - Mathf.PI * 0.5f) * 0.4f + 1.4f));
				}
				else
				{
					StaticInfo.m_pSound.EatSound(pClip, UnityEngine.Random.Range(0.8f, 1.2f));
				}
				foreach (Renderer mesh in m_pMesh)
				{
					if (null != mesh)
					{
						mesh.enabled = false;
					}
				}
				if (null != m_pGlow)
				{
					m_pGlow.emit = false;
				}
				if (null != m_pTrail)
				{
					m_pTrail.emit = false;
				}
			}
			// For a player in the EPR_Dual role, only the local effect plays: the item is not
			// handed over and no network message is sent.
			if (pPlayer.m_eRole != EPlayerRole.EPR_Dual)
			{
				pPlayer.EatEatebale(m_eItemType, this);
				NetworkSendExplode();
			}
		}
	}
	public override void Gone()
	{
		base.Gone();
		foreach (Renderer mesh in m_pMesh)
		{
			if (null != mesh)
			{
				mesh.enabled = false;
			}
		}
		if (null != m_pGlow)
		{
			m_pGlow.emit = false;
		}
		if (null != m_pTrail)
		{
			m_pTrail.emit = false;
		}
	}
	/// <summary>
	/// Plays the same effect as HitPlayer, with no player handoff, no network send and no
	/// eat-object launch. NetExplode routes here.
	/// </summary>
	public override void GoneExplode()
	{
		base.GoneExplode();
		if (ItemBase.EItemState.EIS_Flying == m_eItemState)
		{
			m_fBeforeGoneTime = 1.5f;
			m_eItemState = ItemBase.EItemState.EIS_BeforeGone;
			if (null != m_pExplode)
			{
				AudioClip pClip = null;
				if (EItemType.EIT_Coin20 == m_eItemType)
				{	
					pClip = StaticInfo.m_pSound.m_pEatCoin;
				}
				else if (EItemType.EIT_Case == m_eItemType)
				{
					pClip = StaticInfo.m_pSound.m_pEatCase;
				}
				else if (EItemType.EIT_Star == m_eItemType)
				{
					pClip = StaticInfo.m_pSound.m_pEatStar;
				}
				else if (EItemType.EIT_EatableFirstaid == m_eItemType)
				{
					pClip = StaticInfo.m_pSound.m_pEatEatableFirstaid;
				}
				m_pExplode.transform.position = this.transform.position + Vector3.Scale(this.transform.localScale, m_vExplodePos);
				m_pExplode.Emit();
				if (m_bHavePitch)
				{
					if (Mathf.Abs(m_fLastPitchTime - Time.time) > 1)
					{
						m_fPitch = 0;
					}
					else if(m_fPitch < Mathf.PI)
					{
						m_fPitch += 0.1f;
					}
					m_fLastPitchTime = Time.time;
					StaticInfo.m_pSound.EatSound(pClip, (Mathf.Sin(m_fPitch - Mathf.PI * 0.5f) * 0.4f + 1.4f));
				}
				else
				{
					StaticInfo.m_pSound.EatSound(pClip, UnityEngine.Random.Range(0.8f, 1.2f));
				}
				foreach (Renderer mesh in m_pMesh)
				{
					if (null != mesh)
					{
						mesh.enabled = false;
					}
				}
				if (null != m_pGlow)
				{
					m_pGlow.emit = false;
				}
				if (null != m_pTrail)
				{
					m_pTrail.emit = false;
				}
			}
		}
	}
	public override string GetNamePrefix()
	{
			return "Eatable";
	}
	public override void NetExplode()
	{
		base.NetExplode();
		GoneExplode();
	}
}
