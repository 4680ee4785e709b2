/*
 * Flash bomb: hits planes, plane groups and airships but not rockets, and uses the flash clip.
 * After the normal blast it flashes the camera when the local player launched it.
 */
using UnityEngine;

public class ItemPropLaunch_Flash : ItemPropLaucnBase
{
	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_Bomb_Flash;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		
		m_eItemType = EItemType.EIT_Bomb_Flash;
		m_bHitPlane = true;
		m_bHitRocket = false;
		m_bHitAirship = true;
		
		
		m_eClip = EBombClip.EBC_Flash;
	}
	
	public override void Explode ()
	{
		base.Explode();
		if(m_pLauncher == StaticInfo.m_pGame.m_pPlayer)
		{
			StaticInfo.m_pCamera.FlashCamera();
		}
	}
}
