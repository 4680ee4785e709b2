/*
 * A bullet that moves over the level plane at constant speed, bounces off the player limits for
 * its flying time, then leaves the area. OnTick tests contact with the main player and, in dual
 * mode, the opponent. It then moves the item and steps a three stage status: entering, bouncing,
 * leaving. IsInPlane reports which limit the item is past and drives every bounce and exit
 * decision.
 */
using UnityEngine;

public class ItemHorizenBullet : ItemBullet
{
	protected Vector3 m_vSpeed = new Vector3(0, 0, 0);
	protected float m_fSpeed = 10;
	public bool m_bDerivedOnTick2 = false;
	protected int m_iCurrentStatus;
	protected float m_fMoveAwayTime;
	
	public override void Launch(APlayer pPlayer)
	{
		base.Launch(pPlayer);		
		m_iCurrentStatus = 0;
		m_fMoveAwayTime = 0;
	}
	public override void SetParams(Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime)
	{
		base.SetParams(vStartPos, vEndPos, fFlyingTime);
		// Only direction is kept from the endpoints, and the speed is m_fSpeed; e.g. from (0,0,0)
		// to (3,0,4) gives (6,0,8).
		m_vSpeed = (vEndPos - vStartPos).normalized * m_fSpeed;
	}
	
	public override void OnTick(float fDeltaTime)
	{
		m_fLifeTime += fDeltaTime;
		TickSound(fDeltaTime);
		if (m_eItemState == EItemState.EIS_Flying)
		{
			APlayer pMainPlayer = StaticInfo.m_pGame.m_pPlayer;
			if ((null != pMainPlayer) && (pMainPlayer.m_bGoGoGo) && (m_pLauncher != pMainPlayer) && (m_bCheckPlayer))
			{
				if (transform.position.y > (pMainPlayer.GetPosition().y - m_fCheckHeightLow))
				{
					if (transform.position.y < (pMainPlayer.GetPosition().y + m_fRadius))
					{
						float fdis = (transform.position - pMainPlayer.transform.position).sqrMagnitude;
						if (fdis < (m_fRadius + 1.0f * pMainPlayer.m_fCurrentSize) * (m_fRadius + 1.0f * pMainPlayer.m_fCurrentSize))
						{
							HitPlayer(pMainPlayer);
						}
					}
				}
			}
			
			
			APlayer pOpPlayer = StaticInfo.m_pGame.m_pOpPlayer;
			// The opponent is tested only in the EPR_DualNative role, and without the launcher
			// exclusion used for the main player.
			if ((null != pOpPlayer) && (pOpPlayer.m_eRole == EPlayerRole.EPR_DualNative) && (pOpPlayer.m_bGoGoGo) && (m_bCheckPlayer))
			{
				if (transform.position.y > (pOpPlayer.GetPosition().y - m_fCheckHeightLow))
				{
					if (transform.position.y < (pOpPlayer.GetPosition().y + m_fRadius))
					{
						float fdis = (transform.position - pOpPlayer.transform.position).sqrMagnitude;
						if (fdis < (m_fRadius + 1.0f * pOpPlayer.m_fCurrentSize) * (m_fRadius + 1.0f * pOpPlayer.m_fCurrentSize))
						{
							HitPlayer(pOpPlayer);
						}
					}
				}
			}
		}
		
		if (m_bDerivedOnTick2) return;
		if (m_eItemState == EItemState.EIS_Flying)
		{
			transform.position = new Vector3(0, StaticInfo.m_pGame.GetLevelY(), 0) + Vector3.Scale(m_vSpeed * fDeltaTime + transform.position, new Vector3(1, 0, 1));
			// Status 0 waits until the item is inside the limits, so an item launched from outside
			// is not bounced back at once.
			if (m_iCurrentStatus == 0)
			{
				int iIsInPlane = IsInPlane();
				if (iIsInPlane == 0)
				{
					m_iCurrentStatus = 1;
				}
			}
			else if (m_iCurrentStatus == 1)
			{
				m_fFlyingTime -= fDeltaTime;
				int iIsInPlane = IsInPlane();
				if (iIsInPlane == 1)
				{
					// A component flips only while it still points outward, so the item does not
					// flip again while still past the limit.
					if (m_vSpeed.x > 0)
					{
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(-1, 1, 1));
					}
				}
				else if (iIsInPlane == 2)
				{
					if (m_vSpeed.x < 0)
					{
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(-1, 1, 1));
					}
				}
				else if (iIsInPlane == 3)
				{
					if (m_vSpeed.z > 0)
					{
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(1, 1, -1));
					}
				}
				else if (iIsInPlane == 4)
				{
					if (m_vSpeed.z < 0)
					{
						m_vSpeed = Vector3.Scale(m_vSpeed, new Vector3(1, 1, -1));
					}
				}
				if (m_fFlyingTime <= 0)
				{
					m_iCurrentStatus = 2;
				}
			}
			else if (m_iCurrentStatus == 2)
			{
				// Once the flying time is spent, bounces stop; the first tick outside the limits
				// starts a 5 second timer, then Gone.
				if (m_fMoveAwayTime > 0)
				{
					m_fMoveAwayTime -= fDeltaTime;
					if (m_fMoveAwayTime <= 0)
					{
						Gone();
					}
				}
				else
				{
					int iIsInPlane = IsInPlane();
					if (iIsInPlane != 0)
					{
						m_fMoveAwayTime = 5;
					}
				}
			}
		}
		if(m_eItemState == EItemState.EIS_BeforeGone)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if (m_fBeforeGoneTime <= 0)
			{
				Gone();
			}
		}
		
	}
	
	public int IsInPlane()
	{
		// X limits are checked before Z, so at a corner only the X side is reported; e.g. with
		// limits (10, 8), position (12, 0, 9) returns 1.
		if (transform.position.x > ConstantValues.m_v2PlayerLimit.x) return 1;
		else if (transform.position.x < -ConstantValues.m_v2PlayerLimit.x) return 2;
		else if (transform.position.z > ConstantValues.m_v2PlayerLimit.y) return 3;
		else if (transform.position.z < -ConstantValues.m_v2PlayerLimit.y) return 4;
		else return 0;
	}
}
