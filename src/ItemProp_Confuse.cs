/*
 * Concussion grenade using the slow throw, so it fires only while an opponent is active. It has a
 * cooldown of 6, costs 100 coins, and starts with a stock of 20 when ODataManager.m_iLaunchTimes
 * is 1.
 */
using UnityEngine;

public class ItemProp_Confuse : ItemPropBase
{
    public override void Initial()
    {
        m_bEquipInRight = true;
        m_eType = EPropType.EIPT_Grenede_Confuse;
        m_fColdDownFull = 6.0f;
        m_fPowerCost = 10.0f;
		m_sSaveToken = "grenede_confuse";
		m_bSlowBomb = true;
        m_sName = "Concussion Grenade";
        m_sDescription = "Causes opponent to become disoriented for a few seconds.";
		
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
		info.m_eType = ItemBase.EItemType.EIT_Bomb_Confuse;
		return info;
	}
};
