/*
 * Base for props consumed on purchase: a successful Buy applies Use at once, and success or
 * failure both leave the stored count and grade at zero.
 */
using UnityEngine;

public class BuyUsePropBase : PropBase
{
    public override void Initial()
    {
        m_bEquipInRight = false;
        m_iMaxGrade = 1;
		
		base.Initial();
    }

    public override bool Buy(int iCost, EPriceUnit eUnit)
    {
        if (base.Buy(iCost, eUnit))
        {
            Use();
            SetNumber(0);
            SetGrade(0);
            return true;
        }
        else
        {
            SetNumber(0);
            SetGrade(0);
            return false;
        }
    }
};
