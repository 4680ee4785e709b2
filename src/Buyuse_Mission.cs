/*
 * Skip-mission prop whose price follows the mission system: each price query copies
 * GetRefreshMissionCoin into the single price slot before the base returns it.
 */
using UnityEngine;

public class Buyuse_Mission : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_SkipMission;
        m_sSaveToken = "buyuse_mission";
        m_sName = "Mission Goggle";
        m_sDescription = "Get re-assigned to a new mission, allowing  you to skip the current mission. This goggle will self-destruct in five seconds, Good luck!";
		
		base.Initial();
		
        SetNumber(0);
        SetGrade(0);
		
        m_iPrices[0] = 0;
    }
	
	public override int GetPriceNow()
	{
		// Writing the slot also updates what CanBuy reads from m_iPrices[0].
		m_iPrices[0] = StaticInfo.m_pMission.GetRefreshMissionCoin();
		return base.GetPriceNow();
	}
	
	public override EPropUseResult Use ()
	{
		return EPropUseResult.EPUR_Done;
	}
}
