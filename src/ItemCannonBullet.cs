/*
 * A plain cannon bullet that uses the shared bullet explosion emitter from the game manager. It
 * hides its mesh and waits 0.8 s before base cleanup. On a player hit, when BulletHurt returns
 * false, it sends a network explode, bursts the emitter near its position and plays the reject
 * sound.
 */
using UnityEngine;

public class ItemCannonBullet : ItemBullet
{
	#region components in the scene
	protected ParticleEmitter m_pExplode;
	public Renderer m_pMesh;
	#endregion

	#region life loop
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();

		m_eItemType = EItemType.EIT_Bullet;
		m_pMesh = gameObject.renderer;
	}

	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pExplode = pOwner.m_pBulletExplode;
		m_pMesh.enabled = false;
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 1f;
		m_fRadius = 1f;
		m_bAttractPlayer = true;
	}
	#endregion

	#region gets called
	public override void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		m_pMesh.enabled = true;
	}

	public override void NearPlayer(APlayer pPlayer)
	{
	}

	public override void HitPlayer(APlayer pPlayer)
	{
		Explode();
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;
		// A false result triggers the reject effects; a true result leaves only the hidden mesh
		// and the delay.
		if (!pPlayer.BulletHurt())
		{
			NetworkSendExplode();
			// The emitter is shared, so it is moved here first. The offset runs along world Z and
			// equals this object's Z scale times a fixed factor.
			m_pExplode.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0f, 0f, 0.4093399f));
			m_pExplode.Emit();
			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_RejectBullet);
		}
	}

	public override void Explode()
	{
		m_pMesh.enabled = false;
	}

	public override void GoneExplode()
	{
		Explode();
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;
	}

	public override void Gone()
	{
		base.Gone();
		m_pMesh.enabled = false;
	}

	public override string GetNamePrefix()
	{
		return "CaonnonBullet";
	}

	/// <summary>
	/// A network explosion goes through the same path as a forced local explosion.
	/// </summary>
	public override void NetExplode()
	{
		base.NetExplode();
		GoneExplode();
	}
	#endregion
}
