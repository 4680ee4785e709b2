/*
 * A rocket bullet is built in the editor, made idle by FixComponents, and shown and set burning by
 * Launch. Each tick it defers to the base bullet tick, slowed by the ice-bomb rate while the ice
 * flag is on. A close pass that misses the player gives a one-time near-miss reward and sets
 * m_bWillNotExplode, which then stops HitPlayer from exploding it. Explode and GoneExplode both
 * play the burst at the nose and swap the fly loop for the explosion sound. Both also share the
 * trail and mesh shutdown with Gone.
 */
using UnityEngine;

public class ItemRocket : ItemBullet
{
    /// <summary>
    /// Not owned by this rocket: FixComponents points it at the manager's shared rocket explosion
    /// emitter, and each explosion moves that emitter here before emitting.
    /// </summary>
    public ParticleEmitter m_pExplode1 = null;

    public ParticleEmitter[] m_pFire = null;
    public Renderer m_pMesh = null;

    protected bool m_bWillNotExplode = false;
    protected bool m_bIceOn = false;
    /// <summary>
    /// Channel 0 carries the flying loop, and the explosion burst later plays on the same channel
    /// right after StopLoop.
    /// </summary>
    protected int m_iFlyClipChannel = 0;
    protected int m_iHP = 10;
    protected float m_fSplashTime = 0.2f;
	
	/// <summary>
	/// Lookups use this object's name plus a child name as a path; if GameObject.Find returns null,
	/// GetComponent or renderer throws here.
	/// </summary>
	override public void EditorFixComponents()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_Rocket;

        m_pFire = new ParticleEmitter[2];
        m_pFire[0] = GameObject.Find(this.gameObject.name + "/Fire_v2").GetComponent<ParticleEmitter>();
        m_pFire[1] = GameObject.Find(this.gameObject.name + "/Steamy_black").GetComponent<ParticleEmitter>();
        m_pMesh = GameObject.Find(this.gameObject.name + "/V2_Rocket").renderer;

		AddSound(1, m_iFlyClipChannel, 127);
	}
	
	override public void FixComponents(OGameManager pOwner)
	{		
		base.FixComponents(pOwner);

        m_pExplode1 = pOwner.m_pItemRocketExplode;

        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = false;
            }
        }
        
        m_pMesh.enabled = false;

		m_bCheckPlayerNear = true;
		m_bCheckPlayer = true;	
		m_bAttackable = true;
		m_fCheckHeightLow = 12.5f;
		m_fRadius = 2.5f;

        m_bAttractPlayer = true;

	}
	
	/// <summary>
	/// Re-arms the rocket: mesh and trails come back on, and m_bWillNotExplode is cleared so a
	/// relaunched rocket can explode again.
	/// </summary>
	override public void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);

        m_pMesh.enabled = true;
        m_iHP = 5;
        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = true;
            }
        }

        m_bWillNotExplode = false;
        m_bIceOn = false;
        // Ice starts on whenever the game's ice-bomb timer is still positive at launch;
        // HitByPlayer can also switch it on mid-flight.
        if (StaticInfo.m_pGame.m_fIceBombTime > 0f)
        {
            m_bIceOn = true;
        }

		StartLoop(m_iFlyClipChannel, StaticInfo.m_pSound.m_pRocketLoop);
	}

    /// <summary>
    /// Slow motion is done by scaling the delta handed to the base tick, so whatever the base
    /// advances with it runs at m_fIceBombEffectRate of normal speed.
    /// </summary>
    override public void OnTick(float fDeltaTime)
	{
        if (m_bIceOn)
        {
            base.OnTick(fDeltaTime * ConstantValues.m_fIceBombEffectRate);
        }
        else
        {
            base.OnTick(fDeltaTime);
        }
	}
	
    override public void NearPlayer(APlayer player)
	{
        // The flag makes the near miss one-shot and also blocks any later HitPlayer explosion for
        // this flight.
        if (m_bWillNotExplode) return;
        m_bWillNotExplode = true;
        // The flag is set before this test, so a near miss while the camera is already frozen is
        // used up with no reward.
        if (StaticInfo.m_pGame.m_fFrozenCameraTime <= 0f)
        {
            StaticInfo.m_pGame.FrozenCamera(0);

	        // The score is 1000 only when the rocket collection entry is unlocked and the owner is
	        // not in m_bNativeDeul mode; otherwise it is 100, placed at the player's position.
	        player.FrozenTime(transform.position);

            //dodge a rocket 1,000
            m_pOwner.AddScore((StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Rocket) && !m_pOwner.m_bNativeDeul)? 1000 : 100, player.transform.position, EScoreReson.ESR_Rocket);

	        StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_NearMissRocket, StaticInfo.m_pNetwork.m_bConnected));
        }
	}
	
	/// <summary>
	/// Only an ice bomb affects the rocket: it turns on the slowed tick and returns 1. Any other
	/// prop returns 0 and changes nothing.
	/// </summary>
	override public int HitByPlayer(ItemPropLaucnBase pBomb)
	{
        if (pBomb.m_eItemType == EItemType.EIT_Bomb_Ice)
        {
            //ice effect on rocket
            m_bIceOn = true;
            return 1;
        }
        return 0;
	}

    /// <summary>
    /// Explodes locally, sends the explosion over the network, then holds EIS_BeforeGone for 2
    /// seconds. The player is knocked toward the camera only while m_bGoGoGo is set.
    /// </summary>
    override public void HitPlayer(APlayer pPlayer)
	{
        if (m_bWillNotExplode) return;
        Explode();
        NetworkSendExplode();

        m_fBeforeGoneTime = 2f;
        m_eItemState = EItemState.EIS_BeforeGone;

        if (pPlayer.m_bGoGoGo)
        {
            pPlayer.HitToCamera(true);
        }
    }
	
	override public void Explode()
	{
		// Vector3.Scale multiplies per axis, so the burst sits at world z offset by localScale.z
		// times the constant; a z scale of 2 doubles the offset.
		m_pExplode1.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0f, 0f, 2.347595f));
		m_pExplode1.Emit();
		
		StopLoop(m_iFlyClipChannel);
		BustSound(m_iFlyClipChannel, StaticInfo.m_pSound.m_pRocketExplode);

        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = false;
            }
        }
		
		m_pMesh.enabled = false;
		// Shake and bloom happen only above level Y minus 5. For example, with level Y 100, a
		// blast at y 96 shakes the camera and one at y 94 does not.
		if (transform.position.y > (m_pOwner.GetLevelY() - 5f))
		{
			StaticInfo.m_pCamera.ShakeCamera();
			StaticInfo.m_pCamera.BloomCamera();			
		}
	}
	
	/// <summary>
	/// Called through ItemSmallRocket.Explode when that rocket destroys this one. It sets
	/// EIS_BeforeGone itself and skips camera effects while m_fAttractedTime is positive.
	/// </summary>
	override public void GoneExplode()
	{
		m_pExplode1.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0f, 0f, 2.347595f));
		m_pExplode1.Emit();
			
		StopLoop(m_iFlyClipChannel);
		BustSound(m_iFlyClipChannel, StaticInfo.m_pSound.m_pRocketExplode);

        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = false;
            }
        }

		m_pMesh.enabled = false;
		if (m_fAttractedTime <= 0f)
		{
			if (transform.position.y > m_pOwner.GetLevelY() - 5f)
			{
				StaticInfo.m_pCamera.ShakeCamera();
				StaticInfo.m_pCamera.BloomCamera();			
			}
		}
		
        m_fBeforeGoneTime = 2f;
		m_eItemState = EItemState.EIS_BeforeGone;
	}
	
	/// <summary>
	/// Repeats the trail and mesh shutdown after the base removal, so a rocket cleared without
	/// exploding (for example by ItemTyphoon.EnterMode) is hidden too.
	/// </summary>
	override public void Gone()
	{
		base.Gone();

        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = false;
            }
        }
		
		m_pMesh.enabled = false;
	}
	
	override public string GetNamePrefix()
	{
		return "Rocket";
	}

    /// <summary>
    /// For an explosion received from the network, only the local effects run; nothing is sent back
    /// and no EIS_BeforeGone state is set here.
    /// </summary>
    override public void NetExplode()
    {
        base.NetExplode();
        Explode();
    }
}
