using UnityEngine;

public class ItemSuperPower : ItemEatable            
{
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_ItemSuperPower;
	}

	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		
		m_vRotAxe = new Vector3(0.0f, 90.0f, 0.0f);
		m_vExplodePos = new Vector3(0.0f, -0.5784645f, 0.0f);
		m_pExplode = pOwner.m_pBlueCapsureEmit;
	}
	
	public override void Launch(APlayer pLauncher)
	{
		// Launched with null like the blue capsule, so no player counts as the launcher.
		base.Launch(null);
		
		if(null != m_pMeshObj)
		{
			m_pMeshObj.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
		}
	}	
	
	public override string GetNamePrefix()
	{
		return "superpower";
	}	
}
