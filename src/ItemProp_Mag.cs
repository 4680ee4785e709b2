/*
 * Magnet grenade using the slow throw at an active opponent, with a cooldown of 12 and a price of
 * 200 coins. Unlike the other grenades, it gets no starting stock and keeps its saved count.
 */
using UnityEngine;

public class ItemProp_Mag : ItemPropBase
{	
	public override void Initial ()
	{
		m_bEquipInRight = true;
		m_eType = EPropType.EIPT_Magnet;
		m_fColdDownFull = 12.0f;
		m_fPowerCost = 10.0f;
		m_sSaveToken = "grenede_magnet";
		m_bSlowBomb = true;
		m_sName = "Big Magnet";
		m_sDescription = "Attracting all incoming fire for a few seconds.";
			
		base.Initial ();
			
		SetGrade (0);
			
		m_iPrices[0] = 200;
	}
	
	public override SBulletInfo GenerateBulletInfo ()
	{
		SBulletInfo info = base.GenerateBulletInfo ();
		info.m_eType = ItemBase.EItemType.EIT_Bomb_Mag;
		return info;
	}
};
