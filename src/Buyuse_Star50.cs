/*
 * Coin pack priced at 50 stars: the buy-use base calls Use after payment, adding 25000 to
 * m_iTotalCoin and through AddCoin.
 */
using UnityEngine;

public class Buyuse_Star50 : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_Star50;

		base.Initial();

        SetNumber(0);
        SetGrade(0);
        m_iPrices[0] = 50;
		m_iMaxGrade = 1;
    }

	public override EPropUseResult Use ()
	{
		ODataManager.m_iTotalCoin += 25000;
		ODataManager.AddCoin ( 25000 );
		
		return EPropUseResult.EPUR_Done;
	}
	public override EPriceUnit GetPriceUnit ()
	{
		return EPriceUnit.EPU_Star;
	}
}
