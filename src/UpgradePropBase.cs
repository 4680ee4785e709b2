/*
 * Base for leveled props, adding a per-grade value table m_iValues.
 */
using UnityEngine;

public class UpgradePropBase : PropBase
{
	public int[]	m_iValues;
	
    public override void Initial()
    {
        m_bEquipInRight = false;
		base.Initial ();
    }
}
