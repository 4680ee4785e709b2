/*
 * Stun grenade on the slow throw at the opponent, with a cooldown of 6 and a price of 100 coins;
 * it reuses the base trajectory with its item type set to EIT_Bomb_Stum. A count of 20 replaces
 * the saved one when ODataManager.m_iLaunchTimes is 1.
 */
using UnityEngine;

public class ItemProp_Stum : ItemPropBase
{
    public override void Initial()
    {
        m_bEquipInRight = true;
        m_eType = EPropType.EIPT_Grenede_Stum;
        m_fColdDownFull = 6.0f;
        m_fPowerCost = 10.0f;
		m_sSaveToken = "grenede_stum";
		m_bSlowBomb = true;
        m_sName = "Stun Grenade";
        m_sDescription = "Stun target caught within explosion radius for a few seconds.";
		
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
		info.m_eType = ItemBase.EItemType.EIT_Bomb_Stum;
		return info;
	}
};
