/*
 * Base projectile that moves linearly from a start point to an end point over a flying time and
 * checks each tick for contact with the local and opposing players. Launch clears the state, then
 * SetParams sets the path once, and OnTick moves the item unless a subclass sets m_bDerivedOnTick.
 * The path can be bent by player magnets or by a point attraction, and a timer counts down in the
 * before-gone state before calling Gone. GetPlayerPlanePos predicts where the item crosses the
 * player's level, and IsNear uses that for near-miss checks.
 */
using UnityEngine;

public class ItemBullet : ItemBase
{
	protected float m_fFlyingTime;
	/// <summary>
	/// Makes SetParams take effect once per launch; Launch and Gone clear it.
	/// </summary>
	protected bool m_bHasParams;
	protected bool m_bStay;
	protected bool m_bAttractPlayer;
	/// <summary>
	/// When set, OnTick stops after the hit checks, so a subclass handles movement and the
	/// before-gone countdown itself.
	/// </summary>
	protected bool m_bDerivedOnTick;

	/// <summary>
	/// Seconds of point attraction left; AttractedToPos sets it to 1, and the black hole uses a
	/// positive value to choose what to explode.
	/// </summary>
	public float m_fAttractedTime;
	public float m_fAttractPower;

	protected Vector3 m_vStartPos = Vector3.zero;
	protected Vector3 m_vEndPos = Vector3.zero;
	/// <summary>
	/// Average velocity along the path, used to predict where the item lands.
	/// </summary>
	protected Vector3 m_vBulletV = new Vector3(0f, 0f, 0f);
	public Vector3 m_vAttractedPos = new Vector3(0f, 0f, 0f);

	[HideInInspector]
	public Vector3 m_vOnPlanePos = new Vector3(0f, 0f, 0f);

	public override void Launch(APlayer pPlayer)
	{
		base.Launch(pPlayer);
		m_bHasParams = false;
		m_fAttractedTime = 0f;
	}

	public virtual void SetParams(Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime)
	{
		if (m_bHasParams)
		{
			return;
		}
		m_vStartPos = vStartPos;
		m_vEndPos = vEndPos;
		m_fFlyingTime = fFlyingTime;
		m_bHasParams = true;
		base.transform.position = vStartPos;
		// With a flying time of zero or less, the velocity keeps its previous value instead of
		// dividing by zero.
		if (m_fFlyingTime > 0f)
		{
			m_vBulletV = (m_vEndPos - m_vStartPos) / m_fFlyingTime;
		}
	}

	public virtual void AttractedByPlayer(APlayer pPlayer, float fDeltaTime)
	{
		// Both path ends move horizontally toward the player by 2·dt of the gap, and height is
		// unchanged. For example, with a gap of 10 units and dt = 0.05, each end moves 1 unit.
		m_vStartPos += Vector3.Scale(pPlayer.transform.position - m_vStartPos, new Vector3(1f, 0f, 1f)) * 2f * fDeltaTime;
		m_vEndPos += Vector3.Scale(pPlayer.transform.position - m_vEndPos, new Vector3(1f, 0f, 1f)) * 2f * fDeltaTime;
		float dT = m_fFlyingTime - m_fLifeTime;
		// The velocity is recomputed only while more than 0.1 s of flight remain, which keeps it
		// from growing very large near the end.
		if (dT > 0.1f)
		{
			m_vBulletV = (m_vEndPos - m_vStartPos) / dT;
		}
	}

	public virtual void AttractedToPos(Vector3 vPos, float fAttractPower)
	{
		m_fAttractedTime = 1f;
		m_vAttractedPos = vPos;
		m_fAttractPower = fAttractPower;
	}

	public override void NearPlayer(APlayer pPlayer)
	{
	}

	public override int HitByPlayer(ItemPropLaucnBase pBomb)
	{
		return 0;
	}

	public override void HitPlayer(APlayer pPlayer)
	{
	}

	public virtual void Explode()
	{
	}

	public virtual void GoneExplode()
	{
		if (m_eItemState == EItemState.EIS_BeforeGone)
		{
			return;
		}
	}

	public override void OnTick(float fDeltaTime)
	{
		m_fLifeTime += fDeltaTime;
		TickSound(fDeltaTime);
		if (m_eItemState == EItemState.EIS_Flying)
		{
			APlayer player = StaticInfo.m_pGame.m_pPlayer;
			// A hit needs an active player who is not the launcher, with checks enabled and the
			// item's height between player y minus m_fCheckHeightLow and player y plus m_fRadius.
			// For example, with a radius of 1 and player size 1, a hit happens when the squared
			// distance is under 4.
			if (null != player && player.m_bGoGoGo && m_pLauncher != player && m_bCheckPlayer && transform.position.y > player.GetPosition().y - m_fCheckHeightLow && transform.position.y < player.GetPosition().y + m_fRadius)
			{
				float sqrMagnitude = (transform.position - player.transform.position).sqrMagnitude;
				if (sqrMagnitude < (m_fRadius + 1f * player.m_fCurrentSize) * (m_fRadius + 1f * player.m_fCurrentSize))
				{
					HitPlayer(player);
				}
				if (m_bCheckPlayerNear && IsNear(player, sqrMagnitude))
				{
					NearPlayer(player);
				}
			}
			player = StaticInfo.m_pGame.m_pOpPlayer;
			// The opposing player is skipped in the Dual role and gets no near-miss check.
			if (null != player && player.m_eRole != EPlayerRole.EPR_Dual && player.m_bGoGoGo && m_pLauncher != player && m_bCheckPlayer && transform.position.y > player.GetPosition().y - m_fCheckHeightLow && transform.position.y < player.GetPosition().y + m_fRadius)
			{
				float sqrMagnitude2 = (transform.position - player.transform.position).sqrMagnitude;
				if (sqrMagnitude2 < (m_fRadius + 1f * player.m_fCurrentSize) * (m_fRadius + 1f * player.m_fCurrentSize))
				{
					HitPlayer(player);
				}
			}
		}
		if (m_bDerivedOnTick)
		{
			return;
		}
		if (m_eItemState == EItemState.EIS_Flying)
		{
			// Items more than 30 units above the level are removed.
			if (transform.position.y - StaticInfo.m_pGame.GetLevelY() > 30f)
			{
				Gone();
			}
			else
			{
				if (m_fAttractedTime > 0f)
				{
					// The end point drifts toward the attraction point by power·dt of the gap each
					// tick until the timer runs out.
					m_vEndPos += (m_vAttractedPos - m_vEndPos) * m_fAttractPower * fDeltaTime;
					m_fAttractedTime -= fDeltaTime;
				}
				if (m_bAttractPlayer)
				{
					if (null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pGame.m_pPlayer.m_fMagOn > 0f)
					{
						AttractedByPlayer(StaticInfo.m_pGame.m_pPlayer, fDeltaTime);
					}
					// The opposing player's magnet is applied only when there is no network
					// connection.
					if (!StaticInfo.m_pNetwork.m_bConnected && null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo && StaticInfo.m_pGame.m_pOpPlayer.m_fMagOn > 0f)
					{
						AttractedByPlayer(StaticInfo.m_pGame.m_pOpPlayer, fDeltaTime);
					}
				}
				// Progress is clamped, so after the flying time the item stays at the end point,
				// which attraction can still move.
				float f = Mathf.Clamp01(m_fLifeTime / m_fFlyingTime);
				Vector3 pos = base.transform.position;
				base.transform.position = m_vStartPos * (1f - f) + m_vEndPos * f;
				// Looking at the point mirrored through the new position from the old one makes
				// the item face its direction of motion.
				base.transform.LookAt(2f * transform.position - pos, Vector3.forward);
			}
		}
		if (m_eItemState == EItemState.EIS_BeforeGone)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if (m_fBeforeGoneTime <= 0f)
			{
				Gone();
			}
		}
	}

	public override void Gone()
	{
		base.Gone();
		m_bHasParams = false;
	}

	public Vector3 GetPlayerPlanePos()
	{
		// Time to the level is the height difference divided by the closing speed. A fixed far
		// point is returned when the closing speed is not positive.
		float fClosingSpeed = ConstantValues.m_fDownSpeed + m_vBulletV.y;
		float fHeightToLevel = StaticInfo.m_pGame.GetLevelY() - base.transform.position.y;
		if (fClosingSpeed > 0f)
		{
			m_vOnPlanePos = m_vBulletV * (fHeightToLevel / fClosingSpeed) + base.transform.position;
			return m_vOnPlanePos;
		}
		return new Vector3(1000f, 0f, 0f);
	}

	public override bool IsNear(APlayer pPlayer, float fSqrMangetude)
	{
		// Near-miss checks are done only for players of size 1 or more.
		if (pPlayer.m_fCurrentSize < 1f)
		{
			return false;
		}
		// The item must be within 4·(radius+1) of the player and below player y minus the radius.
		if (fSqrMangetude > (m_fRadius + 1f) * (m_fRadius + 1f) * 16f || base.transform.position.y > pPlayer.GetPosition().y - m_fRadius)
		{
			return false;
		}
		Vector3 playerPlanePos = GetPlayerPlanePos();
		float sqrMagnitude = Vector3.Scale(playerPlanePos - pPlayer.GetPosition(), new Vector3(1f, 0f, 1f)).sqrMagnitude;
		// The predicted landing point must lie in a horizontal ring between about 1.14 and 1.4
		// times (radius+1). For example, with a radius of 1, that is between about 2.28 and 2.8
		// units.
		if (sqrMagnitude > (m_fRadius + 1f) * (m_fRadius + 1f) * 1.3f && sqrMagnitude < (m_fRadius + 1f) * (m_fRadius + 1f) * 1.96f)
		{
			return true;
		}
		return false;
	}
}
