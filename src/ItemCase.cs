/*
 * A case pickup that lets only one case fly at a time, using the game-wide m_bCaseSpawned flag.
 * Launch either flies it as an eatable and sets the flag, or, if that flag, m_bLuckBoxEat or
 * m_bNativeDeul is set, marks it m_bShouldGo. A case marked that way gets no flight path from
 * SetParams, is placed at a fixed point and is removed on its next OnTick. Gone clears the flag.
 */
using UnityEngine;
public class ItemCase : ItemEatable
{
	protected bool m_bShouldGo = false;
	public ItemCase()
	{
	}
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_Case;
	}
	public override void FixComponents( OGameManager pOwner )
	{
		base.FixComponents(pOwner);
		m_vRotAxe = new Vector3(0, 90, 0);
		m_vExplodePos = new Vector3(0, -0.5784645f, 0);
		m_pExplode = pOwner.m_pCaseExplode;
	}
	public override void Launch( APlayer pLauncher )
	{
		if (StaticInfo.m_pGame.m_bLuckBoxEat || StaticInfo.m_pGame.m_bCaseSpawned || StaticInfo.m_pGame.m_bNativeDeul)
		{
			m_bShouldGo = true;
		}
		else
		{
			base.Launch(null);
			StaticInfo.m_pGame.m_bCaseSpawned = true;
			if (null != m_pMeshObj)
			{
				m_pMeshObj.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
		}
	}
	public override void SetParams( Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime )
	{
		if (m_bShouldGo)
		{
			this.transform.position = new Vector3(0, 2500,100);
		}
		else
		{
			base.SetParams(vStartPos, vEndPos, fFlyingTime);
		}
	}
	public override void OnTick( float fDeltaTime )
	{
		if (m_bShouldGo)
		{
			Gone();
		}
		else
		{
			base.OnTick(fDeltaTime);
		}
	}
	public override void Gone()
	{
		base.Gone();
		if (null != StaticInfo.m_pGame)
		{
			// While a luck box counts as eaten, the flag stays set, so any case launched in that
			// time is still dismissed.
			if (!StaticInfo.m_pGame.m_bLuckBoxEat)
			{
				StaticInfo.m_pGame.m_bCaseSpawned = false;
			}
		}
	}
	public override string GetNamePrefix()
	{
			return "case";
	}
}
