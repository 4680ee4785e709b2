/*
 * A cloud that fades in while moving in a straight line. Player checking is switched off,
 * NearPlayer does nothing and Explode is empty. Editor setup collects every child renderer and its
 * GameObject into parallel arrays. FixComponents hides them all, Launch shows one at random and
 * gives every child a new scale, and OnTick moves the cloud and raises the tint alpha.
 */
using UnityEngine;
using System;
public class ItemCloud : ItemBullet
{
	protected float m_fAlhpa;
	protected Vector3 m_vDisappearSpeed = new Vector3(0, 0, 0);
	public Renderer[] m_pMesh;
	public GameObject[] m_pObjects;
	public Vector3[] m_vLocalScale;
	public ItemCloud()
	{
	}
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_Cloud;
		m_pMesh = gameObject.GetComponentsInChildren<Renderer>();
		m_pObjects = new GameObject[m_pMesh.Length];
		m_vLocalScale = new Vector3[m_pMesh.Length];
		for (int i = 0; i < m_pMesh.Length; ++i)
		{
			m_pMesh[i].enabled = false;
			m_pObjects[i] = m_pMesh[i].gameObject;
		}
	}
	public override void FixComponents( OGameManager pOwner )
	{
		base.FixComponents(pOwner);
		for (int i = 0; i < m_pMesh.Length; ++i)
		{
			m_pMesh[i].enabled = false;
		}
		m_bCheckPlayer = false;
		m_bAttackable = false;
		m_fCheckHeightLow = 1f;
		m_fRadius = 8f;
	}
	public override void Launch( APlayer pLauncher )
	{
		base.Launch(pLauncher);
		m_fAlhpa = 0f;
		// Random.Range on ints excludes the upper bound, so any child index can be picked.
		m_pObjects[UnityEngine.Random.Range(0, m_pObjects.Length)].renderer.enabled = true;
		for (int i = 0; i < m_pObjects.Length; ++i)
		{
			m_vLocalScale[i] = UnityEngine.Random.Range(1f, 3.0f) * new Vector3(1, 1, 1);
			m_pObjects[i].transform.localScale = m_vLocalScale[i];
			m_pObjects[i].renderer.material.SetColor("_TintColor", new Color(0.9254902f, 0.9254902f, 0.9254902f, m_fAlhpa));
		}
	}
	public override void OnTick( float fDeltaTime )
	{
		m_bDerivedOnTick = true;
		base.OnTick(fDeltaTime);
		// Each tick adds the share dt/m_fFlyingTime of the start-to-end offset. With start
		// (0,0,0), end (100,0,0), a flying time of 10 and dt 0.1, the cloud moves 1 unit per tick,
		// and nothing here stops it at the end point.
		transform.position += (m_vEndPos - m_vStartPos) * fDeltaTime / m_fFlyingTime;
		if (ItemBase.EItemState.EIS_Flying == m_eItemState)
		{
			if (this.transform.position.y - StaticInfo.m_pGame.GetLevelY() > 30f)
			{
				Gone();
			}
			if (m_fAlhpa < 0.2509804f)
			{
				// Alpha rises 0.05 per second up to the cap, so a fade from 0 takes about 5
				// seconds. Every renderer is tinted, hidden ones included, so the visible one
				// always matches.
				m_fAlhpa += (fDeltaTime * 0.05f);
				m_fAlhpa = Mathf.Clamp(m_fAlhpa, 0, 0.2509804f);
				foreach (Renderer item in m_pMesh)
				{
					if (null != item)
					{
						item.material.SetColor("_TintColor", new Color(0.9254902f, 0.9254902f, 0.9254902f, m_fAlhpa));
					}
				}
			}
		}
	}
	public override void NearPlayer( APlayer pPlayer )
	{
	}
	public override void HitPlayer( APlayer pPlayer )
	{
		if (ItemBase.EItemState.EIS_Flying == m_eItemState)
		{
			m_fBeforeGoneTime = 1.5f;
			m_eItemState = ItemBase.EItemState.EIS_BeforeGone;
			m_vDisappearSpeed = (this.transform.position - pPlayer.transform.position).normalized;
		}
	}
	public override void Explode()
	{
	}
	public override void Gone()
	{
		base.Gone();
		foreach (Renderer mesh in m_pMesh)
		{
			mesh.enabled = false;
		}
	}
	public override string GetNamePrefix()
	{
			return "Cloud";
	}
}
