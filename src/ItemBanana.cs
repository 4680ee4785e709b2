/*
 * Banana bomb flight. For the first 0.2 s it is held at the launcher's bomb launch point. It then
 * moves from m_vStartPos toward m_vEndPos while spinning. At m_fFlyingTime its Explode only hides
 * the mesh and starts a 0.8 s countdown, after which OnTick calls Gone.
 */
using UnityEngine;

public class ItemBanana : ItemBullet
{
	public Renderer			m_pMesh;
	
	protected Vector3 m_vRandomRot = new Vector3(0, 0, 0);

	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		m_pMesh = GameObject.Find(gameObject.name + "/Mesh").renderer;
		m_eItemType = EItemType.EIT_Bomb_Banana;
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pMesh.enabled = false;
	}

	public override void Launch (APlayer pLauncher)
	{
		base.Launch (pLauncher);
		
		m_pMesh.enabled = true;
		
		// Spin rate per axis, in degrees per second, between -360 and 360; OnTick scales it by the
		// frame time.
		m_vRandomRot = new Vector3(UnityEngine.Random.Range(-360.0f, 360), UnityEngine.Random.Range(-360.0f, 360), UnityEngine.Random.Range(-360.0f, 360));
	}

	public override void OnTick (float fDeltaTime)
	{
		m_fLifeTime += fDeltaTime;
		if(m_eItemState == EItemState.EIS_Flying)
		{
			if(m_fLifeTime < 0.2f)
			{
				if(null != m_pLauncher)
				{
					transform.position = m_pLauncher.GetBombLaunchPos();
					m_vStartPos = m_pLauncher.GetBombLaunchPos();
				}
			}
			else
			{
				float fLevelY = StaticInfo.m_pGame.GetLevelY();
				
				// Progress from 0 to 1 after the 0.2 s hold. For example, a flying time of 1.2 s
				// and a lifetime of 0.7 s give 0.5 / 1.0 = 0.5.
				float fParam = Mathf.Clamp01((m_fLifeTime - 0.2f) / (m_fFlyingTime - 0.2f));
				
				Vector3 vXZ = m_vStartPos * (1 - fParam) + m_vEndPos * fParam;
				
				// Flights of 0.5 s or less skip this block, so their position is not written here,
				// though they still spin and explode on time.
				if(m_fFlyingTime > 0.5f)
				{
					// fT = sqrt(fParam), so -4fT²+4fT peaks at 1 when fParam is 0.25. Before the
					// peak it is scaled by m_fBombUp. After the peak it blends toward m_fBombDown,
					// ending m_fBombDown above level Y.
					float fT = Mathf.Sqrt(fParam);
					float fH = -4 * fT * fT + 4 * fT;
					if(fT < 0.5f)
					{
						fH *= ConstantValues.m_fBombUp;
					}
					else
					{
						fH = ConstantValues.m_fBombUp * fH + ConstantValues.m_fBombDown * (1 - fH);
					}
					
					transform.position = Vector3.Scale(vXZ, new Vector3(1, 0, 1)) + new Vector3(0, fLevelY + fH, 0);
				}

				transform.eulerAngles += m_vRandomRot * fDeltaTime;

				if(m_fLifeTime >= m_fFlyingTime)
				{
					Explode();
				}
			}
		}
		
		if(m_eItemState == EItemState.EIS_BeforeGone)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if(m_fBeforeGoneTime <= 0)
			{
				Gone();
			}
		}
	}

	public override void Explode ()
	{
		m_pMesh.enabled = false;
		
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;
	}

	public override void Gone ()
	{
		base.Gone();
		m_pMesh.enabled = false;
	}
	
	public override string GetNamePrefix ()
	{
		return "Banana";
	}
}
