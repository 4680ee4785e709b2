/*
 * A pickup that triggers the black hole when it touches a player. Launch shows the helmet mesh and
 * picks a random tumble, and each tick adds that tumble on top of the inherited movement. On
 * contact, it bursts particles, hides itself and enters a 0.8 s before-gone delay, then launches
 * the game's black hole with no launcher player.
 */
using UnityEngine;

public class ItemBlackHoleLauncher : ItemHorizenBullet
{
	#region components in the scene
	public ParticleEmitter m_pEat;
	public Renderer m_pMesh;
	#endregion

	/// <summary>
	/// Tumble speed in degrees per second on each axis, from −60 to 60, chosen in Launch.
	/// </summary>
	protected Vector3 m_vRotSpeed = new Vector3(0f, 0f, 0f);

	#region life loop
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();

		m_eItemType = EItemType.EIT_BlackHoleLauncher;

		m_pEat = GameObject.Find(gameObject.name + "/Particle").particleEmitter;
		m_pMesh = GameObject.Find(gameObject.name + "/HelmetIron").renderer;
	}

	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pEat.emit = false;
		m_pEat.emit = false;
		m_pMesh.enabled = false;
		// Only player contact matters; m_bAttackable is false.
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 1f;
		m_fRadius = 0.8f;
	}
	#endregion

	#region gets called
	public override void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		m_pMesh.enabled = true;
		transform.rotation = Quaternion.identity;
		m_vRotSpeed = new Vector3(Random.Range(-60f, 60f), Random.Range(-60f, 60f), Random.Range(-60f, 60f));
	}

	public override void OnTick(float fDeltaTime)
	{
		base.OnTick(fDeltaTime);
		m_pMesh.transform.localEulerAngles += m_vRotSpeed * fDeltaTime;
	}

	/// <summary>
	/// Left empty so coming near a player does nothing; only a direct hit counts.
	/// </summary>
	public override void NearPlayer(APlayer pPlayer)
	{
	}

	public override void HitPlayer(APlayer pPlayer)
	{
		Explode();
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;
		// Null is passed as the launcher, so no player is recorded as the one who fired the black
		// hole.
		StaticInfo.m_pGame.m_pBlackHole.Launch(null);
	}

	public override void Explode()
	{
		// A single burst rather than continuous emission; Gone turns emission off again.
		m_pEat.Emit();
		m_pMesh.enabled = false;
	}

	public override void Gone()
	{
		base.Gone();
		m_pEat.emit = false;
		m_pMesh.enabled = false;
	}
	#endregion
}
