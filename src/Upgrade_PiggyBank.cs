/*
 * Sets up the piggy bank upgrade's nine coin-bonus grades and prices. Buying needs the piggy bank
 * collection unlocked, and each purchase check also refreshes the description and reports an
 * achievement once at the top grade.
 */
using UnityEngine;

/// <summary>
/// 存钱罐，加钱用
/// </summary>
public class Upgrade_PiggyBank : UpgradePropBase
{
    public static bool m_bGameCenterRickManSend = false;
        
    public override void Initial()
    {
        m_eType = EPropType.EIPT_UpgradePiggyBank;

        m_sSaveToken = "upgrade_piggybank";

        m_iMaxGrade = 9;

        m_sName = "Piggy Bank";
        
        base.Initial();

        m_iValues = new int[m_iMaxGrade];

        m_iValues[0] = 10;
        m_iValues[1] = 20;
        m_iValues[2] = 30;
        m_iValues[3] = 50;
        m_iValues[4] = 70;
        m_iValues[5] = 80;
        m_iValues[6] =  100;
        m_iValues[7] =  150;
        m_iValues[8] =  200;

        // Shows the bonus at the current grade's index, clamped: grade 4 shows 70%, and grade 9
        // uses index 8 for 200%.
        m_sDescription = "Increase the amount of coins you will get in each game by " + m_iValues[GetGrade() >= m_iMaxGrade ? m_iMaxGrade - 1 : GetGrade()] + "%.";

        m_iPrices[0] = 2000;
        m_iPrices[1] = 3000;
        m_iPrices[2] = 5000;
        m_iPrices[3] = 10000;
        m_iPrices[4] = 25000;
        m_iPrices[5] = 50000;
        m_iPrices[6] = 75000;
        m_iPrices[7] = 100000;
        m_iPrices[8] = 200000;
    }

    public override bool CanBuy()            //是否可被购买
    {
        // A locked collection returns early, skipping the base check, the achievement and the
        // description refresh.
        if (!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank))
        {
            return false;
        }

        bool b = base.CanBuy();

        // This runs on each unlocked check, not only after buying; the static flag allows one
        // report.
        if (GetGrade() == m_iMaxGrade && !m_bGameCenterRickManSend)
        {
            StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_rich_man);
            m_bGameCenterRickManSend = true;
        }

        m_sDescription = "Increase the amount of coins you will get in each game by " + m_iValues[GetGrade() >= m_iMaxGrade ? m_iMaxGrade - 1 : GetGrade()] + "%.";
        return b;
    }
}
