/*
 * A cluster bomb that flies along the ItemBullet path while its opening animation follows flight
 * progress. When it lands, it pins itself to the level height, starts an idle loop and begins
 * checking for players. It explodes on contact or after a 5 s fuse, then waits 1.2 s before base
 * cleanup. The explosion emitter is shared from the game manager, so each use moves it to this
 * bomb before emitting.
 */
using UnityEngine;

public class ItemBomb : ItemBullet
{
	#region components in the scene
	public ParticleEmitter m_pExplode1;
	public ParticleEmitter m_pGlow;
	public Renderer[] m_pMeshs;
	public Animation m_Animation;
	#endregion

	protected bool m_bTurnOn;
	/// <summary>
	/// Fuse countdown that starts after landing; Launch resets it to 5 s.
	/// </summary>
	protected float m_fBeforeExplode = 5f;

	#region life loop
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();

		m_eItemType = EItemType.EIT_Bomb;

		m_pGlow = GameObject.Find(gameObject.name + "/Glow").particleEmitter;
		GameObject obj = GameObject.Find(gameObject.name + "/ClusterBomb");
		m_Animation = obj.animation;
		m_pMeshs = obj.GetComponentsInChildren<Renderer>();

		m_bCheckPlayer = false;
		m_bAttackable = true;

		AddSound(1, 0, 240);
	}

	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		// The emitter belongs to the owner and is not a per-bomb copy, so it must be repositioned
		// before every Emit.
		m_pExplode1 = pOwner.m_pAirbombExplode;
		foreach (Renderer mesh in m_pMeshs)
		{
			if(null != mesh)
			{
			mesh.enabled = false;
			}
		}
		m_fRadius = 5f;
		// With this flag set, ItemBullet.OnTick bends the flight path toward players whose magnet
		// is active.
		m_bAttractPlayer = true;
	}
	#endregion

	#region gets called
	public override void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		m_bTurnOn = false;
		foreach (Renderer mesh in m_pMeshs)
		{
			if(null != mesh)
			{
			mesh.enabled = true;
			}
		}
		m_pGlow.emit = true;
		m_Animation.Play("BombOpen");
		// Playing with speed 0 at time 0 holds the first frame until OnTick drives the animation.
		m_Animation["BombOpen"].speed = 0f;
		m_Animation["BombOpen"].normalizedTime = 0f;
		// Players cannot be hit while the bomb is in the air; landing turns checks on.
		m_bCheckPlayer = false;
		m_fBeforeExplode = 5f;
		StartLoop(0, StaticInfo.m_pSound.m_pBombBeep);
		StaticInfo.m_pSound.BombExplode(EBombClip.EBC_BombLaunch, transform.position);
	}

	public override void SetParams(Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime)
	{
		base.SetParams(vStartPos, vEndPos, fFlyingTime);
		// Emits the shared explosion at the bomb's current position, which base.SetParams has just
		// moved to the start point.
		m_pExplode1.transform.position = transform.position;
		m_pExplode1.Emit();
	}

	public override void HitPlayer(APlayer pPlayer)
	{
		Explode();
		m_fBeforeGoneTime = 1.2f;
		m_eItemState = EItemState.EIS_BeforeGone;
		pPlayer.ExplodeHurt();
	}

	public override void Explode()
	{
		m_pExplode1.transform.position = transform.position;
		m_pExplode1.Emit();
		StaticInfo.m_pCamera.ShakeCamera();
		foreach (Renderer mesh in m_pMeshs)
		{
			if (null != mesh)
			{
				mesh.enabled = false;
			}
		}
		m_pGlow.emit = false;
		StaticInfo.m_pSound.BombExplode(EBombClip.EBC_BombExplode, transform.position);
		StopLoop(0);
		// Scales the pitch of sound slot 0 by a random factor from 0.8 to 1.2.
		m_pSounds[0].pitch = m_pSounds[0].pitch * Random.Range(0.8f, 1.2f);
		// Coins are fired only when the bomb collection is unlocked and m_bNativeDeul on the owner
		// is false; five coin paths start at the blast point.
		if (StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Bomb) && !m_pOwner.m_bNativeDeul)
		{
			for (int i = 0; i < 5; i++)
			{
				StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinOutStormPath(transform.position));
			}
		}
	}

	public override void GoneExplode()
	{
		Explode();
		m_fBeforeGoneTime = 1.2f;
		m_eItemState = EItemState.EIS_BeforeGone;
	}

	public override void OnTick(float fDeltaTime)
	{
		base.OnTick(fDeltaTime);
		transform.rotation = Quaternion.identity;
		if (m_eItemState == EItemState.EIS_Flying)
		{
			// Flight progress. For example, a lifetime of 0.6 s with a flying time of 1.2 s gives
			// r = 0.5.
			float r = m_fLifeTime / m_fFlyingTime;
			if (r < 1f)
			{
				m_Animation["BombOpen"].normalizedSpeed = r;
			}
			else
			{
				// After landing, this overrides the height that base interpolation set from the
				// end point and keeps the bomb on the level.
				transform.position = new Vector3(transform.position.x, StaticInfo.m_pGame.GetLevelY(), transform.position.z);
				// m_bTurnOn makes the landing actions run once per launch.
				if (!m_bTurnOn)
				{
					m_bTurnOn = true;
					m_Animation.Play("BombIdle");
					m_Animation["BombIdle"].wrapMode = WrapMode.Loop;
					m_bCheckPlayer = true;
				}
				m_fBeforeExplode -= fDeltaTime;
				// Once the 5 s fuse runs out, the bomb explodes and base.OnTick calls Gone after
				// the 1.2 s delay.
				if (m_fBeforeExplode < 0f)
				{
					Explode();
					m_fBeforeGoneTime = 1.2f;
					m_eItemState = EItemState.EIS_BeforeGone;
				}
			}
		}
	}

	public override void Gone()
	{
		base.Gone();
		foreach (var mesh in m_pMeshs)
		{
			if (null != mesh)
			{
				mesh.enabled = false;
			}
		}
		m_pGlow.emit = false;
	}

	public override string GetNamePrefix()
	{
		return "Bomb";
	}

	/// <summary>
	/// Handles an explosion received over the network in the same way as a local forced explosion.
	/// </summary>
	public override void NetExplode()
	{
		base.NetExplode();
		GoneExplode();
	}
	#endregion
}
