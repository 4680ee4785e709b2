/*
 * Ice bomb: the shared launched-prop behaviour, typed EIT_Bomb_Ice. It hits rockets, planes and
 * airships, and its plane hits feed the ice achievement check.
 */
using UnityEngine;

public class ItemPropLaunch_Ice : ItemPropLaucnBase
{
	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_Bomb_Ice;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		
		m_eItemType = EItemType.EIT_Bomb_Ice;
		m_bHitPlane = true;
		m_bHitRocket = true;
		m_bHitAirship = true;
		
		m_eClip = EBombClip.EBC_Ice;
	}
}
