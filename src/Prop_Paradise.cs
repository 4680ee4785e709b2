/*
 * Bird of Paradise is a single-grade prop priced at one star. When ODataManager.m_iLaunchTimes is
 * 1, the loaded count is replaced with 5.
 */
using UnityEngine;

public class Prop_Paradise : PropBase
{
    public override void Initial()
    {
        m_eType = EPropType.EIPT_ParidiseBird;
        m_sSaveToken = "paradise_bird";
        m_sName = "Bird of Paradise";
        m_sDescription = "Revives you instantly from death.";
		
		base.Initial();
		
		m_iPrices[0] = 1;
		if( ODataManager.m_iLaunchTimes == 1 )
		{
			SetNumber (5);
		}
    }
	
	public override EPriceUnit GetPriceUnit ()
	{
		return EPriceUnit.EPU_Star;
	}
}
