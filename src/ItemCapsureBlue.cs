/*
 * Sets up a blue capsule as an edible item, with its item type, spin axis, explosion offset and
 * the owner's shared blue-capsule emitter.
 */
using UnityEngine;

public class ItemCapsureBlue : ItemEatable      
{
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		
		m_eItemType = ItemBase.EItemType.EIT_CapsureBlue;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		
		m_vRotAxe = new Vector3(360.0f, 0.0f, 0.0f);
		m_vExplodePos = new Vector3(0.0f, -0.5784645f, 0.0f);
		m_pExplode = pOwner.m_pBlueCapsureEmit;
	}
	
	public override void Launch(APlayer pLauncher)
	{
		// This passes null instead of pLauncher, so the base launch never receives the launcher.
		base.Launch(null); 
			
		if(null != m_pMeshObj)
		{
			m_pMeshObj.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
		}
	}
	
	public override string GetNamePrefix()
	{
		return "capsureblue";
	}	
}
