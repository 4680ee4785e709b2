/*
 * Coin pack costing 5 stars: a successful purchase runs Use, which adds 1500 both to m_iTotalCoin
 * and through AddCoin.
 */
using UnityEngine;

public class Buyuse_Star5 : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_Star5;
		
		base.Initial();

        SetNumber(0);
        SetGrade(0);
        m_iPrices[0] = 5;
		m_iMaxGrade = 1;
    }

	public override EPropUseResult Use ()
	{
		ODataManager.m_iTotalCoin += 1500;
		ODataManager.AddCoin ( 1500 );
		
		return EPropUseResult.EPUR_Done;
	}
	public override EPriceUnit GetPriceUnit ()
	{
		return EPriceUnit.EPU_Star;
	}
}
