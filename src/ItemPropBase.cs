/*
 * Base for thrown grenade props: Use checks equipment, stock and cooldown, asks the overridable
 * GenerateBulletInfo for a trajectory, and fires it through the game. It then restarts the
 * cooldown and spends one. Subclasses set m_bSlowBomb to choose between a slow throw aimed at the
 * opponent and a quick throw ahead of the player. The two static helpers build the same
 * trajectories for either side without an instance.
 */
using UnityEngine;

public class ItemPropBase : PropBase
{
	protected bool		m_bSlowBomb;
	
	public override void Initial ()
	{
		m_bEquipInRight = true;
		m_iMaxGrade = 1;
		base.Initial ();
	}
	
	
    public override EPropUseResult Use()
    {
        if( !IsEquiped() || GetNumber () < 1 )
			return EPropUseResult.EPUR_Number;

		if( m_fColdDown > 0 )
			return EPropUseResult.EPUR_ColdDown;

		SBulletInfo	info = GenerateBulletInfo ();
		// An invalid trajectory returns before firing, so neither the cooldown nor the count
		// changes.
		if( !info.IsValid () )
			return EPropUseResult.EPUR_Invalid;
		
		StaticInfo.m_pGame.FireBullet (info);
			
		m_fColdDown = m_fColdDownFull;
			
		SubNumber (1);
		return EPropUseResult.EPUR_Done;
    }
	public virtual SBulletInfo GenerateBulletInfo()
	{
		SBulletInfo	info = new SBulletInfo (0);
		// A slow throw lands on the opponent's position, but only while an opponent exists and its
		// m_bGoGoGo is set. Otherwise the result is invalid and nothing is fired.
		if( m_bSlowBomb )
		{
			info.m_iLauncher = 1;
			info.m_vStart = StaticInfo.m_pGame.m_pPlayer.GetBombLaunchPos ();
			info.m_fFlyTime = ConstantValues.m_fBombTime;
			info.m_vEnd = StaticInfo.m_pGame.m_pPlayer.GetPosition ();
			if( null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo )
				info.m_vEnd = StaticInfo.m_pGame.m_pOpPlayer.GetPosition ();
			else
			{
				return SBulletInfo.invalid;
			}
		}
		else
		{
			info.m_iLauncher = 1;
			info.m_vStart = StaticInfo.m_pGame.m_pPlayer.GetBombLaunchPos ();
			info.m_fFlyTime = ConstantValues.m_fBombQuickTime;
		
			// The landing point is one camera-to-player offset past the player. For example,
			// camera (0,2,-5) and player (0,0,0) give an end of (0,-2,5).
			info.m_vEnd = StaticInfo.m_pGame.m_pPlayer.GetPosition () + 
	                      (StaticInfo.m_pGame.m_pPlayer.GetPosition () - StaticInfo.m_pCamera.m_pCameraObj.transform.position) 
	                      * 1.0f;
		}
		return info;
	}
	public static SBulletInfo GenerateBulletInfoAgainstOpPlayer( bool bSlowBomb )
	{
		SBulletInfo	info = new SBulletInfo (0);
		if( bSlowBomb )
		{
			info.m_iLauncher = 1;
			info.m_vStart = StaticInfo.m_pGame.m_pPlayer.GetBombLaunchPos ();
			info.m_fFlyTime = ConstantValues.m_fBombTime;
			info.m_vEnd = StaticInfo.m_pGame.m_pPlayer.GetPosition ();
			if( null != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo )
				info.m_vEnd = StaticInfo.m_pGame.m_pOpPlayer.GetPosition ();
			else
			{
				return SBulletInfo.invalid;
			}
		}
		else
		{
			info.m_iLauncher = 1;
			info.m_vStart = StaticInfo.m_pGame.m_pPlayer.GetBombLaunchPos ();
			info.m_fFlyTime = ConstantValues.m_fBombQuickTime;
		
			info.m_vEnd = StaticInfo.m_pGame.m_pPlayer.GetPosition () + 
	                      (StaticInfo.m_pGame.m_pPlayer.GetPosition () - StaticInfo.m_pCamera.m_pCameraObj.transform.position) 
	                      * 1.0f;
		}
		return info;
	}
	
	public static SBulletInfo GenerateBulletInfoAgainstPlayer( bool bSlowBomb )
	{
		SBulletInfo	info = new SBulletInfo (0);
		if( bSlowBomb )
		{
			// Launcher 2 with the opponent's launch point mirrors launcher 1 above, so these
			// trajectories run from the opponent toward the player.
			info.m_iLauncher = 2;
			info.m_vStart = StaticInfo.m_pGame.m_pOpPlayer.GetBombLaunchPos ();
			info.m_fFlyTime = ConstantValues.m_fBombTime;
			info.m_vEnd = StaticInfo.m_pGame.m_pPlayer.GetPosition ();
			if( null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo )
				info.m_vEnd = StaticInfo.m_pGame.m_pPlayer.GetPosition ();
			else
			{
				return SBulletInfo.invalid;
			}
		}
		else
		{
			info.m_iLauncher = 2;
			info.m_vStart = StaticInfo.m_pGame.m_pOpPlayer.GetBombLaunchPos ();
			info.m_fFlyTime = ConstantValues.m_fBombQuickTime;
		
			info.m_vEnd = StaticInfo.m_pGame.m_pOpPlayer.GetPosition () + 
	                      (StaticInfo.m_pGame.m_pOpPlayer.GetPosition () - StaticInfo.m_pCamera.m_pCameraObj.transform.position) 
	                      * 1.0f;
		}
		return info;
	}
}
