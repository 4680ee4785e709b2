/*
 * Coin pack priced at 100 stars: its Use, run by the buy-use base after a successful purchase,
 * adds 50000 to m_iTotalCoin and through AddCoin.
 */
using UnityEngine;

public class Buyuse_Star100 : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_Star100;
		base.Initial();

        SetNumber(0);
        SetGrade(0);
        m_iPrices[0] = 100;
		m_iMaxGrade = 1;
    }

	public override EPropUseResult Use ()
	{
		ODataManager.m_iTotalCoin += 50000;
		ODataManager.AddCoin ( 50000 );
		return EPropUseResult.EPUR_Done;
	}
	public override EPriceUnit GetPriceUnit ()
	{
		return EPriceUnit.EPU_Star;
	}
}
