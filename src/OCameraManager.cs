/*
 * Drives the in-game 3D camera and its screen effects each frame from the game's state. OnTick
 * picks a branch per EGameState: it holds or releases the "start_movie" animation, switches the
 * speed-line emitters, and calls TickGameCamera during play or FadeDownEffect otherwise.
 * EditorFixComponent has to run before Initial, because it finds the camera object, its blur,
 * bloom and fisheye components and the emitters that the other methods dereference. The short
 * trigger methods set timers such as m_fShakeTime, m_fDashCameraTime and m_fFlashRate, and the
 * tick methods count them down into position offsets, field of view, blur and bloom values.
 */
using UnityEngine;

public class OCameraManager : MonoBehaviour
{
    public enum ECameraMode : byte
    {
        ECM_BeforeStart,
        ECM_StartMovie,
        ECM_Jumping,
    }
    public enum ECameraConst : byte
    {
        /// <summary>
        /// Number of precomputed random offsets in m_vDashOffsets that the typhoon shake picks
        /// from.
        /// </summary>
        __kDashShakeNumber = 8,
    }
	
	/// <summary>
	/// Rest point for the start-movie shake; refreshed every frame while waiting for start.
	/// </summary>
	public Vector3 m_vBackCameraPos = new Vector3(0.0f,0.0f,0.0f);
	
	public GameObject	m_pCameraObj = null;
	
	public ParticleEmitter m_pSpeedLine = null;
    public ParticleEmitter m_pSpeedLine2 = null;
    /// <summary>
    /// Initial fills this with __kDashShakeNumber horizontal offsets, each x and z in [-0.25,
    /// 0.25]; TickGameCamera adds one per frame while the typhoon is entering or covering.
    /// </summary>
    protected Vector3[] m_vDashOffsets = null;
	
    public SimpleMotionBlur 	m_pMotionBlur	= null;
    public MobileBloom 			m_pBloom		= null;
	public MyFishEye			m_pTwirl		= null;
    /// <summary>
    /// Flash time left. TickGameCamera maps it through Clamp01(rate*0.5), so values above 2 hold a
    /// full flash until they drop below 2.
    /// </summary>
    [HideInInspector]
	public float				m_fFlashRate	= 0.0f;
	
	/// <summary>
	/// Tilts kept in [-1, 1]; sin(rot*pi/2)*2 turns each into up to 2 units of sideways camera
	/// offset.
	/// </summary>
	protected float				m_fLRRot = 0.0f;
	protected float				m_fUDRot = 0.0f;
	/// <summary>
	/// Blend weight, from 0 to 0.8, that pulls the camera toward the player around a ring.
	/// </summary>
	protected float				m_fInRing = 0.0f;
    protected float				m_fShakeTime = 0.0f;
    /// <summary>
    /// While positive, the dash effect runs and the FOV recovery and shake are suppressed.
    /// </summary>
    protected float				m_fDashCameraTime = 0.0f;
    /// <summary>
    /// 0 and 1 push m_fLRRot up and down, 2 and 3 push m_fUDRot up and down; any other value moves
    /// neither.
    /// </summary>
    protected int				m_iDashDir = 0;
    /// <summary>
    /// Offset index used on the previous frame, so the typhoon shake never repeats the same offset
    /// twice in a row; -1 means none yet.
    /// </summary>
    protected int				m_iDashOffsetLast = -1;
	
	/// <summary>
	/// Wires everything by scene lookups and registers itself on the Game object's AInitializer.
	/// SpeedLine2 is optional and stays null when absent, which is why every later use checks it.
	/// </summary>
	public void	EditorFixComponent()
	{
		GameObject.Find("Game").GetComponent<AInitializer>().m_pCamera = this;
		
        m_pCameraObj 	= GameObject.Find("3DCamera") as GameObject;
		
        m_pMotionBlur	= m_pCameraObj.GetComponent<SimpleMotionBlur>();
        m_pBloom		= m_pCameraObj.GetComponent<MobileBloom>();
        m_pSpeedLine	= GameObject.Find("3DCamera/SpeedLine").particleEmitter as ParticleEmitter;
        if(null != GameObject.Find("3DCamera/SpeedLine2") as GameObject)
            m_pSpeedLine2	= GameObject.Find("3DCamera/SpeedLine2").particleEmitter as ParticleEmitter;
		m_pTwirl		= m_pCameraObj.GetComponent<MyFishEye>();
		
		m_vBackCameraPos = m_pCameraObj.transform.position;
	}
	
	public void	Initial( EGameMode eMode )
	{        
        // Resets the effects to idle before play.
        m_pMotionBlur.blurAmount = 0.0f;
        m_pMotionBlur.enabled = false;
        m_pSpeedLine.emit = false;
        if(null != m_pSpeedLine2)
            m_pSpeedLine2.emit = false;
		m_pTwirl.angle = 0.0f;
		
		// The offsets are redrawn on each call, so every run gets its own shake pattern.
		m_vDashOffsets = new Vector3[(int)ECameraConst.__kDashShakeNumber];
		for( int i = 0; i < (int)ECameraConst.__kDashShakeNumber; ++i )
		{
			m_vDashOffsets[i] = new Vector3( Random.Range(-0.25f,0.25f), 0.0f, Random.Range(-0.25f,0.25f) );
		}
        // With m_iUseHD nonzero, fisheye and bloom are switched off, and the later m_iUseHD == 0
        // checks leave the fisheye untouched.
        if(ODataManager.m_iUseHD != 0)
        {
            m_pTwirl.enabled = false;
            m_pBloom.enabled = false;
        }
	}
	
	public void	OnTick( float fDeltaTime )
	{
        // Nothing is updated until a game exists.
        if(null == StaticInfo.m_pGame)
            return;
        
		if(StaticInfo.m_pGame.GetState() == EGameState.EGS_WaitForStart)
        {
            // Waiting: start_movie plays frozen at its first frame so the camera sits at the start
            // pose, and that pose becomes the shake rest point.
            m_pCameraObj.animation.Play("start_movie");
            m_pCameraObj.animation["start_movie"].speed = 0.0f;
            m_pCameraObj.animation["start_movie"].normalizedTime = 0.0f;
			m_vBackCameraPos = m_pCameraObj.transform.position;
            
            m_pSpeedLine.emit = false;
            if(null != m_pSpeedLine2)
            {
                m_pSpeedLine2.emit = false;
                m_pSpeedLine2.ClearParticles();
            }
            
            // Zeroing emission here makes the ramp in the play branch start from nothing each time
            // play begins.
            m_pSpeedLine.minEmission = 0.0f;
            m_pSpeedLine.maxEmission = 0.0f;
            m_pSpeedLine.ClearParticles();
            
            FadeDownEffect(fDeltaTime);
        }
        else if(StaticInfo.m_pGame.GetState() == EGameState.EGS_StartMovie)
		{
            // Unfreezing lets start_movie run on from the frame set while waiting.
            m_pCameraObj.animation["start_movie"].speed = 1.0f;
            m_pSpeedLine.emit = false;
            if(null != m_pSpeedLine2)
            {
                m_pSpeedLine2.emit = false;
                m_pSpeedLine2.ClearParticles();
            }
            m_pSpeedLine.minEmission = 0.0f;
            m_pSpeedLine.maxEmission = 0.0f;
            m_pSpeedLine.ClearParticles();
            FadeDownEffect(fDeltaTime);
        }
        else if(StaticInfo.m_pGame.GetState() == EGameState.EGS_StartMovieMasterMode)
        {
			m_pSpeedLine.emit = false;
            if(null != m_pSpeedLine2)
            {
                m_pSpeedLine2.emit = false;
                m_pSpeedLine2.ClearParticles();
            }
            m_pSpeedLine.minEmission = 0.0f;
            m_pSpeedLine.maxEmission = 0.0f;
            m_pSpeedLine.ClearParticles();
			
			// Vertical shake around the rest point, decaying at half rate, so a 0.3 s shake lasts
			// 0.6 s. With t = Clamp01(time/0.3), offset = sin(6*pi*t*t)*t*1.5: three oscillations
			// that shrink to zero as t reaches 0.
			if(m_fShakeTime > 0.0f && m_fDashCameraTime <= 0.0f)
			{
				m_fShakeTime -= fDeltaTime*0.5f;
				float fShakeT = Mathf.Clamp01(m_fShakeTime/0.3f);
				m_pCameraObj.transform.position = m_vBackCameraPos + new Vector3( 0.0f, 1.0f, 0.0f )*Mathf.Sin(fShakeT*fShakeT*6.0f*Mathf.PI)*fShakeT*1.5f;
			}
            FadeDownEffect(fDeltaTime);
        }
        else if(StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming
            || StaticInfo.m_pGame.GetState() == EGameState.EGS_BeforeQuit
            || StaticInfo.m_pGame.GetState() == EGameState.EGS_GameOver)
		{
            // If play begins before the movie has finished, start_movie jumps to its end pose.
            if(m_pCameraObj.animation["start_movie"].speed < 1.0f
                || m_pCameraObj.animation["start_movie"].normalizedTime < 1.0f)
            {
                m_pCameraObj.animation["start_movie"].speed = 1.0f;
                m_pCameraObj.animation["start_movie"].normalizedTime = 1.0f;
            }
			
		    m_pSpeedLine.emit = true;
            // The second speed line stays off in heavy snow.
            if(null != m_pSpeedLine2 && StaticInfo.m_pWeather.m_eCurrentWeather != EWeather.EW_SnowHeavy)
                m_pSpeedLine2.emit = true;
		    // Min emission rises 2 per second up to 40, and max rises 2.5 per second up to 60,
		    // never below min. From 0, after 10 s min is 20 and max is 25.
		    m_pSpeedLine.minEmission += fDeltaTime*2.0f;
		    m_pSpeedLine.minEmission = Mathf.Clamp( m_pSpeedLine.minEmission, 0.0f, 40.0f );
		    m_pSpeedLine.maxEmission += fDeltaTime*2.5f;
		    m_pSpeedLine.maxEmission = Mathf.Clamp( m_pSpeedLine.maxEmission, m_pSpeedLine.minEmission, 60.0f );
			
			TickGameCamera( fDeltaTime );
			// TickGameCamera decays the ring blend itself during play, so the faster decay below is skipped.
			return;
			
		}
        else
        {
            FadeDownEffect(fDeltaTime);
        }
		
		// Outside play the ring blend decays at 1 per second, ten times faster than inside
		// TickGameCamera.
		if(m_fInRing > 0.0f)
			m_fInRing -= fDeltaTime;
	}
	
	/// <summary>
	/// FOV rises 5 degrees per second toward 60. It snaps to 60 during a dash or when above 60.
	/// Bloom intensity falls 0.5 per second to 0.4, and threshold rises 0.6 per second to 0.6.
	/// </summary>
	public void	FadeDownEffect( float fDeltaTime )
	{
        float fFOV = m_pCameraObj.camera.fieldOfView;
        if(fFOV < 60.0f && m_fDashCameraTime <= 0.0f)
        {
            fFOV += fDeltaTime*5.0f;
            if(fFOV > 60.0f)
            {
                fFOV = 60.0f;
            }
        }
        else
            fFOV = 60.0f;
        m_pCameraObj.camera.fieldOfView = fFOV;
		
		if(m_pBloom.intensity > 0.4f)
		{
			m_pBloom.intensity -= fDeltaTime*0.5f;
			if(m_pBloom.intensity < 0.4f)
			{
				m_pBloom.intensity = 0.4f;
			}
		}
		if(m_pBloom.threshhold < 0.6f)
		{
			m_pBloom.threshhold += fDeltaTime*0.6f;
			if(m_pBloom.threshhold > 0.6f)
			{
				m_pBloom.threshhold = 0.6f;
			}
		}
		
        // Blur is simply switched off; the fisheye is reset only outside HD mode, as in Initial.
        m_pMotionBlur.enabled = false;
        if(ODataManager.m_iUseHD == 0)
        {
            m_pTwirl.angle = 0.0f;
		    m_pTwirl.fisheye = 0.1f;
        }
	}
	
	/// <summary>
	/// Collects tilt, ring blend, FOV recovery, shake, dash, typhoon, black hole and frozen-camera
	/// zoom into position, fFOV and fMotionBlur, then applies them near the end. fMotionBlur starts
	/// at -1, so blur stays off unless a dash or frozen mode 0 sets it.
	/// </summary>
	public void	TickGameCamera( float fDeltaTime )
	{
		
		bool bFisheyeFade = false;
		
		// While m_bGoGoGo, holding the stick past 0.5 tilts at 0.5 per second, with right lowering
		// m_fLRRot. When the player isn't going, tilt returns to 0 at 3 per second; with no player
		// or in the dead zone it returns at 0.3 per second.
		if(null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pInput.m_v2ArrawAxe.x > 0.5f)
			m_fLRRot -= fDeltaTime*0.5f;
		else if(null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pInput.m_v2ArrawAxe.x < -0.5f)
			m_fLRRot += fDeltaTime*0.5f;
		else if(null != StaticInfo.m_pGame.m_pPlayer && !StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
		{
			if(m_fLRRot > 0.0f)
			{
				m_fLRRot -= fDeltaTime*3.0f;
				if(m_fLRRot < 0.0f)
				{ m_fLRRot = 0.0f; }
			}
			else
			{
				m_fLRRot += fDeltaTime*3.0f;
				if(m_fLRRot > 0.0f)
				{ m_fLRRot = 0.0f; }
			}
		}
		else
		{
			if(m_fLRRot > 0.0f)
			{
				m_fLRRot -= fDeltaTime*0.3f;
				if(m_fLRRot < 0.0f)
				{ m_fLRRot = 0.0f; }
			}
			else
			{
				m_fLRRot += fDeltaTime*0.3f;
				if(m_fLRRot > 0.0f)
				{ m_fLRRot = 0.0f; }
			}
		}
		m_fLRRot = Mathf.Clamp(m_fLRRot,-1.0f,1.0f);
		
		// The vertical tilt follows the same rules from the y axis.
		if(null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pInput.m_v2ArrawAxe.y > 0.5f)
			m_fUDRot -= fDeltaTime*0.5f;
		else if(null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pInput.m_v2ArrawAxe.y < -0.5f)
			m_fUDRot += fDeltaTime*0.5f;
		else if(null != StaticInfo.m_pGame.m_pPlayer && !StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
		{
			if(m_fUDRot > 0.0f)
			{
				m_fUDRot -= fDeltaTime*3.0f;
				if(m_fUDRot < 0.0f)
				{ m_fUDRot = 0.0f; }
			}
			else
			{
				m_fUDRot += fDeltaTime*3.0f;
				if(m_fUDRot > 0.0f)
				{ m_fUDRot = 0.0f; }
			}
		}
		else
		{
			if(m_fUDRot > 0.0f)
			{
				m_fUDRot -= fDeltaTime*0.3f;
				if(m_fUDRot < 0.0f)
				{ m_fUDRot = 0.0f; }
			}
			else
			{
				m_fUDRot += fDeltaTime*0.3f;
				if(m_fUDRot > 0.0f)
				{ m_fUDRot = 0.0f; }
			}
		}
		m_fUDRot = Mathf.Clamp(m_fUDRot,-1.0f,1.0f);
		
		// With r = Clamp01(ringTime/0.45), rate = 0.8*(1 - r*r), so ringTime 0.225 gives 0.8*0.75
		// = 0.6. After the ring timer ends, the last value decays by 0.1 per second.
		float fInRingRate = 0.0f;
		if(StaticInfo.m_pGame.m_pPlayer.m_fRingTime > 0.0f)
		{
			fInRingRate = Mathf.Clamp01(StaticInfo.m_pGame.m_pPlayer.m_fRingTime/0.45f);
			fInRingRate = (1.0f - fInRingRate*fInRingRate);
			fInRingRate *= 0.8f;
			m_fInRing = fInRingRate;
		}
		else if(m_fInRing > 0.0f)
		{
			m_fInRing -= fDeltaTime*0.1f;
			fInRingRate = m_fInRing;
		}
		
		// The camera sits 15 above the level height, shifted by the tilts, and is blended by the
		// ring rate toward a point 5 above the player.
		Vector3 v3PlayerPos = StaticInfo.m_pGame.m_pPlayer.transform.position + new Vector3( 0, 5.0f, 0 );
		Vector3 v3TerrarinPos = new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ) + new Vector3(2.0f*Mathf.Sin(m_fLRRot*Mathf.PI*0.5f),  15.0f, 2.0f*Mathf.Sin(m_fUDRot*Mathf.PI*0.5f));
		v3TerrarinPos = v3TerrarinPos*(1.0f-fInRingRate) + v3PlayerPos*fInRingRate;
		
        float fFOV = m_pCameraObj.camera.fieldOfView;
        float fMotionBlur = -1.0f;
        // FOV recovers at 5 per second, or 8 per second below 50, up to 60. At 60 or above, or
        // during a dash, it is left unchanged here.
        if(fFOV < 60.0f && m_fDashCameraTime <= 0.0f)
        {
            fFOV += fDeltaTime*5.0f;
            if(fFOV < 50.0f)
            fFOV += fDeltaTime*3.0f;
            if(fFOV > 60.0f)
            {
                fFOV = 60.0f;
            }
        }
		
		// Full-rate shake along z: a single oscillation sin(2*pi*t*t)*t over 0.3 s.
		if(m_fShakeTime > 0.0f && m_fDashCameraTime <= 0.0f)
		{
			m_fShakeTime -= fDeltaTime;
			float fShakeT = Mathf.Clamp01(m_fShakeTime/0.3f);
			v3TerrarinPos += new Vector3( 0.0f, 0.0f, Mathf.Sin(fShakeT*fShakeT*2.0f*Mathf.PI)*fShakeT )*1.0f;
		}
        
        // A frozen camera cancels any dash.
        if(StaticInfo.m_pGame.m_fFrozenCameraTime > 0.0f)
        {
            m_fDashCameraTime = 0.0f;
        }
        // Rate goes from 0 to 1 as m_fDashCameraTime counts down from ConstantValues.m_fDashTime.
        // The tilt keeps moving in m_iDashDir, FOV becomes 60 - 3*rate, and blur becomes 0.2 +
        // 0.2*sin(pi*rate), peaking at 0.4 mid-dash.
        if(m_fDashCameraTime > 0.0f)
        {
            float fRate = Mathf.Clamp01(1.0f - m_fDashCameraTime/ConstantValues.m_fDashTime);
            if(m_iDashDir == 0)
            {
                m_fLRRot += fDeltaTime*3.0f;
            }
            else if(m_iDashDir == 1)
            {
                m_fLRRot -= fDeltaTime*3.0f;
            }
            else if(m_iDashDir == 2)
            {
                m_fUDRot += fDeltaTime*3.0f;
            }
            else if(m_iDashDir == 3)
            {
                m_fUDRot -= fDeltaTime*3.0f;
            }
			m_fLRRot = Mathf.Clamp(m_fLRRot,-1.0f,1.0f);
			m_fUDRot = Mathf.Clamp(m_fUDRot,-1.0f,1.0f);
			
	        m_pCameraObj.transform.LookAt( new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ) + new Vector3(2.0f*Mathf.Sin(m_fLRRot*Mathf.PI*0.5f),  0.0f, 2.0f*Mathf.Sin(m_fUDRot*Mathf.PI*0.5f)), Vector3.forward );

            m_fDashCameraTime -= fDeltaTime;
            fFOV = 60.0f - fRate*3.0f;
            fMotionBlur = Mathf.Sin(fRate*Mathf.PI)*0.2f + 0.2f;
        }
		
        if(!StaticInfo.m_pGame.m_pTyphoon.CanUse())
        {
            if(StaticInfo.m_pGame.m_pTyphoon.m_eMode == ItemTyphoon.ETyphoon_State.ETS_Enter
                || StaticInfo.m_pGame.m_pTyphoon.m_eMode == ItemTyphoon.ETyphoon_State.ETS_Cover )
            {
				// Draws again until the index differs from last frame's, then requests the fisheye
				// fade.
				int iOffsetID = Random.Range(0, (int)ECameraConst.__kDashShakeNumber);
				while( m_iDashOffsetLast == iOffsetID )
				{ iOffsetID = Random.Range(0, (int)ECameraConst.__kDashShakeNumber); }
				m_iDashOffsetLast = iOffsetID;
				
                v3TerrarinPos += m_vDashOffsets[iOffsetID];
                bFisheyeFade = true;
            }
        }
        if(!StaticInfo.m_pGame.m_pBlackHole.CanUse())
        {
            // Strength = (0.5*sin(1.5*degree) + 1)*enterRate lies between 0.5 and 1.5 times
            // enterRate and narrows FOV by 1.5 per unit. Outside HD mode, the twirl centre follows
            // the black hole's canvas position scaled to 0–1 with y flipped.
            float fEnterRate = StaticInfo.m_pGame.m_pBlackHole.m_fEnterRate;
            float fBlackHole = (Mathf.Sin(StaticInfo.m_pGame.m_pBlackHole.m_fCurrentDegree*1.5f)*0.5f + 1.0f)*fEnterRate;
            if(ODataManager.m_iUseHD == 0)
            {
                if(!m_pTwirl.enabled)
                {
                    m_pTwirl.enabled = true;
                }
                m_pTwirl.angle = fEnterRate * 35.0f;
                m_pTwirl.radius = new Vector2(fEnterRate*0.5f, fEnterRate*0.5f)*0.7f;
                Vector3 v3Pos = Get3DTo2DPos(StaticInfo.m_pGame.m_pBlackHole.transform.position);
                m_pTwirl.center = new Vector2( v3Pos.x/OCanvasManger.m_fWidth, 1.0f - v3Pos.y/OCanvasManger.m_fHeight );
            }
            fFOV = 60.0f - 1.5f*fBlackHole;
        }

		m_pCameraObj.transform.position = v3TerrarinPos;
		
		float fLOD = 1.0f;
		float fLookAtRate = 1.0f;
		if(null != StaticInfo.m_pGame && StaticInfo.m_pGame.m_fFrozenCameraTime > 0.0f
		 && null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
		{
			// fLOD = ((frozenTime - 1.5)/1.5)^2: it is 1 at 0 or 3, 0 at 1.5, and 2.25 gives 0.25.
			// Each frozen mode maps it to how much the aim favours the level centre over the
			// player.
			fLOD = Mathf.Abs(StaticInfo.m_pGame.m_fFrozenCameraTime-1.5f)/1.5f;
			fLOD *= fLOD;
			if(StaticInfo.m_pGame.m_iFrozenMode == 0)
			{
				fLookAtRate = fLOD*0.5f + 0.5f;
			}
			else if(StaticInfo.m_pGame.m_iFrozenMode == 1)
			{
				fLookAtRate = fLOD*0.95f + 0.05f;
			}
			else if(StaticInfo.m_pGame.m_iFrozenMode == 2)
			{
				fLookAtRate = 1.0f;
			}
		}
		
		// Aim blends between the level centre and the player by fLookAtRate, where 1 means the
		// level centre alone.
		if(null != StaticInfo.m_pGame && null != StaticInfo.m_pGame.m_pPlayer)
		    m_pCameraObj.transform.LookAt( new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 )*fLookAtRate + StaticInfo.m_pGame.m_pPlayer.GetPosition()*(1.0f-fLookAtRate), Vector3.forward );
		else if(null != StaticInfo.m_pGame)
		    m_pCameraObj.transform.LookAt( new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ), Vector3.forward );
	    
        // Applies only while frozen time is above 1.5. Mode 0 zooms toward 45 with blur up to 0.8
        // at fLOD 0.5. Modes 1 and 2 zoom toward 50; mode 1 cancels the fisheye fade and mode 2
        // forces it.
        if(fLOD < 1.0f && null != StaticInfo.m_pGame && StaticInfo.m_pGame.m_fFrozenCameraTime > 1.5f)
        {
			if(StaticInfo.m_pGame.m_iFrozenMode == 0)
			{
	            fFOV = 45.0f + fLOD*15.0f;
	            fMotionBlur = Mathf.Sin(fLOD*Mathf.PI)*0.6f + 0.2f;
			}
			else if(StaticInfo.m_pGame.m_iFrozenMode == 1)
			{
				fFOV = 50.0f + fLOD*10.0f;
				bFisheyeFade = false;
			}
			else if(StaticInfo.m_pGame.m_iFrozenMode == 2)
			{
				fFOV = 50.0f + fLOD*10.0f;
				bFisheyeFade = true;
			}
        }
		
			
        m_pCameraObj.camera.fieldOfView = fFOV;
        if(fMotionBlur > 0)
        {
            m_pMotionBlur.enabled = true;
            m_pMotionBlur.blurAmount = fMotionBlur;
        }
		else
        {
            m_pMotionBlur.enabled = false;
        }
		
		// Bloom returns to 0.4 and 0.6 at 0.3 per second, slower than in FadeDownEffect.
		if(m_pBloom.intensity > 0.4f)
		{
			m_pBloom.intensity -= fDeltaTime*0.3f;
			if(m_pBloom.intensity < 0.4f)
			{
				m_pBloom.intensity = 0.4f;
			}
		}
		if(m_pBloom.threshhold < 0.6f)
		{
			m_pBloom.threshhold += fDeltaTime*0.3f;
			if(m_pBloom.threshhold > 0.6f)
			{
				m_pBloom.threshhold = 0.6f;
			}
		}
		
		// A flash overrides bloom: with f = Clamp01(rate*0.5), threshold = 0.6 - 0.58f and
		// intensity = 0.4 + 6f. Rate 1 gives threshold 0.31 and intensity 3.4.
		if(m_fFlashRate > 0.0f)
		{
			m_fFlashRate -= fDeltaTime;
			float fFlash = Mathf.Clamp01(m_fFlashRate*0.5f);
			m_pBloom.threshhold = 0.6f - fFlash*0.58f;
			m_pBloom.intensity = 0.4f + fFlash*6.0f;
		}
		
        if(ODataManager.m_iUseHD == 0)
        {
		    // Fisheye rises toward 0.8 at 0.5/Time.timeScale per second and falls toward 0.1 at
		    // 0.1 per second; either can pass its bound by one step.
		    if(bFisheyeFade)
		    {
			    if(m_pTwirl.fisheye < 0.8f)
			    {
			        m_pTwirl.fisheye += fDeltaTime*0.5f/Time.timeScale;
			    }
		    }
		    else if(m_pTwirl.fisheye > 0.1f)
		    {
			    m_pTwirl.fisheye -= fDeltaTime*0.1f;
		    }
        }
	}
	
	public void ShakeCamera()
	{
		// 0.3 matches the divisor in both shake formulas, so t starts at 1.
		m_fShakeTime = 0.3f;
	}
	
	public void BloomCamera()
	{
		// The tick methods ease these back to 0.6 threshold and 0.4 intensity.
		m_pBloom.threshhold = 0.1f;
		m_pBloom.intensity = 1.0f;
	}
	
	public void BloomCameraBig()
	{
		m_pBloom.threshhold = 0.1f;
		m_pBloom.intensity = 1.5f;
	}
	
	public void FlashCamera()
	{
		m_fFlashRate = 1.0f;
	}
	
	public void FlashCameraBig( float fRate )
	{
		// fRate 1 gives 3, so the full flash holds for about one second before fading.
		m_fFlashRate = 3.0f*fRate;
		ScaleFormMainMenu.GetMenu().FlashScreen(2.0f);
	}
    
    public void SetDashCamera(int iDashDir)
    {
        m_fDashCameraTime = ConstantValues.m_fDashTime;
        m_iDashDir = iDashDir;
    }
	
	public void PutCameraToPlaneGate()
	{
        // Holds start_movie frozen at its end pose.
        m_pCameraObj.animation.Play("start_movie");
        m_pCameraObj.animation["start_movie"].speed = 0.0f;
        m_pCameraObj.animation["start_movie"].normalizedTime = 1.0f;
	}
	
	public void PutCameraBack()
	{
        m_pCameraObj.animation.Play("start_movie");
        m_pCameraObj.animation["start_movie"].speed = 0.0f;
        m_pCameraObj.animation["start_movie"].normalizedTime = 0.0f;
        // Sample applies the first frame at once, so the camera is at the start pose even after
        // Stop.
        m_pCameraObj.animation.Sample();
        m_pCameraObj.animation.Stop();
	}
	
    public Vector3 Get3DTo2DPos( Vector3 v3DPos )
    {
        // Screen y is flipped against the last recorded screen height, then both axes are divided
        // by the draw rates into canvas units.
        Vector3 v3 = m_pCameraObj.camera.WorldToScreenPoint(v3DPos);
        v3.y = (StaticInfo.m_pCanvas.m_fLastScreenHeight - v3.y)/StaticInfo.m_pCanvas.m_fDrawRateY;
        v3.x = v3.x/StaticInfo.m_pCanvas.m_fDrawRateX;
        return v3;
    }
}
