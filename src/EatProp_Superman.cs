/*
 * Force Shield consumable with a cooldown of 12, priced at one star. When
 * ODataManager.m_iLaunchTimes is 1, the loaded count is replaced with a starting stock of 2.
 */
using UnityEngine;

public class EatProp_Superman : EatPropBase
{
    public override void Initial()
    {
        m_bEquipInRight = true;
		m_eType = EPropType.EIPT_SupperNature;
		m_fColdDownFull = 12.0f;
		m_fPowerCost = 0.0f;
		m_sSaveToken = "powerup_suppernature";
        m_sName = "Force Shield";
        m_sDescription = "Activates an elector-magnetic shield protecting from damage for a few seconds.";
		
		base.Initial();
		
		SetGrade (0);
		
		m_iPrices[0] = 1;

		if( ODataManager.m_iLaunchTimes == 1 )
		{
			SetNumber (2);
		}
	}
		
    public override EPriceUnit GetPriceUnit()
    {
        return EPriceUnit.EPU_Star;
    }
};
