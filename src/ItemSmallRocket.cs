/*
 * A homing rocket flies at m_pTarget, another bullet that must be set before Launch. Launch picks
 * a flight time from how far below the level Y the target is, a start point, and random sway
 * amplitude, frequencies and phases. OnTick does its own timing instead of calling the base tick.
 * It blends toward the target's current position with a sway that shrinks to zero. At the end,
 * Explode makes the target call GoneExplode and releases three coin bullets. The rocket then waits
 * 2 seconds in EIS_BeforeGone before Gone.
 */
using UnityEngine;

public class ItemSmallRocket : ItemBullet
{
    /// <summary>
    /// Launch, OnTick and Explode all read this without a null check.
    /// </summary>
    public ItemBullet m_pTarget = null;
    public Vector3 m_vStartLocation = new Vector3(0f, 0f, 0f);
    public float m_fAllTime = 1f;

    protected Vector2 m_v2Offset = new Vector2(0f, 0f);
    /// <summary>
    /// x and y are sway frequencies; z and w are phases in radians, from 0 to about 2π.
    /// </summary>
    protected Vector4 m_v4OffsetFreq = new Vector4(0f, 0f, 0f, 0f);

    public ParticleEmitter m_pExplode1 = null;

    public ParticleEmitter[] m_pFire = null;
    public Renderer m_pMesh = null;
	
	override public void EditorFixComponents()
	{
		base.EditorFixComponents();
		
		m_eItemType = EItemType.EIT_SmallRocket;

        m_pFire = new ParticleEmitter[2];
        m_pFire[0] = GameObject.Find(this.gameObject.name + "/Fire_v2").GetComponent<ParticleEmitter>();
        m_pFire[1] = GameObject.Find(this.gameObject.name + "/Steamy_black").GetComponent<ParticleEmitter>();
        // Unlike ItemRocket, this rocket uses its own child explosion emitter rather than the
        // manager's shared one.
        m_pExplode1 = GameObject.Find(this.gameObject.name + "/Explode").GetComponent<ParticleEmitter>();
        m_pMesh = GameObject.Find(this.gameObject.name + "/V2_Rocket").renderer;
	}
	
	override public void FixComponents(OGameManager pOwner)
	{		
		base.FixComponents(pOwner);
		
        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = false;
            }
        }
		
		m_pMesh.enabled = false;
		
		// All player checks are off; this rocket acts only on its target.
		m_bCheckPlayerNear = false;
		m_bCheckPlayer = false;
		m_bAttackable = false;
		m_fCheckHeightLow = 0f;
		m_fRadius = 2.5f;
	}
	
	override public void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		m_pMesh.enabled = true;
        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = true;
            }
        }

        // This is the depth below level Y in units of 30. For example, 45 below gives 1.5, which
        // is clamped between 0.3 and a random cap of 1 to 1.5, then scaled by 0.7 to 1.2. Flight
        // times therefore span about 0.21 to 1.8 seconds. A target above level Y gives a negative
        // value, which is clamped to 0.3.
        float fLastDistance = (m_pOwner.GetLevelY() - m_pTarget.transform.position.y) / 30f;
        m_fAllTime = Random.Range(0.7f, 1.2f) * Mathf.Clamp(fLastDistance, 0.3f, Random.Range(1f, 1.5f));
        // The start point takes the target's x at launch, the level height, and a z between -30
        // and -20.
        m_vStartLocation = new Vector3(m_pTarget.transform.position.x, m_pOwner.GetLevelY(), Random.Range(-20f, -30f));
        m_v2Offset = new Vector2(Random.Range(40f, 80f), Random.Range(10f, 20f));
        m_v4OffsetFreq = new Vector4(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0f, 6.28f), Random.Range(0f, 6.28f));
	}
	
	override public void OnTick(float fDeltaTime)
	{
		// Sound and lifetime are ticked directly here because base.OnTick is not called.
		TickSound(fDeltaTime);
		
		m_fLifeTime += fDeltaTime;
		
		if (m_eItemState == EItemState.EIS_Flying)
		{
            if (m_fLifeTime >= m_fAllTime)
            {
                Explode();
            }
            else
            {
                // The fraction runs from 0 to 1 over m_fAllTime. Blending toward the target's
                // current position each tick makes the rocket follow a moving target.
                float fDistance = Mathf.Clamp01(m_fLifeTime / m_fAllTime);
                Vector3 vPosition = m_pTarget.transform.position * fDistance + (1f - fDistance) * m_vStartLocation;
                // The sway is weighted by 1 - fraction, so it is full at launch and zero on
                // arrival. For example, halfway with an m_v2Offset.x of 60, the offset is at most
                // 30 units.
                vPosition += (1f - fDistance) * new Vector3(m_v2Offset.x * Mathf.Sin(m_v4OffsetFreq.x * m_fLifeTime + m_v4OffsetFreq.z),
                                                       m_v2Offset.x * Mathf.Sin(m_v4OffsetFreq.y * m_fLifeTime + m_v4OffsetFreq.w),
                                                       0f);
                // LookAt runs before the move, so the rocket faces from its old position toward
                // the new one, along its travel.
                transform.LookAt(vPosition);
                transform.position = vPosition;

                m_vStartPos.y = transform.position.y;
            }
		}
		else if (m_eItemState == EItemState.EIS_BeforeGone)
		{
			m_fBeforeGoneTime -= fDeltaTime;
			if (m_fBeforeGoneTime <= 0f)
			{
				Gone();
			}
		}
	}

    override public void Explode()
    {
        m_pExplode1.Emit();

        foreach (ParticleEmitter pFire in m_pFire)
        {
            if (null != pFire)
            {
                pFire.emit = false;
            }
        }

        m_pMesh.enabled = false;
        // The target is destroyed through its own GoneExplode, so it plays its own burst; a rocket
        // target also counts toward the destroy-rocket mission.
        m_pTarget.GoneExplode();

        if (m_pTarget.m_eItemType == EItemType.EIT_Rocket)
        {
            StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestoryRocket, StaticInfo.m_pNetwork.m_bConnected));
        }

        m_fBeforeGoneTime = 2f;
        m_eItemState = EItemState.EIS_BeforeGone;

        // Three coin bullets, each with its own path from GetCoinOutStormPath starting at the
        // blast point.
        for (int i = 0; i < 3; i++)
        {
            StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinOutStormPath(transform.position));
        }
    }
	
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
		return "SmallRocket";
	}
}
