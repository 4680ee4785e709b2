/*
 * Star-priced pack that, once bought through the buy-use base, puts its contents straight into
 * other props' stock in the shared prop manager table.
 */
using UnityEngine;

public class Buyuse_BigCase : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_BigCase;
        m_sSaveToken = "buyuse_bigcase";
        m_sName = "Elite Field Pack";
        m_sDescription = "Bird of Paradise X 10; Force Shield X 10; All types of Grenades X 50";
		
		// Runs after type and save token are set, because the base sizes the price array and loads
		// saved values keyed by the token. The resets below then discard any loaded count or
		// grade.
		base.Initial();
		
        SetNumber(0);
        SetGrade(0);
		
        m_iPrices[0] = 60;
    }

	public override EPropUseResult Use ()
	{
		// Grants 10 Bird of Paradise and 10 Force Shield. The grenade grant below is 50 for each
		// of six types, or 100 each once the ECT_BombFire collection is unlocked.
		StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_ParidiseBird].AddNumber (10);
		StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SupperNature].AddNumber (10);
		if( StaticInfo.m_pCollect.IsUnlocked (ECollectionType.ECT_BombFire) )
		{
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].AddNumber (100);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].AddNumber (100);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].AddNumber (100);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].AddNumber (100);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].AddNumber (100);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].AddNumber (100);
		}
		else
		{
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].AddNumber (50);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].AddNumber (50);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].AddNumber (50);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].AddNumber (50);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].AddNumber (50);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].AddNumber (50);
		}

		return EPropUseResult.EPUR_Done;
	}
	public override EPriceUnit GetPriceUnit ()
	{
		return EPriceUnit.EPU_Star;
	}
}
