/*
 * Fire bomb: the shared launched-prop behaviour, typed EIT_Bomb_Fire. It hits planes, plane groups
 * and airships but not rockets, and uses the fire clip.
 */
using UnityEngine;

public class ItemPropLaunch_Fire : ItemPropLaucnBase
{
	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_Bomb_Fire;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents (pOwner);
		
		m_eItemType = EItemType.EIT_Bomb_Fire;
		m_bHitPlane = true;
		m_bHitRocket = false;
		m_bHitAirship = true;
		
		
		m_eClip = EBombClip.EBC_Fire;
	}
}
