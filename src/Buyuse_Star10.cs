/*
 * Coin pack priced at 10 stars: its Use, run by the buy-use base after a successful purchase, adds
 * 5000 to m_iTotalCoin and again through AddCoin.
 */
using UnityEngine;

public class Buyuse_Star10 : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_Star10;

		base.Initial();

        SetNumber(0);
        SetGrade(0);
        m_iPrices[0] = 10;
		m_iMaxGrade = 1;
    }

	public override EPropUseResult Use ()
	{
		ODataManager.m_iTotalCoin += 5000;
		ODataManager.AddCoin ( 5000 );
		
		return EPropUseResult.EPUR_Done;
	}
	public override EPriceUnit GetPriceUnit ()
	{
		return EPriceUnit.EPU_Star;
	}
}
