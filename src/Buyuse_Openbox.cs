/*
 * Supply crate bought with coins at 500, the default price unit; like the other buy-use props, it
 * resets count and grade after loading saved data.
 */
using UnityEngine;

public class Buyuse_Openbox : BuyUsePropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_eType = EPropType.EIPT_LuckBox;
        m_sSaveToken = "buyuse_openbox";
        m_sName = "Supply Crate";
        m_sDescription = "Supply crate containing random military supplies.";
		
		base.Initial();
		
        SetNumber(0);
        SetGrade(0);
		
        m_iPrices[0] = 500;
    }
	
	public override EPropUseResult Use ()
	{
		return EPropUseResult.EPUR_Done;
	}
};
