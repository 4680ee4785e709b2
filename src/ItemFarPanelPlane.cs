/*
 * A formation of planes that flies a quarter ellipse far below the level height and then removes
 * itself; its m_bCheckPlayer is off. SetParams stores the path once and works out the ellipse
 * center and radii. Launch scatters three British and four German child planes at random, spaced
 * local positions. OnTick places the formation on the arc, faces it along its motion, turns each
 * plane with it, and calls Gone once the flight time is reached.
 */
using UnityEngine;
using System;
public class ItemFarPanelPlane : ItemBullet
{
	protected Vector3 m_vCenter = new Vector3(0, 0, 0);
	protected float m_fFullFlyTime;
	protected float m_fXRate = 1;
	protected float m_fZRate = 1;
	public Renderer[] m_pMesh;
	public GameObject[] m_pBritishPlanes;
	public GameObject[] m_pGermanPlanes;
	public ParticleEmitter[] m_pGermanMesh;
	public ItemFarPanelPlane()
	{
	}
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_FarPanelPlane;
		m_pMesh = gameObject.GetComponentsInChildren<Renderer>();
		m_pGermanMesh = gameObject.GetComponentsInChildren<ParticleEmitter>();
		m_pBritishPlanes = new GameObject[3];
		m_pBritishPlanes[0] = GameObject.Find(this.name + "/BritishPlane1");
		m_pBritishPlanes[1] = GameObject.Find(this.name + "/BritishPlane2");
		m_pBritishPlanes[2] = GameObject.Find(this.name + "/BritishPlane3");
		m_pGermanPlanes = new GameObject[4];
		m_pGermanPlanes[0] = GameObject.Find(this.name + "/GermanPlane1");
		m_pGermanPlanes[1] = GameObject.Find(this.name + "/GermanPlane2");
		m_pGermanPlanes[2] = GameObject.Find(this.name + "/GermanPlane3");
		m_pGermanPlanes[3] = GameObject.Find(this.name + "/GermanPlane4");
	}
	public override void FixComponents( OGameManager pOwner )
	{
		base.FixComponents(pOwner);
		foreach (Renderer mesh in m_pMesh)
		{
			mesh.enabled = true;
		}
		m_bCheckPlayer = false;
		m_bAttackable = false;
		m_fRadius = 8;
	}
	public override void SetParams( Vector3 vStartPos,  Vector3 vEndPos,  float fFlyingTime )
	{
		if (m_bHasParams)
		{
			return;
		}
		m_vStartPos = vStartPos;
		m_vEndPos = vEndPos;
		m_fFlyingTime = fFlyingTime;
		m_bHasParams = true;
		this.transform.position = vStartPos;
		// At fraction r the position is center + (XRate·cos(r·pi/2), level Y - 200,
		// ZRate·sin(r·pi/2)). So r=0 gives the start x and z, and r=1 gives the end x and z. Start
		// (100,·,0) and end (0,·,50) give center (0,0,0), and r=0.5 gives about (70.7, ·, 35.4).
		// The heights of start and end are not used.
		m_vCenter = new Vector3(m_vEndPos.x, 0, m_vStartPos.z);
		m_fXRate = m_vStartPos.x - m_vEndPos.x;
		m_fZRate = m_vEndPos.z - m_vStartPos.z;
	}
	public override void Gone()
	{
		base.Gone();
		foreach (Renderer mesh in m_pMesh)
		{
			mesh.enabled = false;
		}
	}

	public override void  Launch(APlayer pPlayer)
	{
		base.Launch(pPlayer);
		foreach (Renderer mesh in m_pMesh)
		{
			mesh.enabled = true;
		}
		int i = 0;
		foreach (GameObject obj in m_pBritishPlanes)
		{
			// British planes go in the +z part of the local box: z 25 to 75, x ±30, y ±10. A
			// position is drawn again until its squared distance to every earlier plane is at
			// least 80, about 8.9 units. The loop ends only when a draw fits.
			obj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-30.0f, 30.0f), UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-25.0f, 25.0f) + 50.0f);
			bool bSame = false;
			for (int j = 0; j < i; ++j)
			{
				if ((obj.transform.localPosition - m_pBritishPlanes[j].transform.localPosition).sqrMagnitude < 80.0f)
				{
					bSame = true;
					break;
				}
			}
			while (bSame)
			{
				obj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-30.0f, 30.0f), UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-25.0f, 25.0f) + 50.0f);
				bSame = false;
				for (int j = 0; j < i; ++j)
				{
					if ((obj.transform.localPosition - m_pBritishPlanes[j].transform.localPosition).sqrMagnitude < 80.0f)
					{
						bSame = true;
						break;
					}
				}
			}
			++i;
		}

		i = 0;
		foreach (GameObject obj in m_pGermanPlanes)
		{
			// German planes use z -75 to -25 and x ±40, so the two groups are always at least 50
			// apart in z. Each needs a squared spacing of at least 100, which is 10 units.
			obj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-40.0f, 40.0f), UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-25.0f, 25.0f) - 50.0f);
            bool bSame = false;
            for (int j = 0; j < i; ++j)
            {
                if ((obj.transform.localPosition - m_pGermanPlanes[j].transform.localPosition).sqrMagnitude < 100.0f)
                {
                    bSame = true;
                    break;
                }
            }
            while (bSame)
            {
                obj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-40.0f, 40.0f), UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-25.0f, 25.0f) - 50.0f);
                bSame = false;
                for (int j = 0; j < i; ++j)
                {
                    if ((obj.transform.localPosition - m_pGermanPlanes[j].transform.localPosition).sqrMagnitude < 100.0f)
                    {
                        bSame = true;
                        break;
                    }
                }
            }
            ++i;
		}
	}
	public override string GetNamePrefix()
	{
			return "FarPanelPlane";
	}

	public override void OnTick( float fDeltaTime )
	{
		m_bDerivedOnTick = true;
		base.OnTick(fDeltaTime);
		if (ItemBase.EItemState.EIS_Flying == m_eItemState)
		{
			float fBaseY = StaticInfo.m_pGame.GetLevelY();
			// The fraction is clamped, so ticks past the flight time stay at the end point until
			// Gone.
			float fR = Mathf.Clamp01(m_fLifeTime / m_fFlyingTime);
			Vector3 vOldPos = this.transform.position;
			this.transform.position = m_vCenter + new Vector3(m_fXRate * Mathf.Cos(fR * 0.5f * Mathf.PI), fBaseY - 200, m_fZRate * Mathf.Sin(fR * 0.5f * Mathf.PI));
			// The heading is the movement since the last tick. Each plane's up vector points
			// toward the center and upward, which tilts it into the turn.
			Vector3 vFlyingDir = this.transform.position - vOldPos;
			this.transform.LookAt(this.transform.position + vFlyingDir, Vector3.up);
			foreach (GameObject item in m_pBritishPlanes)
			{
				item.transform.LookAt(item.transform.position + vFlyingDir, m_vCenter - item.transform.position + Vector3.up * 30);
			}
			foreach (GameObject item in m_pGermanPlanes)
			{
				item.transform.LookAt(item.transform.position + vFlyingDir, m_vCenter - item.transform.position + Vector3.up * 30);
			}
		}
		if (m_fLifeTime >= m_fFlyingTime)
		{
			Gone();
		}
	}
}
