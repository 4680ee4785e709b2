/*
 * Base for equippable props applied to the player: Use requires the prop to be equipped with
 * stock, no active cooldown, and the player accepting EatProp. It then restarts the cooldown and
 * spends one.
 */
using UnityEngine;

public class EatPropBase : PropBase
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

		if( StaticInfo.m_pGame.m_pPlayer.EatProp (m_eType) )
		{
			m_fColdDown = m_fColdDownFull;
			
			SubNumber (1);
			return EPropUseResult.EPUR_Done;
		}
		return EPropUseResult.EPUR_Invalid;
    }
}
