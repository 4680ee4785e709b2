/*
 * Incendiary grenade using the default quick throw ahead of the player, with a cooldown of 6 and a
 * price of 100 coins. When ODataManager.m_iLaunchTimes is 1, it starts with 20 in equip slot 0,
 * overriding saved values.
 */
using UnityEngine;

public class ItemProp_Fire : ItemPropBase
{
    public override void Initial()
    {
        m_bEquipInRight = true;
        m_eType = EPropType.EIPT_Grenede_Fire;
        m_fColdDownFull = 6.0f;
        m_fPowerCost = 20.0f;
		m_sSaveToken = "grenede_fire";
        m_sName = "Incendiary Grenade";
        m_sDescription = "Destroy all mechanical enemies in a large area.";
		
		base.Initial();
		
		SetGrade (0);
		
		m_iPrices[0] = 100;

		if( ODataManager.m_iLaunchTimes == 1 )
		{
			SetNumber (20);
			m_iEquiptedGird = 0;
		}
    }
	public override SBulletInfo GenerateBulletInfo ()
	{
		SBulletInfo	info = base.GenerateBulletInfo ();
		info.m_eType = ItemBase.EItemType.EIT_Bomb_Fire;
		return info;
	}
};
