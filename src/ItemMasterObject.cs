/*
 * A falling object that starts just above the level centre with a random outward and downward
 * speed, tumbles under gravity and bursts after a random 15 to 25 seconds. It never checks for or
 * reacts to players. Explode starts a 1.5 second BeforeGone phase that OnTick counts down to Gone,
 * which hides every mesh and stops the emitters.
 */
using UnityEngine;

public class ItemMasterObject : ItemBullet
{
	protected Vector3 m_vStartSpeed = new Vector3(0, 0, 0);
	protected Vector3 m_vAngleSpeed = new Vector3(0, 0, 0);
	
	public ParticleEmitter m_pExplode;
	public ParticleEmitter m_pTrail1;
	public ParticleEmitter m_pTrail2;
	public Renderer[] m_pMesh;
	
	public GameObject[] m_pObjects;
	protected float m_fObjTime;
	
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_MasterModeObj;
		
		m_pExplode = GameObject.Find(gameObject.name + "/Explode").particleEmitter;
		m_pTrail1 = GameObject.Find(gameObject.name + "/Trail1").particleEmitter;
		m_pTrail2 = GameObject.Find(gameObject.name + "/Trail2").particleEmitter;
		m_pMesh = gameObject.GetComponentsInChildren<MeshRenderer>();
	}
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pExplode.emit = false;
		m_pTrail1.emit = false;
		m_pTrail2.emit = false;
		m_bCheckPlayer = false;
		m_bAttackable = false;
		m_fCheckHeightLow = 0.01f;
		m_fRadius = 0.01f;
	}
	public override void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		float fDir = Random.Range(0f, 6.28f);
		// The horizontal direction is a random angle of up to about one full turn, scaled to 2 to
		// 25 units per second, plus 10 downward.
		m_vStartSpeed = new Vector3(Mathf.Sin(fDir), 0, Mathf.Cos(fDir)) * Random.Range(2f, 25f) + new Vector3(0, -10, 0);
		m_vAngleSpeed = new Vector3(Random.Range(-180f, 180f), Random.Range(-180f, 180f), Random.Range(-180f, 180f));
		transform.position = new Vector3(Random.Range(-1f, 1f), StaticInfo.m_pGame.GetLevelY() + 15f, Random.Range(-1f, 1f));
		m_fObjTime = Random.Range(15f, 25f);
		
		m_pTrail1.emit = true;
		m_pTrail2.emit = true;
		
		// One randomly chosen mesh renderer is shown, so m_pMesh needs at least one entry.
		m_pMesh[Random.Range(0, m_pMesh.Length)].enabled = true;
	}
	
	public override void OnTick(float fDeltaTime)
	{
		// The flag is raised before the base tick runs; this item's motion and countdowns are done
		// below.
		m_bDerivedOnTick = true;
		base.OnTick(fDeltaTime);
		if (m_eItemState == EItemState.EIS_Flying)
		{
			// Speed is updated before position, with 5 units per second squared downward; the
			// starting fall speed of -10 reaches -20 after 2 seconds.
			m_vStartSpeed += (new Vector3(0, -5, 0)) * fDeltaTime;
			transform.position += m_vStartSpeed * fDeltaTime;
			transform.eulerAngles += m_vAngleSpeed * fDeltaTime;
			m_fObjTime -= fDeltaTime;
			if (m_fObjTime < 0)
			{
				Explode();
			}
		}
		
		if(m_eItemState == EItemState.EIS_BeforeGone)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if (m_fBeforeGoneTime <= 0)
			{
				Gone();
			}
		}
		
	}
	public override void NearPlayer(APlayer pPlayer)
	{
	}
	public override void HitPlayer(APlayer pPlayer)
	{
	}
	public override void Explode()
	{
		m_eItemState = EItemState.EIS_BeforeGone;
		m_fBeforeGoneTime = 1.5f;
		m_pExplode.Emit();
		m_pTrail1.emit = false;
		m_pTrail2.emit = false;
	}
	public override void Gone()
	{
		base.Gone();
		foreach(Renderer pRenderer in m_pMesh)
		{
			pRenderer.enabled = false;
		}
		m_pExplode.emit = false;
		m_pTrail1.emit = false;
		m_pTrail2.emit = false;
	}
	public override string GetNamePrefix()
	{
		return "MasterModeObj";
	}
			
}
