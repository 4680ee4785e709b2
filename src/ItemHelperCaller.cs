/*
 * A spinning pickup that reuses its base's bouncing flight and, when touched, bursts particles,
 * hides its mesh and calls a helper into the game. HitPlayer starts a 0.8 second BeforeGone phase
 * that the base OnTick counts down to Gone.
 */
using UnityEngine;

public class ItemHelperCaller : ItemHorizenBullet
{
	protected Vector3 m_vRotSpeed = new Vector3(0, 0, 0);
	public ParticleEmitter m_pEat;
	
	public Renderer m_pMesh;
	
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_HelperCaller;
		
		m_pEat = GameObject.Find(gameObject.name + "/Particle").particleEmitter;
		m_pMesh = GameObject.Find(gameObject.name + "/Mesh").renderer;
	}
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pEat.emit = false;
		
		m_pMesh.enabled = false;
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 1f;
		m_fRadius = 0.8f;
	}
	public override void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		m_pMesh.enabled = true;
		transform.rotation = Quaternion.identity;
		// Each launch picks a random spin of up to 60 degrees per second per axis, applied to the
		// mesh alone in OnTick.
		m_vRotSpeed = new Vector3(Random.Range(-60f, 60f), Random.Range(-60f, 60f), Random.Range(-60f, 60f));
	}
	
	public override void OnTick(float fDeltaTime)
	{
		base.OnTick(fDeltaTime);
		m_pMesh.transform.localEulerAngles += m_vRotSpeed * fDeltaTime;
	}
	public override void NearPlayer(APlayer pPlayer)
	{
	}
	public override void HitPlayer(APlayer pPlayer)
	{
		Explode();
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;
		StaticInfo.m_pGame.CallHelper();
	}
	public override void Explode()
	{
		m_pEat.Emit();
		m_pMesh.enabled = false;
	}
	public override void Gone()
	{
		base.Gone();
		m_pEat.emit = false;
		m_pMesh.enabled = false;
	}
			
}
