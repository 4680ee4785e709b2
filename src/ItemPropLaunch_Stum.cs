/*
 * Stun bomb: the shared launched-prop behaviour, typed EIT_Bomb_Stum, with every pool item hit
 * flag off and the EBC_Stun sound clip.
 */
using UnityEngine;

public class ItemPropLaunch_Stum : ItemPropLaucnBase
{
	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_Bomb_Stum;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents (pOwner);
		
		m_eItemType = EItemType.EIT_Bomb_Stum;
		m_bHitPlane = false;
		m_bHitRocket = false;
		m_bHitAirship = false;
		
		m_eClip = EBombClip.EBC_Stun;
	}
}
