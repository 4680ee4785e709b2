/*
 * Star-priced pack consumed at purchase: its Use credits fixed amounts to other props in the
 * shared prop manager table instead of keeping any count itself.
 */
using UnityEngine;

public class Buyuse_SmallCase : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_SmallCase;
        m_sSaveToken = "buyuse_smallcase";
        m_sName = "Veteran Field Pack";
        m_sDescription = "Bird of Paradise X 2; Force Shieldr X 5; All types of Grenades X 20";
		
		// The fields above must be set first, since the base sizes the price array and loads saved
		// data by save token. The resets that follow clear the loaded count and grade.
		base.Initial();

        SetNumber(0);
        SetGrade(0);
		
        // The price of 12 is in stars, per GetPriceUnit below.
        m_iPrices[0] = 12;
    }

	public override EPropUseResult Use ()
	{
		// Grants 2 Bird of Paradise and 5 Force Shield, then 20 of each of the six grenade types,
		// or 40 each once the ECT_BombFire collection is unlocked.
		StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_ParidiseBird].AddNumber (2);
		StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SupperNature].AddNumber (5);
		if( StaticInfo.m_pCollect.IsUnlocked (ECollectionType.ECT_BombFire) )
		{
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].AddNumber (40);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].AddNumber (40);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].AddNumber (40);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].AddNumber (40);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].AddNumber (40);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].AddNumber (40);
		}
		else
		{
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].AddNumber (20);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].AddNumber (20);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].AddNumber (20);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].AddNumber (20);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].AddNumber (20);
			StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].AddNumber (20);
		}

		return EPropUseResult.EPUR_Done;
	}
    public override EPriceUnit GetPriceUnit()
    {
        return EPriceUnit.EPU_Star;
    }
}
