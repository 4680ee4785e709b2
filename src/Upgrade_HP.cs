/*
 * Sets up the HP upgrade's six grades and prices. After setup and after each purchase, it
 * recomputes the player's full HP from the owned grade, and it reports an achievement once the top
 * grade is owned.
 */
using UnityEngine;

/// <summary>
/// 增加一颗心
/// </summary>
public class Upgrade_HP : UpgradePropBase 
{
    public static bool m_bGameCenterSteelSend = false;	
	public override void Initial()
	{
        m_eType = EPropType.EIPT_UpgradeHP;

        m_sSaveToken = "upgrade_hp";

        m_iMaxGrade = 6;  //0~6

        m_sName = "HP Booster";
        m_sDescription = "Permanently increase your maximum health point by one heart.";
		base.Initial();
		
		m_iValues      = new int[m_iMaxGrade];
		m_iValues[0] = 3;
        m_iValues[1] = 4;
        m_iValues[2] = 5;
        m_iValues[3] = 6;
        m_iValues[4] = 7;
        m_iValues[5] = 8;
		
		m_iPrices[0] = 2000;
        m_iPrices[1] = 10000;
        m_iPrices[2] = 20000;
        m_iPrices[3] = 50000;
        m_iPrices[4] = 100000;
        m_iPrices[5] = 200000;

        // Grade g reads the value at g-1, doubled: grade 2 gives 4 * 2 = 8, while grade 0 falls
        // back to 4.
        if(GetGrade() > 0)
            ConstantValues.m_iPlayerFullHP = m_iValues[GetGrade() - 1] * 2;
        else
            ConstantValues.m_iPlayerFullHP = 4;
	}

    public override bool Buy(int iCost, EPriceUnit eUnit)
    {
		// Full HP below is recomputed from the grade whether or not this purchase succeeded.
		bool b = base.Buy (iCost, eUnit);

        if (GetGrade() > 0)
                ConstantValues.m_iPlayerFullHP = m_iValues[GetGrade() - 1] * 2;
        else 
            ConstantValues.m_iPlayerFullHP = 4;

        // The static flag stops repeat reports after the first.
        if (!m_bGameCenterSteelSend && GetGrade() == m_iMaxGrade)
        {
            StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_strong_as_steel);
            m_bGameCenterSteelSend = true;
        }

        m_sDescription = "Permanently increase your maximum health by one heart.";
		return b;
	}
}
