/*
 * A typhoon bullet is placed by SetParams and runs a mode machine in m_eMode. It goes from Flying
 * to Enter when it reaches the player during m_bGoGoGo, then to Cover and Out before Gone.
 * Entering clears other items in use and the bullet info, fades the wind and far meshes in, and
 * pulls the typhoon to the level centre. Cover circles the typhoon around the centre on a widening
 * then narrowing radius while releasing coins. EnterMode sets the mode and both timers together,
 * and each mode fades by 1 - m_fModeTime/m_fModeTimeFull. A flying typhoon more than 30 units
 * above the player is removed.
 */
using UnityEngine;

public class ItemTyphoon : ItemBullet
{
	public enum ETyphoon_State
	{
		ETS_None,
		ETS_Flying,
		ETS_Enter,
		ETS_Cover,
		ETS_Out,
	};
	
	public GameObject m_pWindMesh1 = null;
	public GameObject m_pWindMesh2 = null;

    public GameObject m_pFarMesh1 = null;
    public GameObject m_pFarMesh2 = null;
    /// <summary>
    /// These tints are read from the materials in FixComponents; later fades keep their RGB and set
    /// only alpha.
    /// </summary>
    protected Color m_cWindColor = new Color(1f, 1f, 1f, 1f);
    protected Color m_cFarColor = new Color(1f, 1f, 1f, 1f);

    public ParticleEmitter m_pSmallParticle = null;

    /// <summary>
    /// Time left in the current mode and that mode's full length. EnterMode sets both equal, so
    /// each mode's fade fraction starts at 0.
    /// </summary>
    protected float m_fModeTime = 0f;
    protected float m_fModeTimeFull = 0f;
	[HideInInspector] public ETyphoon_State m_eMode = ETyphoon_State.ETS_None;
    /// <summary>
    /// The orbit angle in radians is random at launch and advances 3 radians a second during Cover.
    /// </summary>
    [HideInInspector] public float m_fCurrentDegree = 0f;
    protected Vector3 m_vTargetPos = new Vector3(0f, 0f, 0f);
    protected Vector3 m_vOldPos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Each achievement is reported at most once per object; Launch does not reset these flags, so
    /// they persist when the object is launched again.
    /// </summary>
    protected bool m_bGameCenterInTyphoonSend = false;
    protected bool m_bGameCenterMissTyphoonSend = false;
    public AudioClip m_pTyphonEnter;
    public AudioClip m_pTyphonLoop;
    public AudioClip m_pTyphonExit;

	override public void EditorFixComponents()
	{
		base.EditorFixComponents();

        m_pSmallParticle = (GameObject.Find(this.gameObject.name + "/Particle") as GameObject).particleEmitter;
        m_pWindMesh1 = (GameObject.Find(this.gameObject.name + "/Typhoon01") as GameObject);
        m_pWindMesh2 = (GameObject.Find(this.gameObject.name + "/Typhoon02") as GameObject);
        m_pFarMesh1 = (GameObject.Find(this.gameObject.name + "/Typhoon03") as GameObject);
        m_pFarMesh2 = (GameObject.Find(this.gameObject.name + "/Typhoon04") as GameObject);

		m_eItemType = EItemType.EIT_Typhoon;
		AddSound(1, 0, 5);
	}
	
	override public void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);

        m_pSmallParticle.emit = false;
        
        m_pWindMesh1.renderer.enabled = false;
        // Only the first wind mesh and first far mesh supply the stored tints, which are then used
        // for both meshes of each pair.
        m_cWindColor = m_pWindMesh1.renderer.material.GetColor("_TintColor");
        m_pWindMesh2.renderer.enabled = false;

        m_pFarMesh1.renderer.enabled = false;
        m_cFarColor = m_pFarMesh1.renderer.material.GetColor("_TintColor");
        m_pFarMesh2.renderer.enabled = false;

        m_fCheckHeightLow = 10f;
        m_fRadius = 8f;
        m_bHasParams = false;
	}
	
	/// <summary>
	/// Does not call base.Launch; it sets lifetime, state, mode and launcher itself. Meshes start
	/// at zero alpha with random scroll offsets, and renderers stay hidden until Enter.
	/// </summary>
	override public void Launch(APlayer pPlayer)
	{
        m_fLifeTime = 0f;
        m_eItemState = EItemState.EIS_Flying;
        m_eMode = ETyphoon_State.ETS_Flying;
		m_pLauncher = pPlayer;

        m_pWindMesh1.renderer.material.mainTextureOffset = new Vector2(Random.Range(0f, 1f), 0f);
        m_pWindMesh2.renderer.material.mainTextureOffset = new Vector2(Random.Range(0f, 1f), 0f);

        m_pWindMesh1.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, 0f));
        m_pWindMesh2.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, 0f));

        m_pFarMesh1.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, 0f));
        m_pFarMesh2.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, 0f));

        m_fCurrentDegree = Random.Range(0f, 6.28f);
        m_pSmallParticle.emit = true;
	}

    /// <summary>
    /// Only the start position is used. While Flying, OnTick never moves the typhoon, so it waits
    /// at vStartPos for the player.
    /// </summary>
    override public void SetParams(Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime)
    {
        transform.position = vStartPos;
    }
	
	override public void OnTick(float fDeltaTime)
	{
        m_fLifeTime += fDeltaTime;
        TickSound(fDeltaTime);
		if (m_eMode == ETyphoon_State.ETS_Flying)
		{
            //当った判定をする

            APlayer player = StaticInfo.m_pGame.m_pPlayer;
            if (null != player)
            {
                if (player.m_bGoGoGo)
                {
                    // Vertical window: the typhoon's y must lie between the player's y minus
                    // m_fCheckHeightLow (10) and plus m_fRadius (8).
                    if (transform.position.y > player.GetPosition().y - m_fCheckHeightLow &&
                        transform.position.y < player.GetPosition().y + m_fRadius)
                    {
                        // The squared distance avoids a square root. The hit radius is m_fRadius
                        // plus the player's current size; for example, size 2 gives radius 10 and
                        // a threshold of 100.
                        float fDistanceSqure = (this.transform.position - player.transform.position).sqrMagnitude;
                        if (fDistanceSqure < (m_fRadius + 1f * player.m_fCurrentSize) * (m_fRadius + 1f * player.m_fCurrentSize))
                        {
                            EnterMode(ETyphoon_State.ETS_Enter);
                            if (!m_bGameCenterInTyphoonSend)
                            {
                                m_bGameCenterInTyphoonSend = true;
                                StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_where_am_i);
                            }
                            BustSound(0, m_pTyphonEnter);
                        }
                    }
                }

                // This check runs whether or not m_bGoGoGo is set, so a typhoon the player passes
                // without entering is reported once and removed.
                if (transform.position.y > (player.GetPosition().y + 30f))
                {
                    if (!m_bGameCenterMissTyphoonSend)
                    {
                        m_bGameCenterMissTyphoonSend = true;
                        StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_blinded);
                    }
                    Gone();
                }
            }
		}
		else if (m_eMode == ETyphoon_State.ETS_Enter)
		{
			//入ってる
            m_fModeTime -= fDeltaTime;
			// When the attract time runs out, the storm loop starts, Cover begins, and one star
			// bullet is fired from inside the storm.
			if (m_fModeTime < 0f)
			{
                StartLoop(0, m_pTyphonLoop);

                EnterMode(ETyphoon_State.ETS_Cover);
                StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetStarPosInsideStorm(transform.position));
            }
            else
            {
                // For example, with a full time of 2 seconds and 0.5 left, the fraction is 0.75,
                // wind alpha 0.3 and far alpha 0.75. The position is then 25% of the old position
                // plus 75% of the point at x 0, z 0, level Y plus the start height.
                float fTypoonAlphaOn = Mathf.Clamp01((1f - m_fModeTime / m_fModeTimeFull));
                m_pWindMesh1.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, fTypoonAlphaOn * 0.4f));
                m_pWindMesh2.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, fTypoonAlphaOn * 0.4f));

                m_pFarMesh1.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, fTypoonAlphaOn));
                m_pFarMesh2.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, fTypoonAlphaOn));

                float fLevelY = StaticInfo.m_pGame.GetLevelY();
                transform.position = m_vOldPos * (1f - fTypoonAlphaOn) + new Vector3(0f, fLevelY + ConstantValues.m_fTyphoonRunningHeightStart, 0f) * fTypoonAlphaOn;
            }
            // Wind textures scroll by one texture width per second through Enter, Cover and Out.
            m_pWindMesh1.renderer.material.mainTextureOffset -= new Vector2(1f, 0f) * fDeltaTime;
            m_pWindMesh2.renderer.material.mainTextureOffset -= new Vector2(1f, 0f) * fDeltaTime;
		}
		else if (m_eMode == ETyphoon_State.ETS_Cover)
		{
            m_fModeTime -= fDeltaTime;

            if (m_fModeTime < 0f)
            {
                StopLoop(0);
                BustSound(0, m_pTyphonExit);
                
                EnterMode(ETyphoon_State.ETS_Out);
            }
            else
            {
                float fTypoonAlphaOn = Mathf.Clamp01((1f - m_fModeTime / m_fModeTimeFull));
                // The radius follows sin(fraction·π): 0 at start and end and the full running
                // radius halfway, while the height moves linearly from the start height to the end
                // height.
                float fRange = Mathf.Sin(fTypoonAlphaOn * Mathf.PI) * ConstantValues.m_fTyphoonRunningRadius;

                m_fCurrentDegree += fDeltaTime * 3f;
                float fLevelY = StaticInfo.m_pGame.GetLevelY();
                float fHeight = ConstantValues.m_fTyphoonRunningHeightEnd * fTypoonAlphaOn + ConstantValues.m_fTyphoonRunningHeightStart * (1f - fTypoonAlphaOn);
                transform.position = new Vector3(Mathf.Sin(m_fCurrentDegree) * fRange, fLevelY + fHeight, Mathf.Cos(m_fCurrentDegree) * fRange);
            }
			m_pWindMesh1.renderer.material.mainTextureOffset -= new Vector2(1f, 0f) * fDeltaTime;
            m_pWindMesh2.renderer.material.mainTextureOffset -= new Vector2(1f, 0f) * fDeltaTime;

            // A pair of coins fires each time m_fModeTime·3 crosses an integer, about every third
            // of a second. For example, going from 1.02 to 0.98 floors 3 then 2, so one pair
            // fires.
            if (Mathf.FloorToInt(m_fModeTime * 3f) != Mathf.FloorToInt((m_fModeTime + fDeltaTime) * 3f))
            {
                StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinInStormPath(transform.position, true));
                StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinInStormPath(transform.position, false));
            }
		}
		else if (m_eMode == ETyphoon_State.ETS_Out)
		{
            m_fModeTime -= fDeltaTime;
            if (m_fModeTime < 0f)
            {
                Gone();
            }
            else
            {
                m_pWindMesh1.renderer.material.mainTextureOffset -= new Vector2(1f, 0f) * fDeltaTime;
                m_pWindMesh2.renderer.material.mainTextureOffset -= new Vector2(1f, 0f) * fDeltaTime;

                float fTypoonAlphaOn = Mathf.Clamp01((1f - m_fModeTime / m_fModeTimeFull));
                // The height rises from the running end height to m_fTyphoonGoneHeight at the
                // level centre. Bloom repeats on every tick in the last
                // m_fTyphoonGoneBackToRealityTime seconds.
                float fHeight = ConstantValues.m_fTyphoonGoneHeight * fTypoonAlphaOn + ConstantValues.m_fTyphoonRunningHeightEnd * (1f - fTypoonAlphaOn);
                float fLevelY = StaticInfo.m_pGame.GetLevelY();
                transform.position = new Vector3(0f, fLevelY + fHeight, 0f);
                if (m_fModeTime < ConstantValues.m_fTyphoonGoneBackToRealityTime)
                {
                    StaticInfo.m_pCamera.BloomCamera();
                }
            }
		}
	}
	
	/// <summary>
	/// Only Enter, Cover and Out change anything; ETS_None or ETS_Flying leaves the mode and timers
	/// unchanged.
	/// </summary>
	public void EnterMode(ETyphoon_State eMode)
	{
		if (eMode == ETyphoon_State.ETS_Enter)
		{
			m_eMode = eMode;
			m_fModeTime = ConstantValues.m_fTyphoonAttractTime;
            m_fModeTimeFull = ConstantValues.m_fTyphoonAttractTime;
			
            //when the typhoon enter, deleta all of the existing objects
            foreach (ItemBase pItem in StaticInfo.m_pGame.m_pItemPool)
            {
                // Items where CanUse is false, except this typhoon, are sent to Gone, and null
                // pool slots are skipped; m_pBulletInfo is then emptied as well.
                if (null != pItem && pItem != this && !pItem.CanUse())
                {
                    pItem.Gone();
                }
            }
            StaticInfo.m_pGame.m_pBulletInfo.Clear();

			StaticInfo.m_pCamera.BloomCameraBig();

            m_vTargetPos = new Vector3(0f, 0f, 0f);
            // The current position is saved as the start of the Enter blend toward the level
            // centre.
            m_vOldPos = transform.position;

            // Four meshes become visible at the zero alpha set in Launch and fade in during Enter.
            m_pSmallParticle.emit = false;

            m_pWindMesh1.renderer.enabled = true;
            m_pWindMesh2.renderer.enabled = true;

            m_pFarMesh1.renderer.enabled = true;
            m_pFarMesh2.renderer.enabled = true;
		}
		else if (eMode == ETyphoon_State.ETS_Cover)
		{
			m_eMode = eMode;
			m_fModeTime = ConstantValues.m_fTyphoonRunningTime;
            m_fModeTimeFull = ConstantValues.m_fTyphoonRunningTime;
		}
		else if (eMode == ETyphoon_State.ETS_Out)
		{
			m_eMode = eMode;
			m_fModeTime = ConstantValues.m_fTyphoonGoneTime;
            m_fModeTimeFull = ConstantValues.m_fTyphoonGoneTime;
		}
	}
	
	/// <summary>
	/// Hides every storm visual after the base removal, whichever mode the typhoon ends from.
	/// </summary>
	override public void Gone()
	{
		base.Gone();

        m_pSmallParticle.emit = false;

        m_pWindMesh1.renderer.enabled = false;
        m_pWindMesh2.renderer.enabled = false;

        m_pFarMesh1.renderer.enabled = false;
        m_pFarMesh2.renderer.enabled = false;
	}
	
	override public string GetNamePrefix()
	{
		return "Typhoon";
	}
}
