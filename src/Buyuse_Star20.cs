/*
 * Coin pack costing 20 stars: a successful purchase runs Use, which adds 10000 both to
 * m_iTotalCoin and through AddCoin.
 */
using UnityEngine;

public class Buyuse_Star20 : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_Star20;
		
		base.Initial();

        SetNumber(0);
        SetGrade(0);
        m_iPrices[0] = 20;
		m_iMaxGrade = 1;
    }

	public override EPropUseResult Use ()
	{
		ODataManager.m_iTotalCoin += 10000;
		ODataManager.AddCoin ( 10000 );
		
		return EPropUseResult.EPUR_Done;
	}
	public override EPriceUnit GetPriceUnit ()
	{
		return EPriceUnit.EPU_Star;
	}
}
