/*
 * Gas grenade using the slow throw, so GenerateBulletInfo yields an invalid trajectory when no
 * opponent is active. It has a cooldown of 6, costs 100 coins, and gets 20 in stock when
 * ODataManager.m_iLaunchTimes is 1.
 */
using UnityEngine;

public class ItemProp_Poison : ItemPropBase
{
    public override void Initial()
    {
        m_bEquipInRight = true;
        m_eType = EPropType.EIPT_Grenede_Poison;
        m_fColdDownFull = 6.0f;
        m_fPowerCost = 10.0f;
		m_sSaveToken = "grenede_poison";
		m_bSlowBomb = true;
        m_sName = "Gas Grenade";
        m_sDescription = "Poison an opponent with deadly noxious gas.";
		
		base.Initial();
		
		SetGrade (0);
		
		m_iPrices[0] = 100;

		if( ODataManager.m_iLaunchTimes == 1 )
		{
			SetNumber (20);
		}
    }
	public override SBulletInfo GenerateBulletInfo ()
	{
		SBulletInfo	info = base.GenerateBulletInfo ();
		info.m_eType = ItemBase.EItemType.EIT_Bomb_Poison;
		return info;
	}
};
