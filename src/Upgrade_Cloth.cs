/*
 * Ten-grade vest upgrade bought with coins: each grade has a percentage and a price, and the
 * description shows the percentage for the current grade, capped at the last entry.
 */
using UnityEngine;

public class Upgrade_Cloth : UpgradePropBase
{
	public static bool			m_bGameCenterIronManSend = false;
	
	public override void Initial()
	{
		m_eType = EPropType.EIPT_UpgradeCloth;
        m_sSaveToken = "upgrade_cloth";

        m_iMaxGrade = 10;

		m_sName = "Bulletproof Vest";

        base.Initial ();
        m_iValues = new int[m_iMaxGrade];
		
		m_iValues[0] = 10;
		m_iValues[1] = 15;
		m_iValues[2] = 20;
		m_iValues[3] = 25;
		m_iValues[4] = 30;
		m_iValues[5] = 35;
		m_iValues[6] = 40;
		m_iValues[7] = 45;
		m_iValues[8] = 50;
		m_iValues[9] = 60;

		// Built after base.Initial so that the loaded grade is known. Grade 10 clamps to index 9,
		// giving 60%.
		m_sDescription = "The duration of all harmful effects used against you is reduced by " 
			+ m_iValues[GetGrade () >= m_iMaxGrade?m_iMaxGrade - 1:GetGrade ()].ToString()
			+ "%.";

		m_iPrices[0] = 1000;
		m_iPrices[1] = 2000;
		m_iPrices[2] = 3000;
		m_iPrices[3] = 5000;
		m_iPrices[4] = 10000;
		m_iPrices[5] = 15000;
		m_iPrices[6] = 20000;
		m_iPrices[7] = 30000;
		m_iPrices[8] = 40000;
		m_iPrices[9] = 50000;
    }
	
    public override bool Buy(int iCost, EPriceUnit eUnit)
    {
        bool res = base.Buy (iCost, eUnit);
		// The static flag limits the achievement report to once while it stays set.
		if( GetGrade () == m_iMaxGrade && !m_bGameCenterIronManSend )
		{
			StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_iron_man );
			m_bGameCenterIronManSend = true;
		}
		// Rebuilt after the purchase so the text follows the new grade.
		m_sDescription = "The duration of all harmful effects used against you is reduced by " 
			+ m_iValues[GetGrade () >= m_iMaxGrade?m_iMaxGrade - 1:GetGrade ()].ToString()
			+ "%.";
		return res;
	}
}
