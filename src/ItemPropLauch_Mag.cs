/*
 * Magnet bomb: the shared launched-prop behaviour, typed EIT_Bomb_Mag, with every item-pool hit
 * flag off.
 */
using UnityEngine;

public class ItemPropLauch_Mag : ItemPropLaucnBase
{
	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_Bomb_Mag;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents (pOwner);
		
		m_bHitPlane = false;
		m_bHitRocket = false;
		m_bHitAirship = false;
	}
}
