/*
 * Implements a ticking bomb that crosses the play rectangle and attaches to whichever player stays
 * close to it. Launch starts it outside the rectangle and aims it at a random point near the
 * middle. OnTick then moves it through status 0 (entering), 1 (bouncing off the edges until its
 * flying time runs out), 2 (leaving, then gone five seconds after it exits) and 3 (counting down).
 * CheckPlayer runs in every status. It picks a target player, moves the bomb to that player after
 * one second of closeness, and grows the damage each time the bomb passes on. When the countdown
 * reaches zero, the bomb hurts the player it is attached to and explodes.
 */
using UnityEngine;
using System;
using System.Globalization;
using Random = UnityEngine.Random;

public class ItemTickBomb : ItemBullet
{	
	/// <summary>
	/// This is the squared horizontal pickup radius, about 8.37 units. Distances are compared
	/// squared, so no square root is taken.
	/// </summary>
	private const float m_fRaduisSq = 70.0f;
	private const float m_fSwitchTime = 1.0f;
	/// <summary>
	/// The countdown starts at 6 seconds, and later transfers never raise it above that.
	/// </summary>
	private const float m_fTickStart = 6.0f;
	/// <summary>
	/// Each transfer adds 0.9 seconds, and the countdown is also clamped to at least this value.
	/// </summary>
	private const float m_fTickAdd = 0.9f;
	private const int	m_iMaxHurt = 5;
	
	protected ParticleEmitter m_pExplode = null;
	protected float m_fMoveAwayTime = 0.0f;
	/// <summary>
	/// Holds the bomb's status: 0 while entering, 1 while bouncing, 2 while leaving and 3 while
	/// counting down.
	/// </summary>
	protected int m_iCurrentStatus = 0;
	public Renderer m_pMesh = null;
	public UILabel m_pTicker = null;
	public LineRenderer m_pLine = null;
	
	protected Vector3 m_vSpeed = new Vector3(0.0f, 0.0f, 0.0f);	
	protected float m_fSpeed = 3.0f;
	
	protected APlayer m_pStickWith = null;
	protected APlayer m_pTargetWith = null;
	protected float m_fStickTime = 0.0f;
	protected float m_fTickTime = -1.0f;
	
	protected int m_iHurt = 1;
	
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = ItemBase.EItemType.EIT_TickBomb;
		
		m_pMesh = GameObject.Find(this.gameObject.name + "/TimeBomb").renderer;
		m_pTicker = GameObject.Find(this.gameObject.name + "/Panel/Label").GetComponent<UILabel>();
		m_pLine = GameObject.Find(this.gameObject.name + "/Target").GetComponent<LineRenderer>();
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pExplode =  pOwner.m_pPlaneExplode;
		
		m_pMesh.enabled = false;
		m_pTicker.enabled = false;
		
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 1.0f;
		m_fRadius = 0.6f;	
		
		m_fTickTime = -1.0f;
		m_pStickWith = null;
		m_pTargetWith = null;
		m_iCurrentStatus = 0;
		m_fMoveAwayTime = 0.0f;
		m_fStickTime = 0.0f;
	}	
	
	public override void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		
		m_iCurrentStatus = 0;
		m_fMoveAwayTime = 0.0f;
		
		m_pMesh.enabled = true;
		
		m_fTickTime = -1.0f;
		
		m_pStickWith = null;
		m_pTargetWith = null;
		m_fStickTime = 0.0f;
		
		this.transform.rotation = Quaternion.identity;		
		
		m_pMesh.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);		
	
		// The start lies half as far again beyond one edge, chosen at random. With an x limit of
		// 10, for example, a side start has x equal to 15 or -15 and a random z inside the limits.
		Vector3 vStartPos = (Random.Range(0.0f, 1.0f) > 0.5f)
			? new Vector3((Random.Range(0.0f, 1.0f) > 0.5f ? 1.5f : -1.5f) * ConstantValues.m_v2PlayerLimit.x,
									0.0f, 
									Random.Range(-ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y))
			: new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x),
									0.0f, 
									(Random.Range(0.0f, 1.0f) > 0.5f ? 1.5f : -1.5f) * ConstantValues.m_v2PlayerLimit.y);		
		
		// The target lies within half the limits, so the path always crosses the middle region of
		// the rectangle.
		Vector3 vEndPos = new Vector3(0.5f * Random.Range(-ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x),
									0.0f, 
									0.5f * Random.Range(-ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y));
		
		float fTime = 5.0f;
		
		SetParams(vStartPos, vEndPos, fTime);
	}
	
	public override void SetParams(Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime)
	{
		base.SetParams(vStartPos, vEndPos, fFlyingTime); 
			
		// The speed is a constant 3 units per second along the launch direction. Bounces only flip
		// its signs.
		m_vSpeed = (vEndPos - vStartPos).normalized * m_fSpeed;
	}	
	
	public override void NearPlayer(APlayer pPlayer)
	{
		

	}
	
	public override void HitPlayer(APlayer pPlayer)
	{
		// A direct hit starts or restarts a 5-second countdown without attaching the bomb to
		// anyone. Attachment still comes only from CheckPlayer.
		m_fTickTime = m_fTickTime = 5.0f;
			
		m_iCurrentStatus = 3;		
	}
	
	public override void Explode()
	{		
		m_pExplode.transform.position = this.transform.position;
		m_pExplode.Emit();
		
		m_pMesh.enabled = false;
		m_pLine.enabled = false;
		m_pTicker.enabled = false;
		
		// OnTick's BeforeGone branch then counts down m_fBeforeGoneTime and calls Gone.
		m_eItemState = EItemState.EIS_BeforeGone;
	}
	
	public override void Gone()
	{
		base.Gone();
		
		m_pMesh.enabled = false;
		m_pTicker.enabled = false;
		m_pLine.enabled = false;
	}
	
	public override string GetNamePrefix()
	{
		return "tickbomb";
	}
	
	public override void NetExplode()
	{
		Explode();
		
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;	
	}
	
	public override void OnTick(float fDeltaTime)
	{
		m_fLifeTime += fDeltaTime;
		
		TickSound(fDeltaTime);
		
		if(m_eItemState == EItemState.EIS_Flying)
		{
			// The bomb moves only in the XZ plane, and its height is pinned to the level's Y every
			// frame.
			this.transform.position = new Vector3(0.0f, StaticInfo.m_pGame.GetLevelY(), 0.0f) + Vector3.Scale(m_vSpeed * fDeltaTime + this.transform.position, new Vector3(1.0f, 0.0f, 1.0f));
		
			if(m_iCurrentStatus == 0)
			{
				// The bomb starts outside the rectangle, so bouncing begins only after it has
				// fully entered.
				if(IsInPlane() == 0)
				{
					m_iCurrentStatus = 1;
				}
			
				CheckPlayer(fDeltaTime);
			
				m_pTicker.enabled = false;
			}
			else if(m_iCurrentStatus ==1)
			{
				m_fFlyingTime -= fDeltaTime;
			
				int iPlaneIndex = IsInPlane();
				
				// Each velocity component is flipped only while the bomb is moving further out, so
				// it cannot stick flipping back and forth at an edge.
				if(iPlaneIndex == 1)
				{
					if(m_vSpeed.x > 0.0f)
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(-1.0f, 1.0f, 1.0f));
				}
				else if(iPlaneIndex == 2)
				{
					if(m_vSpeed.x < 0.0f)
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(-1.0f, 1.0f, 1.0f));
				}				
				else if(iPlaneIndex == 3)
				{
					if(m_vSpeed.z > 0.0f)
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(1.0f, 1.0f, -1.0f));
				}				
				else if(iPlaneIndex == 4)
				{
					if(m_vSpeed.z < 0.0f)
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(1.0f, 1.0f, -1.0f));
				}
			
				if(m_fFlyingTime <= 0.0f)
				{
					m_iCurrentStatus = 2;
				}				
			
				CheckPlayer(fDeltaTime);
			
				m_pTicker.enabled = false;
			}
			else if(m_iCurrentStatus == 2)
			{
				// Once the flight time is used up, the bomb stops bouncing. After it exits, it
				// waits 5 seconds and is then removed.
				if(m_fMoveAwayTime > 0.0f)
				{
					m_fMoveAwayTime -= fDeltaTime;
					
					if(m_fMoveAwayTime <= 0.0f)
						Gone();
				}
				else if(IsInPlane() != 0)
				{
					m_fMoveAwayTime = 5.0f;	
				}
			
				CheckPlayer(fDeltaTime);
			
				m_pTicker.enabled = false;
			}
			else if(m_iCurrentStatus == 3)
			{
				CheckPlayer(fDeltaTime);
				
				m_pTicker.enabled = true;
				int iTotal = Mathf.FloorToInt(m_fTickTime);
				// This gives the hundredths plus 100, which is always three digits, so
				// Substring(1, 2) yields zero-padded hundredths. For 3.5 seconds: 350 - 300 + 100
				// = 150, which shows as "3:50".
				int iRemain = Mathf.FloorToInt(m_fTickTime * 100.0f) - 100 * iTotal + 100;
				m_pTicker.text = String.Format("{0}:{1}", iTotal, iRemain.ToString(CultureInfo.InvariantCulture).Substring(1, 2));
					
				m_fTickTime -= fDeltaTime;
				
				if(m_fTickTime <= 0.0f)
				{
					if(null != m_pStickWith)
						m_pStickWith.TickBombHurt(m_iHurt);
					
					Explode();
				}
			}
			
			// The bomb explodes at once if the player it is attached to has stopped being active.
			if(null != m_pStickWith && false == m_pStickWith.m_bGoGoGo)
			{
				Explode();
			}
		}
		
		if(m_eItemState == EItemState.EIS_BeforeGone)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if(m_fBeforeGoneTime <= 0.0f)
			{
				Gone();
			}
		}
	}
	
	public int IsInPlane()
	{
		if(this.transform.position.x > ConstantValues.m_v2PlayerLimit.x)
			return 1;
		else if(this.transform.position.x < -ConstantValues.m_v2PlayerLimit.x)
			return 2;
		else if(this.transform.position.z > ConstantValues.m_v2PlayerLimit.y)
			return 3;
		else if(this.transform.position.z < -ConstantValues.m_v2PlayerLimit.y)
			return 4;
		else
			return 0;
	}
	
	/// <summary>
	/// Chooses which player the bomb is heading for and counts how long that player has stayed
	/// within the radius. After m_fSwitchTime seconds, the bomb attaches to that player. It also
	/// drags an attached bomb toward its player and draws the line to the current target.
	/// </summary>
	protected void CheckPlayer(float fDeltaTime)
	{		
		// The 10000 default lies beyond the radius, so a missing or inactive player can never be
		// chosen.
		float fPlayerDist = 10000.0f;
		float fOpPlayerDist = 10000.0f;
		
		if(null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)	
			fPlayerDist = Vector3.Scale(this.transform.position - StaticInfo.m_pGame.m_pPlayer.transform.position, new Vector3(1.0f, 0.0f, 1.0f)).sqrMagnitude;
		
		if(null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo)
			fOpPlayerDist = Vector3.Scale(this.transform.position - StaticInfo.m_pGame.m_pOpPlayer.transform.position, new Vector3(1.0f, 0.0f, 1.0f)).sqrMagnitude;	 
		
		if(null == m_pStickWith)
		{
			if(fPlayerDist < m_fRaduisSq || fOpPlayerDist < m_fRaduisSq)
			{
				// When the bomb is unattached and both players are in range, the nearer one is
				// targeted. A tie goes to m_pPlayer.
				if(fPlayerDist > fOpPlayerDist)
				{
					if(fOpPlayerDist < m_fRaduisSq)
					{
						if(m_pTargetWith == StaticInfo.m_pGame.m_pOpPlayer)
						{
							m_fStickTime += fDeltaTime;
						}
						else
						{
							m_pTargetWith = StaticInfo.m_pGame.m_pOpPlayer;
							m_fStickTime = 0.0f;
						}
					}
				}
				else
				{
					if(fPlayerDist < m_fRaduisSq)
					{
						if(m_pTargetWith == StaticInfo.m_pGame.m_pPlayer)
						{
							m_fStickTime += fDeltaTime;
						}
						else
						{
							m_pTargetWith = StaticInfo.m_pGame.m_pPlayer;
							m_fStickTime = 0.0f;
						}
					}					
				}
			}
			else
			{
				m_pTargetWith = null;
				m_fStickTime = 0.0f;
			}
		}
		else if(m_pStickWith == StaticInfo.m_pGame.m_pPlayer)
		{
			if(fOpPlayerDist < m_fRaduisSq)
			{
				if(m_pTargetWith == StaticInfo.m_pGame.m_pOpPlayer)
				{
					m_fStickTime += fDeltaTime;
				}
				else
				{
					m_pTargetWith = StaticInfo.m_pGame.m_pOpPlayer;
					m_fStickTime = 0.0f;
				}
			}
			else
			{
				m_pTargetWith = null;
				m_fStickTime = 0.0f;
			}
		}
		else
		{
			if(fPlayerDist < m_fRaduisSq)
			{
				if(m_pTargetWith == StaticInfo.m_pGame.m_pPlayer)
				{
					m_fStickTime += fDeltaTime;
				}
				else
				{
					m_pTargetWith = StaticInfo.m_pGame.m_pPlayer;
					m_fStickTime = 0.0f;
				}
			}
			else
			{
				m_pTargetWith = null;
				m_fStickTime = 0.0f;
			}		
		}
		
		// The first attachment starts the countdown with 1 damage. Each later transfer raises
		// damage by 1, up to 5, and adds 0.9 seconds. For example, at 2.0 seconds with 2 damage, a
		// transfer gives 3 damage and 2.9 seconds.
		if(m_fStickTime >= m_fSwitchTime)
		{
			m_pStickWith = m_pTargetWith;	
			m_pTargetWith = null;		
			m_fStickTime = 0.0f;
			
			if(m_iCurrentStatus != 3)
			{
				m_fTickTime = m_fTickStart;
					
				m_iHurt = 1;
				
				m_iCurrentStatus = 3;
			}
			else
			{
				m_iHurt = Mathf.Clamp(m_iHurt + 1, 1, m_iMaxHurt);
				m_fTickTime = Mathf.Clamp(m_fTickTime + m_fTickAdd, m_fTickAdd, m_fTickStart);
			}
			
			// The mesh grows 30% per extra damage point, reaching a scale of 2.2 at 5 damage.
			float fScale = 1.0f + 0.3f * (m_iHurt - 1);
			m_pMesh.gameObject.transform.localScale = new Vector3(fScale, fScale, fScale);
		}
		
		if(null != m_pStickWith)
		{
			// The bomb snaps onto the player within 0.5 units. Farther away, it closes 12 times
			// the frame time of the gap each frame.
			if((this.transform.position - m_pStickWith.transform.position).sqrMagnitude < 0.25f)
			{				
				this.transform.position = m_pStickWith.transform.position;
			}
			else
			{
				this.transform.position += 12.0f * fDeltaTime * (m_pStickWith.transform.position - this.transform.position);
			}			
			

		}
		
		if(null != m_pTargetWith)
		{			
			m_pLine.enabled = true;
			
			m_pLine.SetPosition(0,this.transform.position);
			m_pLine.SetPosition(1, m_pTargetWith.transform.position);
			// The target end of the line fades from green to red as the stick time approaches the
			// one-second transfer.
			float fFactorB = Mathf.Clamp01(m_fStickTime / m_fSwitchTime);
			m_pLine.SetColors(new Color(1.0f, 1.0f, 1.0f), new Color(fFactorB, 1.0f - fFactorB, 0.0f));
		}
		else
		{
			m_pLine.enabled = false;
		}
	}	
}
