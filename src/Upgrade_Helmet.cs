/*
 * Sets up the helmet upgrade's ten grades of survival chance and their prices, and keeps the
 * description on the chance of the next grade; buying the top grade reports an achievement once.
 */
using UnityEngine;

public class Upgrade_Helmet : UpgradePropBase
{
    public static bool m_bGameCenterTomorrowSend = false;

	public override void Initial()
	{
        m_eType = EPropType.EIPT_UpgradeHelmet;

        m_sSaveToken = "upgrade_helmet";

        m_iMaxGrade = 10;

        m_sName = "Helmet";
        
		base.Initial();

		m_iValues      = new int[m_iMaxGrade];
		m_iValues[0]    = 5;
        m_iValues[1]    = 10;
        m_iValues[2]    = 15;
        m_iValues[3]    = 20;
        m_iValues[4]    = 25;
        m_iValues[5]    = 30;
        m_iValues[6]    = 35;
        m_iValues[7]    = 40;
        m_iValues[8]    = 45;
        m_iValues[9]    = 50;

        // The grade itself indexes the value, so the text shows the grade about to be bought:
        // grade 0 shows 5%, grade 3 shows 20%, and grade 10 is clamped to index 9 for 50%.
        m_sDescription = "" + m_iValues[GetGrade() >= m_iMaxGrade ? m_iMaxGrade - 1 : GetGrade()] + "% chance to survive from V9 Rocket or HE-113 Fighter impacts that would otherwise kill you.";

        m_iPrices[0] = 1000;
        m_iPrices[1] = 2000;
        m_iPrices[2] = 3000;
        m_iPrices[3] = 5000;
        m_iPrices[4] = 10000;
        m_iPrices[5] = 15000;
        m_iPrices[6] = 30000;
        m_iPrices[7] = 50000;
        m_iPrices[8] = 100000;
        m_iPrices[9] = 200000;
	}

	public override bool Buy(int iCost, EPriceUnit eUnit)
	{
        bool b = base.Buy(iCost, eUnit);

        // Reported only once, guarded by the static flag.
        if (GetGrade() == m_iMaxGrade && !m_bGameCenterTomorrowSend)
        {
            StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_tomorrow_never_dies);
            m_bGameCenterTomorrowSend = true;
        }

        // Rebuilt after the purchase so the text follows the new grade.
        m_sDescription = "" + m_iValues[GetGrade() >= m_iMaxGrade ? m_iMaxGrade - 1 : GetGrade()] + "% chance to survive from V9 Rocket or HE-113 Fighter impacts that would otherwise kill youu.";
        return b;
	}
}
