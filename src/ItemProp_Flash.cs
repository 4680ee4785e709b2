/*
 * Flash grenade thrown quickly ahead of the player, with a cooldown of 8 and a price of 100 coins.
 * When ODataManager.m_iLaunchTimes is 1, it gets 20 but slot -1, so IsEquiped is false and Use
 * refuses it.
 */
using UnityEngine;

public class ItemProp_Flash : ItemPropBase
{
    public override void Initial()
    {
        m_bEquipInRight = true;
        m_eType = EPropType.EIPT_Grenede_Flash;
        m_fColdDownFull = 8.0f;
        m_fPowerCost = 5.0f;
		m_sSaveToken = "grenede_flash";
        m_sName = "Flash Grenade";
        m_sDescription = "Blinds enemies for a few seconds.";
		
		base.Initial();
		
		SetGrade (0);
		
		m_iPrices[0] = 100;

		if( ODataManager.m_iLaunchTimes == 1 )
		{
			SetNumber (20);
			m_iEquiptedGird = -1;
		}
    }
	public override SBulletInfo GenerateBulletInfo ()
	{
		SBulletInfo	info = base.GenerateBulletInfo ();
		info.m_eType = ItemBase.EItemType.EIT_Bomb_Flash;
		return info;
	}
};
