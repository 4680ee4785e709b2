/*
 * A first-aid eatable that turns a quarter turn per second about Y. It uses the game manager's
 * first-aid explode emitter at a small upward offset and launches with no launcher and a reset
 * mesh rotation.
 */
using UnityEngine;

public class ItemEatableFirstaid : ItemEatable
{
	public ItemEatableFirstaid()
	{
	}
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_EatableFirstaid;
	}
	public override void FixComponents( OGameManager pOwner )
	{
		base.FixComponents(pOwner);
		m_vRotAxe = new Vector3(0, 90, 0);
		m_vExplodePos = new Vector3(0, 0.04350281f, 0);
		m_pExplode = pOwner.m_pFirstaidExplode;
	}
	public override void Launch( APlayer pLauncher )
	{
		base.Launch(null);
		if (null != m_pMeshObj)
		{
			m_pMeshObj.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
	}
	public override string GetNamePrefix()
	{
			return "eatablefirstaid";
	}
}
