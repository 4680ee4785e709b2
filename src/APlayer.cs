/*
 * Core of the player component, shared by the local player, AI enemies, the network and console
 * duel opponents, and the jump-out figures. InitialPlayer picks a controller by role and caches
 * child objects and emitters by scene path. GoGoGo or Born then starts a round by restoring HP and
 * power and clearing effects. OnTick advances one step of fDeltaTime: it counts down every timer,
 * applies poison ticks, regenerates power, runs the revival flight, and then drives the
 * controller, hearts, animation blending and heartbeat. MoveToWard, DashToward and MoveTo move the
 * pawn, and PlayerAnimation is the one gate for switching clips.
 */
using UnityEngine;
using System;
public partial class APlayer : MonoBehaviour
{
	/// <summary>
	/// Each state maps to a clip in PlayerAnimation. EAS_None is only the starting value, so the
	/// first request always plays. The flip states play nothing.
	/// </summary>
	public enum EAnimationState
	{
		EAS_None = 0,
		EAS_StandIdle = 1,
		EAS_StandIdleNoOffset = 2,
		EAS_StandIdleToTurn = 3,
		EAS_JumpIdle = 4,
		EAS_JumpOff = 5,
		EAS_Idle = 6,
		EAS_Left = 7,
		EAS_Right = 8,
		EAS_Up = 9,
		EAS_Down = 10,
		EAS_FlipLeft = 11,
		EAS_FlipRight = 12,
		EAS_FlyToCamera = 13,
		EAS_Sink = 14,
		EAS_Attacked = 15,
		EAS_Throw = 16,
		EAS_MasterMode = 17,
		EAS_FrozenL = 18,
		EAS_FrozenR = 19,
		EAS_FrozenU = 20,
		EAS_FrozenD = 21,
		EAS_DashL = 22,
		EAS_DashR = 23,
		EAS_DashU = 24,
		EAS_DashD = 25,
		EAS_Dive = 26,
		EAS_ThrowSuper = 27,
	}

	/// <summary>
	/// Names of child objects searched for under the player in InitialPlayer and AttachJatpack.
	/// </summary>
	protected String m_sChickenBoneName = "ChickenDrumstick";
	protected String m_sGrenadeBoneName = "GrenadeIncendiary";
	protected String m_sJatpackBoneName = "GermanSoldier BagJetend";
	protected String m_sMagnetBoneName = "Magnet";
	protected String m_sStarBoneName = "FlashStars";

	/// <summary>
	/// HP is stored with a fixed offset and must be read and written only through GetHp, SetHp and
	/// AddHp. The starting value equals the offset, which reads as 0 HP.
	/// </summary>
	private int m_iHPInner = 456;

	/// <summary>
	/// Stamina, spent by dashing and by using props and regenerated in OnTick. Below
	/// m_fPlayerSlowDownPower, movement drops to 0.3 speed and a death counts as slow.
	/// </summary>
	[HideInInspector]
	public float m_fPower = 100f;

	protected Vector3 m_vBirdOldLocal = new Vector3(0, 0, 0);

	/// <summary>
	/// HP rolled in Born, used to reset the AI's health bar.
	/// </summary>
	[HideInInspector]
	public int m_iAIHPFull = 1;

	/// <summary>
	/// MoveToWard limits: top speed 12 across and 10 forward/back in units per second. Input
	/// accelerates at 60 per second, and release brakes at 35 per second.
	/// </summary>
	protected float m_fMoveSpeedX = 12;

	protected float m_fMoveSpeedY = 10;

	protected float m_fMoveDeltaSpeed = 60;

	protected float m_fMoveStopSpeed = 35;

	/// <summary>
	/// Drift velocity while the camera is frozen, set by FrozenTime.
	/// </summary>
	protected Vector3 m_vFrozenV = new Vector3(0, 0, 0);

	/// <summary>
	/// Dash velocity, 30 units per second along one axis, set by DashToward.
	/// </summary>
	protected Vector3 m_vDashV = new Vector3(0, 0, 0);

	/// <summary>
	/// Countdown to the next super throw; -1 means no burst is running.
	/// </summary>
	[HideInInspector]
	public float m_fAngryTime = -1;

	/// <summary>
	/// Top horizontal and vertical speed for MoveTo.
	/// </summary>
	[HideInInspector]
	public float m_fOpMoveSpeed = 15;

	/// <summary>
	/// m_vMoveToPos is the current target point.
	/// </summary>
	[HideInInspector]
	public Vector3 m_vMoveToPos = new Vector3(0, 0, 0); // 当前目标点

	/// <summary>
	/// Smoothed velocity in MoveTo, also passed to the jetpack.
	/// </summary>
	[HideInInspector]
	public Vector3 m_vCurrentAISpeed = new Vector3(0, 0, 0);

	[HideInInspector]
	public Vector3 m_vLastAISpeed = new Vector3(0f, 0f, 0f);// 上一帧速度

	[HideInInspector]
	public float m_fDeltaSpeedDir = 30; // 方向有误差时，改变方向的速度

	/// <summary>
	/// Per-second growth applied to the smoothed speed in MoveTo before clamping, so it reaches top
	/// speed faster.
	/// </summary>
	[HideInInspector]
	public float m_fDeltaSpeedBoost = 60;

	[HideInInspector]
	public EPlayerRole m_eRole = EPlayerRole.EPR_Player;

	/// <summary>
	/// Gap left before another bullet can cost HP; refilled by BulletHurt and counted down in
	/// OnTick.
	/// </summary>
	protected float m_fLastHitTime = 0.2f;

	/// <summary>
	/// Position saved when a death animation starts.
	/// </summary>
	public Vector3 m_vOldFlyCameraPos = new Vector3(0, 0, 0);

	[HideInInspector]
	public Vector3 m_vBoostStartSpeed = new Vector3(0f, 0f, 0f);

	[HideInInspector]
	public Vector3 m_vBoostChangeSpeed = new Vector3(0f, 0f, 0f);
	[HideInInspector]
	public Vector3 m_vBoostStartOffset = new Vector3(0f, 0f, 0f);
	[HideInInspector]
	public float m_fCurrentSize = 1;

	/// <summary>
	/// Delay between the throws of a super-throw burst.
	/// </summary>
	[HideInInspector]
	public const float AngrySepTime = 0.5f;
	/// <summary>
	/// While true, OnTick refreshes superman to 2 seconds on every tick, so the player never leaves
	/// it.
	/// </summary>
	[HideInInspector]
	public bool m_bSuperSuperPower = false;

	[HideInInspector]
	public OGameManager m_pOwner;

	[HideInInspector]
	public Animation m_pAnimation;

	[HideInInspector]
	public GameObject m_pBirdMeat;

	[HideInInspector]
	public GameObject m_pPropPoint;

	[HideInInspector]
	public ParticleEmitter m_pEatBirdEmiter;

	protected GameObject m_pBirdObj;

	protected Renderer[] m_pBirdRenderers;

	[HideInInspector]
	public ParticleEmitter m_pCatchFireParticle;

	[HideInInspector]
	public ParticleEmitter m_pCatchFireSmokeParticle;

	protected ParticleEmitter m_pShieldParticle;

	[HideInInspector]
	public ParticleEmitter m_pBackToLife1;

	[HideInInspector]
	public ParticleEmitter m_pBackToLife2;

	[HideInInspector]
	public ParticleEmitter m_pSupermanEmitter;

	/// <summary>
	/// Superman time left; damage handlers evade while it is positive. It counts down only while
	/// active, and the emitter stops at 1.5 seconds, before the protection ends.
	/// </summary>
	[HideInInspector]
	public float m_fSupermanOn;

	[HideInInspector]
	public GameObject m_pFaceToCamera;

	[HideInInspector]
	public float m_fConfuseOn;

	[HideInInspector]
	public GameObject m_pConfuseMesh;

	[HideInInspector]
	public float m_fIceOn;

	[HideInInspector]
	public Renderer m_pIceMesh;

	[HideInInspector]
	public float m_fFlashOn;

	[HideInInspector]
	public GameObject m_pFlashMesh;

	/// <summary>
	/// Poison time left; OnTick removes 1 HP at each interval boundary it crosses.
	/// </summary>
	[HideInInspector]
	public float m_fPoisonOn;

	[HideInInspector]
	public ParticleEmitter m_pGasOnEmitter;

	[HideInInspector]
	public float m_fStumOn;
	[HideInInspector]
	public GameObject m_pStumMesh;

	[HideInInspector]
	public float m_fMagOn;
	[HideInInspector]
	public GameObject m_pMagnetMesh;
	[HideInInspector]
	public GameObject m_p1P;
	[HideInInspector]
	public GameObject m_p2P;
	[HideInInspector]
	public TrailRenderer[] m_pSpeedTrail;
	/// <summary>
	/// Dive time left, started at 0.5 by GoRing. While positive the movement code lowers the
	/// player, and bullets, launched bombs and camera hits are ignored.
	/// </summary>
	[HideInInspector]
	public float m_fRingTime = 0;
	/// <summary>
	/// Revival time left, started at 6 by BackToLife and used by OnTick to fly the player back in.
	/// </summary>
	[HideInInspector]
	public float m_fBackToLife = 0;
	protected float m_fLRSpeed = 0;
	protected float m_fUDSpeed = 0;
	/// <summary>
	/// Pose limit from 0 to 1 for the move clips, computed from speed; TickAnimRate eases toward
	/// it.
	/// </summary>
	protected float m_fMaxRate = 0;
	/// <summary>
	/// Holds the dash length plus the recovery gap. MoveToWard uses dash motion while it is above
	/// the gap, and DashToward waits for it to reach 0.
	/// </summary>
	[HideInInspector]
	public float m_fDashTime = 0;
	[HideInInspector]
	public float m_fCatchFireTime = 0;
	/// <summary>
	/// Shrink time left, started by the blue capsule; trails run until it ends.
	/// </summary>
	[HideInInspector]
	public float m_fSmallTime = 0;
	[HideInInspector]
	public float m_fSmallPhase = 0;
	[HideInInspector]
	public int m_iAngryThrow = 0;
	[HideInInspector]
	public OPlayerController m_pController;

	/// <summary>
	/// Current logical animation state, which can differ from the clip Unity is playing while a
	/// one-shot clip blocks changes.
	/// </summary>
	protected EAnimationState m_eAnim = EAnimationState.EAS_None;
	protected float m_fAnimRate = 0.0f;

	/// <summary>
	/// Up to eight full-heart icons and one half-heart icon, found under Hearts; PutHearts
	/// positions them.
	/// </summary>
	protected GameObject[] m_pHeartFull;
	protected GameObject m_pHeartHalf;
	private void Start() {  
	} 

    /// <summary>
    /// GetHp removes the offset SetHp adds, so SetHp(4) followed by GetHp() returns 4. AddHp works
    /// on the stored value, which keeps the same offset.
    /// </summary>
    public int GetHp()
    {
        return m_iHPInner - 456;
    }

    public void SetHp(int iHp)
    {
        m_iHPInner = iHp + 456;
    }

    public void AddHp(int iHp)
    {
        m_iHPInner += iHp;
    }

	/// <summary>
	/// Must run before any other call. It stores the owner, finds the Pawn animation, and creates
	/// the controller that matches the role. Every child object is found by its path under the
	/// player's own name, so the scene hierarchy must match. A missing child stays null and later
	/// code skips it where it checks. The method ends by clearing effects and the dive timer.
	/// </summary>
	public void InitialPlayer(OGameManager pOwner, EPlayerRole eRole) {  
		m_pOwner = pOwner;        
		
		m_pAnimation = GameObject.Find(gameObject.name + "/Pawn").GetComponent<Animation>();  
		m_eRole = eRole;
		// Jumper and Stand both use the jumper controller; only Jumper is switched into jumping
		// mode.
		if(eRole == EPlayerRole.EPR_Jumper)
		{
			m_pController = new OJumperController();
			(m_pController as OJumperController).SetAsJumper();
			m_pController.Initial(this);
		}
		else if(eRole == EPlayerRole.EPR_Stand)
		{
			m_pController = new OJumperController();
			m_pController.Initial(this);
		}
		else if(eRole == EPlayerRole.EPR_Player)
		{
			m_bGoGoGo = false;
			m_pController = new ONativePlayerController();
			m_pController.Initial(this);

			StaticInfo.m_pSound.PutPlayer(this);
		}
		else if(eRole == EPlayerRole.EPR_AI)
		{
			m_bGoGoGo = false;
			m_pController = new OAIController();
			m_pController.Initial(this);
			StaticInfo.m_pSound.PutEnemy(this);
			AttachJatpack();
		}
		else if(eRole == EPlayerRole.EPR_Dual)
		{
			m_bGoGoGo = false;
			m_pController = new ONetworkController();
			m_pController.Initial(this);

			StaticInfo.m_pSound.PutEnemy(this);
		}
		else if(eRole == EPlayerRole.EPR_DualNative)
		{
			m_bGoGoGo = false;
			m_pController = new OConsoleController();
			m_pController.Initial(this);
			(m_pController as OConsoleController).Reset(EConsolePlayer.ECP_P2);

			StaticInfo.m_pSound.PutEnemy(this);
		}

		m_pBirdMeat = AInitializer.FindChildrenWithName(gameObject, m_sChickenBoneName); 
		m_pPropPoint = AInitializer.FindChildrenWithName(gameObject, m_sGrenadeBoneName);
		m_pBirdObj = GameObject.Find(gameObject.name + "/Flybird");  
		m_pMagnetMesh = AInitializer.FindChildrenWithName(gameObject, m_sMagnetBoneName); 
		m_pStumMesh = AInitializer.FindChildrenWithName(gameObject, m_sStarBoneName); 
            
        m_pConfuseMesh = GameObject.Find(gameObject.name + "/FaceToCamera/Concussion");  
		m_pFlashMesh = GameObject.Find(gameObject.name + "/FaceToCamera/Flash");  
		m_p1P = GameObject.Find(gameObject.name + "/FaceToCamera/P1P");  
		m_p2P = GameObject.Find(gameObject.name + "/FaceToCamera/P2P");  

		// Trails come from the animated pawn and stay off until the blue capsule enables them.
		m_pSpeedTrail = m_pAnimation.gameObject.GetComponentsInChildren<TrailRenderer>(); 
		foreach(TrailRenderer pTrail in m_pSpeedTrail)
		{
			pTrail.enabled = false;
		}

		if(null != m_pMagnetMesh)
        {
           m_pMagnetMesh.renderer.enabled = false;
        }
        
        GameObject pCatchFireObj = GameObject.Find(gameObject.name + "/CatchFire"); 
		if(null != pCatchFireObj)
        {
           m_pCatchFireParticle = pCatchFireObj.particleEmitter;
		   m_pCatchFireParticle.emit = false;
        }
		
		pCatchFireObj = null;
		
		pCatchFireObj = GameObject.Find(gameObject.name + "/CatchFireSmoke"); 
		if(null != pCatchFireObj)
        {
           m_pCatchFireSmokeParticle = pCatchFireObj.particleEmitter;
		   m_pCatchFireSmokeParticle.emit = false;
        }

		pCatchFireObj = null;

		pCatchFireObj = GameObject.Find(gameObject.name + "/BackToLife1"); 
		if(null != pCatchFireObj)
        {
           m_pBackToLife1 = pCatchFireObj.particleEmitter;
		   m_pBackToLife1.emit = false;
        }

		pCatchFireObj = null;

		pCatchFireObj = GameObject.Find(gameObject.name + "/BackToLife2"); 
		if(null != pCatchFireObj)
        {
           m_pBackToLife2 = pCatchFireObj.particleEmitter;
		   m_pBackToLife2.emit = false;
        }

		pCatchFireObj = null;


		pCatchFireObj = GameObject.Find(gameObject.name + "/FaceToCamera/SuperMan"); 
		if(null != pCatchFireObj)
        {
           m_pSupermanEmitter = pCatchFireObj.particleEmitter;
		   m_pSupermanEmitter.emit = false;
        }
		
		pCatchFireObj = null;
		pCatchFireObj = GameObject.Find(gameObject.name + "/FaceToCamera/IceMesh"); 
		if(null != pCatchFireObj)
        {
           m_pIceMesh = pCatchFireObj.renderer;
		   m_pIceMesh.enabled = false;
        }

		pCatchFireObj = null;

		pCatchFireObj = GameObject.Find(gameObject.name + "/FaceToCamera/GasOnBody"); 
		if(null != pCatchFireObj)
        {
           m_pGasOnEmitter = pCatchFireObj.particleEmitter;
		   m_pGasOnEmitter.emit = false;
        }

		pCatchFireObj = null;
		
		pCatchFireObj = GameObject.Find(gameObject.name + "/FaceToCamera/Shield"); 
		if(null != pCatchFireObj)
        {
           m_pShieldParticle = pCatchFireObj.particleEmitter;
		   m_pShieldParticle.emit = false;
        }

        m_pFaceToCamera = GameObject.Find(gameObject.name + "/FaceToCamera"); 
        
		if(null != m_pBirdObj)
    	{  
      		m_pBirdRenderers = m_pBirdObj.GetComponentsInChildren<Renderer>();
			m_vBirdOldLocal = m_pBirdObj.transform.localPosition;
			foreach(Renderer pRenderer in m_pBirdRenderers)
			{
				pRenderer.enabled = false;
			}
    	}  

		if(null != m_pBirdMeat)
    	{  
      		m_pBirdMeat.renderer.enabled = false;
    	}  

		if(null != m_pPropPoint)
    	{  
      		m_pPropPoint.renderer.enabled = false;
    	}  

		GameObject pAddPowerObj = GameObject.Find(gameObject.name + "/AddPower"); 
		if(null != pAddPowerObj)
		{
			m_pEatBirdEmiter = pAddPowerObj.particleEmitter;
			m_pEatBirdEmiter.emit = false;
		}
		// Six empty equip slots, filled later by RestartProps.
		m_pEquipedProps = new PropBase[6];
		m_pEquipedProps[0] = null;
		m_pEquipedProps[1] = null;
		m_pEquipedProps[2] = null;
		m_pEquipedProps[3] = null;
		m_pEquipedProps[4] = null;
		m_pEquipedProps[5] = null;

		// Heart icons HP1 to HP8 and HPH start hidden at the origin, facing (270, 0, 0).
		m_pHeartFull = new GameObject[8];
		for(int i = 0 ; i < 8 ; ++i)
		{
			m_pHeartFull[i] = GameObject.Find(gameObject.name + "/Hearts/HP" + (i+1).ToString()); 
			if(null != m_pHeartFull[i])
    		{
				m_pHeartFull[i].renderer.enabled = false;
				m_pHeartFull[i].transform.localEulerAngles = new Vector3(270, 0, 0);
				m_pHeartFull[i].transform.localPosition =  new Vector3(0f, 0, 0);
			}
		}
		m_pHeartHalf = GameObject.Find(gameObject.name + "/Hearts/HPH"); 
		if(null != m_pHeartHalf)
    	{
			m_pHeartHalf.renderer.enabled = false;
			m_pHeartHalf.transform.localEulerAngles = new Vector3(270, 0, 0);
			m_pHeartHalf.transform.localPosition =  new Vector3(0f, 0, 0);
		}
		
		ClearBuffers();
		m_fRingTime = 0;

	}

	/// <summary>
	/// Does nothing for a model without the jetpack bone. Otherwise it loads the shared prefab
	/// once, creates an instance named after the player, and faces it against the player's forward
	/// with the real down direction as up. It then links it to the bone and parents it to the
	/// player.
	/// </summary>
	public void AttachJatpack()
	{
		GameObject pJP = AInitializer.FindChildrenWithName(gameObject, m_sJatpackBoneName); 
		if(null == pJP)
		{ // 没有备背包的模型
			return;
		}
		if(null == m_pAIJatpackPrefab)
		{
			m_pAIJatpackPrefab = Resources.Load("Player/Jatpack", typeof(GameObject)) as GameObject;
		}
		var go = Instantiate(m_pAIJatpackPrefab) as GameObject;
		if(go != null)
		{
			go.name = gameObject.name + "Jatpack";
			go.transform.LookAt(-transform.forward, -ConstantValues.m_v3RealDownDir);
			m_pJatpack = go.GetComponent<AJatpack>();
			m_pJatpack.Initial(this, pJP);
		}
		m_pJatpack.transform.parent = transform;
	}

	/// <summary>
	/// Starts a round for the local session: the player becomes active, HP and power go to full,
	/// and the idle loop plays. Movement, dash, meat and fire state are reset, effects are cleared
	/// and the equip slots are reloaded. In a connected network game the player also starts with 4
	/// seconds of superman.
	/// </summary>
	public void GoGoGo() {  
		m_bGoGoGo = true;  
		m_iGoShopState = 0;
		if(null != m_pBirdObj)
		{ 
			foreach(Renderer pRenderer in m_pBirdRenderers)
			{
				pRenderer.enabled = false;
			}
		}

		SetHp(ConstantValues.m_iPlayerFullHP);  
		m_fPower = ConstantValues.m_fPlayerFullPower;  

		m_pAnimation.CrossFade("IdleNoGun", 0.001f, PlayMode.StopAll);  
		m_pAnimation["IdleNoGun"].speed = 1.0f;  
		m_pAnimation["IdleNoGun"].wrapMode = WrapMode.Loop;  
		m_eAnim = EAnimationState.EAS_Idle;
		if(null != m_pBirdMeat)
		{
			m_pBirdMeat.renderer.enabled = false;
		}

		m_fLRSpeed = 0;
		m_fUDSpeed = 0;
		m_fDashTime = 0;
		m_vDashV = new Vector3(0, 0, 0);
		m_vFrozenV = new Vector3(0, 0, 0);

		if(null != m_pEatBirdEmiter)
		{  
			m_pEatBirdEmiter.emit = false;  
		}  
		if(null != m_pBirdMeat)
		{  
			m_pBirdMeat.renderer.enabled = false;  
		}  
		if(null != m_pCatchFireParticle)
		{  
			m_pCatchFireParticle.emit = false;  
		}  
		if(null != m_pCatchFireSmokeParticle)
		{  
			m_pCatchFireSmokeParticle.emit = false;  
		}
		if(null != m_pBackToLife1)
		{  
			m_pBackToLife1.emit = false;  
		}
		ClearBuffers();
		RestartProps();
		
		if(StaticInfo.m_pNetwork.m_bConnected)
		{
			SmallSuperMan();
		}
		m_fRingTime = 0;
	}   

	/// <summary>
	/// Master mode: a normal start, then HP set to 4, the first three slots emptied and the player
	/// burning for 3 seconds.
	/// </summary>
	public void GoGoGoMaster()
	{
		GoGoGo();
		SetHp(4);
		m_pEquipedProps[0] = null;
		m_pEquipedProps[1] = null;
		m_pEquipedProps[2] = null;
		CatchFire();
		m_fRingTime = 0;
	}	

	/// <summary>
	/// Respawns at vPos. Random.Range(-2, 2) on ints yields -2 to 1, so HP is full - 2 to full + 1,
	/// clamped to 4 to 16, and that value also becomes the AI's full HP. An AI is then moved to a
	/// random x and z within the x limit, 20 units above the level. Its jetpack, health bar and
	/// controller are reset there.
	/// </summary>
	public void Born(Vector3 vPos) 
	{  
		m_bGoGoGo = true;  
		ClearBuffers();

		transform.rotation = Quaternion.identity;  
		transform.position = vPos;  
 
		m_pAnimation.CrossFade("IdleNoGun", 0.001f, PlayMode.StopAll);  
		m_pAnimation["IdleNoGun"].speed = 1.0f;  
		m_pAnimation["IdleNoGun"].wrapMode = WrapMode.Loop;  

		SetHp(Mathf.Clamp(ConstantValues.m_iPlayerFullHP + UnityEngine.Random.Range(-2,2), 4, 16));
		m_iAIHPFull = GetHp();
		m_fPower = ConstantValues.m_fPlayerFullPower;

		if(m_eRole == EPlayerRole.EPR_AI)
		{
			float fLevelY = StaticInfo.m_pGame.GetLevelY();
			transform.position =new Vector3(UnityEngine.Random.Range(-ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x), fLevelY + 20, UnityEngine.Random.Range(-ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x));
			if(null != m_pJatpack)
			{
				m_pJatpack.Reset();
			}
			OAIController pController = m_pController as OAIController;
			if(null != pController)
            {
				pController.m_pBloodLine.Reset(m_iAIHPFull);
				pController.OnAIBorn();
			}
		}

		m_fRingTime = 0;
	}

	/// <summary>
	/// Burning lasts 3 seconds; OnTick stops both emitters when it ends.
	/// </summary>
	public void CatchFire()
	{
		m_pCatchFireParticle.emit = true;
		m_pCatchFireSmokeParticle.emit = true;
		m_fCatchFireTime = 3;
	}

	/// <summary>
	/// Starts a 0.5 second dive. MoveToWard lowers the player by up to 25 units, or 40 during a
	/// dash, as the timer runs down.
	/// </summary>
	public void GoRing()
	{
		m_fRingTime = 0.5f;
		PlayerAnimation(EAnimationState.EAS_Dive);
	}

	/// <summary>
	/// Only a player who is out of the round can be revived. The bird is reset and shown, and the
	/// player is placed 3 limit-lengths along the down direction from the level centre. OnTick runs
	/// the 6 second flight back from there.
	/// </summary>
	public void BackToLife()
	{
		if(m_bGoGoGo)
		{
			return;
		}
		if(null != m_pBirdObj)
    	{  
			m_pBirdObj.transform.localPosition = m_vBirdOldLocal;
			foreach(Renderer pRenderer in m_pBirdRenderers)
			{
				pRenderer.enabled = true;
			}
    	}  
		float fLevelY = StaticInfo.m_pGame.GetLevelY();
		transform.position = new Vector3(0, fLevelY, 0) + ConstantValues.m_v3RealDownDir * 3 * ConstantValues.m_v2PlayerLimit.y;
		m_fBackToLife = 6;
		m_pAnimation.CrossFade("IdleNoGun", 0.001f, PlayMode.StopAll);  
		m_pAnimation["IdleNoGun"].speed = 1.0f;  
		m_pAnimation["IdleNoGun"].wrapMode = WrapMode.Loop; 
		m_fRingTime = 0;
	}

	/// <summary>
	/// Checks run in order. Stun pins the player to the level height and ignores input. Confuse
	/// inverts input. Ice or low power cuts speed to 0.3, and shrinking boosts it. A frozen camera
	/// applies drift, and a dash applies dash motion; otherwise stick input drives inertial
	/// movement.
	/// </summary>
	public void MoveToWard(Vector2 vDir, float fDeltaTime) {  
		if(m_fStumOn > 0)
		{
			float fLevelY = StaticInfo.m_pGame.GetLevelY();
			transform.position = new Vector3(transform.position.x, fLevelY, transform.position.z);
			return;
		}
		
		if(m_fConfuseOn > 0)
		{
			vDir = -vDir;
		}
		float fSpeed = 1;
		if(m_fPower < ConstantValues.m_fPlayerSlowDownPower || m_fIceOn > 0)
		{
			fSpeed = 0.3f;
		}
		if(m_fSmallTime > 0)
		{
			// For any shrink time between 0 and m_fFullSmallTime the unclamped term is
			// non-negative, so the clamp gives 0 and the factor is 2. A frozen player under shrink
			// therefore moves at 0.3 × 2 = 0.6.
			float fOffset = Mathf.Clamp(-Mathf.Abs(ConstantValues.m_fFullSmallTime * 0.5f - m_fSmallTime) + (ConstantValues.m_fFullSmallTime * 0.5f), -1f, 0);
			fSpeed *= (2 + fOffset); // 一半时间移动速度翻倍
		}

        if(StaticInfo.m_pGame.m_fFrozenCameraTime > 0 && StaticInfo.m_pGame.m_iFrozenMode == 0)
        {
			// Frozen camera in mode 0: the player drifts by m_vFrozenV at the level height,
			// clamped to the arena, and input is ignored.
			transform.position = Vector3.Scale(transform.position + m_vFrozenV * fDeltaTime, new Vector3(1, 0, 1)) + new Vector3(0, StaticInfo.m_pGame.GetLevelY(), 0) ;  
			float fx = transform.localPosition.x;  
			fx = Mathf.Clamp(fx, -ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x);  
			  
			float fz = transform.localPosition.z;  
			fz = Mathf.Clamp(fz, -ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y);  
			// 冻住时不能加速    
			transform.position = new Vector3(fx,m_pOwner.GetLevelY(),fz);   
			return;
        }

		float fY = 0;
		// Dash phase. The rate (t - gap) / t starts at the dash length over the total and falls to
		// 0 as the timer reaches the gap, so the dash slows to a stop.
		if(m_fDashTime > ConstantValues.m_fDashSep) 
		{
			float fDashRate = (m_fDashTime - ConstantValues.m_fDashSep) / m_fDashTime;
			transform.position = Vector3.Scale(transform.position + m_vDashV * fDeltaTime * fDashRate, new Vector3(1, 0, 1)) + new Vector3(0, StaticInfo.m_pGame.GetLevelY(), 0) ;  
			float fx = transform.localPosition.x;  
			fx = Mathf.Clamp(fx, -ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x);  
			  
			float fz = transform.localPosition.z;  
			fz = Mathf.Clamp(fz, -ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y);  

			if(m_fRingTime > 0)
			{
				m_fRingTime -= fDeltaTime;
				float fRate = Mathf.Clamp01((0.5f - m_fRingTime) / 0.5f);
				fY = -40 * fRate ;
			}
			else
            {
				// Outside a dive, height offset from the level eases back: it drops 3 per second
				// when above 5 × dt, rises 5 per second when below -8 × dt, and snaps to 0 in
				// between.
				fY = transform.position.y - m_pOwner.GetLevelY();
				if(fY > 5 * fDeltaTime)
				{
					fY -= 3 * fDeltaTime;
				}
				else if(fY < -8 * fDeltaTime)
				{
					fY += 5 * fDeltaTime;
				}
				else
				{
					fY = 0;
				}
			}
			// 冲刺时候高度保持
			transform.position = new Vector3(fx, m_pOwner.GetLevelY() + fY ,fz);   

			return;
		}

        EAnimationState eChoice = EAnimationState.EAS_Idle;
		m_fMaxRate = 0;
		
		// Square root on each clamped axis makes small stick input stronger; 0.25 becomes 0.5.
		Vector2 vAdjustDir = vDir;
		vAdjustDir.x = Mathf.Clamp(vAdjustDir.x, -1.0f, 1.0f);
		vAdjustDir.y = Mathf.Clamp(vAdjustDir.y, -1.0f, 1.0f);
        vAdjustDir.x = vAdjustDir.x >= 0 ? Mathf.Sqrt(vAdjustDir.x) : -Mathf.Sqrt(-vAdjustDir.x);
        vAdjustDir.y = vAdjustDir.y >= 0 ? Mathf.Sqrt(vAdjustDir.y) : -Mathf.Sqrt(-vAdjustDir.y);

        // Holding a direction accelerates at 60 per second. The result is clamped to ±10 and
        // scaled by the adjusted input, so a half-pushed stick caps lower. On release the speed
        // brakes at 35 per second and snaps to 0 once it is within one frame of braking.
        if(vDir.y < -0.1f) {
			// 纵向支持惯性滑动
			m_fUDSpeed -= fDeltaTime * m_fMoveDeltaSpeed;
			m_fUDSpeed = Mathf.Clamp(m_fUDSpeed, -m_fMoveSpeedY, m_fMoveSpeedY) * Mathf.Abs(vAdjustDir.y);
		}
		else if(vDir.y > 0.1f){
			m_fUDSpeed += fDeltaTime * m_fMoveDeltaSpeed;
			m_fUDSpeed = Mathf.Clamp(m_fUDSpeed, -m_fMoveSpeedY, m_fMoveSpeedY) * Mathf.Abs(vAdjustDir.y);
		}
		else if(m_fUDSpeed <= m_fMoveStopSpeed * fDeltaTime && m_fUDSpeed >= -m_fMoveStopSpeed * fDeltaTime){
			m_fUDSpeed = 0;
		}
		else if(m_fUDSpeed > 0) {
			m_fUDSpeed -= m_fMoveStopSpeed * fDeltaTime;
		}
		else if(m_fUDSpeed < 0) {
			m_fUDSpeed += m_fMoveStopSpeed * fDeltaTime;	
		}

		// Vertical speed above 1 picks the forward or back pose. The pose reaches full at half of
		// top speed; for example, 5 × 2 / 10 gives 1.
		if(m_fUDSpeed > 1){
			eChoice = EAnimationState.EAS_Up;
			m_fMaxRate = Mathf.Clamp01(m_fUDSpeed * 2 / m_fMoveSpeedY);
		}
		else if(m_fUDSpeed < -1){
			eChoice = EAnimationState.EAS_Down;
			m_fMaxRate = Mathf.Clamp01(m_fUDSpeed * -2 / m_fMoveSpeedY);
		}

		// Horizontal input and speed are checked after vertical, so sideways motion overrides the
		// forward and back pose when both apply.
		if(vDir.x > 0.1f) {
			m_fLRSpeed += fDeltaTime * m_fMoveDeltaSpeed;
			eChoice = EAnimationState.EAS_Right;
			m_fLRSpeed = Mathf.Clamp(m_fLRSpeed, -m_fMoveSpeedX, m_fMoveSpeedX) * Mathf.Abs(vAdjustDir.x);
		}
		else if(vDir.x < -0.1f){
			m_fLRSpeed -= fDeltaTime * m_fMoveDeltaSpeed;
			eChoice = EAnimationState.EAS_Left;
			m_fLRSpeed = Mathf.Clamp(m_fLRSpeed, -m_fMoveSpeedX, m_fMoveSpeedX) * Mathf.Abs(vAdjustDir.x);
		}
		else if(m_fLRSpeed <= fDeltaTime * m_fMoveStopSpeed && m_fLRSpeed >= fDeltaTime * -m_fMoveStopSpeed) {
			m_fLRSpeed = 0;
		}
		else if(m_fLRSpeed > 0) {
			m_fLRSpeed -= m_fMoveStopSpeed * fDeltaTime;
		}
		else if(m_fLRSpeed < 0) {
			m_fLRSpeed += m_fMoveStopSpeed * fDeltaTime;	
		}

		// Horizontal pose example: a speed of 6 gives 6 × 2 / 12 = 1, the full lean.
		if(m_fLRSpeed > 1){
			eChoice = EAnimationState.EAS_Right;
			m_fMaxRate = Mathf.Clamp01(m_fLRSpeed * 2 / m_fMoveSpeedX);
		}
		else if(m_fLRSpeed < -1){
			eChoice = EAnimationState.EAS_Left;
			m_fMaxRate = Mathf.Clamp01(m_fLRSpeed * -2 / m_fMoveSpeedX);
		}

		   
        
        // Position is clamped to the arena limits: x within ±x limit, z within ±y limit.
        float fMoveX = transform.localPosition.x + m_fLRSpeed * fDeltaTime * fSpeed;  
        fMoveX = Mathf.Clamp(fMoveX, -ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x);  
          
        float fMoveZ = transform.localPosition.z + m_fUDSpeed * fDeltaTime * fSpeed;  
        fMoveZ = Mathf.Clamp(fMoveZ, -ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y);  

        if(m_fRingTime > 0)
		{
			m_fRingTime -= fDeltaTime;
			float fRate = Mathf.Clamp01((0.5f - m_fRingTime) / 0.5f);
			fY = -25 * fRate ;
		}
		else
		{
			// Gravity m_fDownSpeed pulls the player first. The offset from the level is then cut
			// in steps that shrink as it gets smaller. At dt = 1/60, an offset above 0.3 moves by
			// 0.2 per frame, and one below 1.5 × dt snaps to 0.
			float fOriginY = transform.position.y - ConstantValues.m_fDownSpeed * fDeltaTime;
			fY = fOriginY - m_pOwner.GetLevelY();

			if(Mathf.Abs(fY) > 18 * fDeltaTime)
			{
				fY -= Mathf.Sign(fY) * 12 * fDeltaTime;
			}
            else if (Mathf.Abs(fY) > 12 * fDeltaTime)
            {
                fY -= Mathf.Sign(fY) * 8 * fDeltaTime;
            }
            else if (Mathf.Abs(fY) > 8 * fDeltaTime)
            {
                fY -= Mathf.Sign(fY) * 5 * fDeltaTime;
            }
            else if (Mathf.Abs(fY) > 5 * fDeltaTime) 
            {
				fY -= Mathf.Sign(fY) * 3 * fDeltaTime;
            }
            else if (Mathf.Abs(fY) > 3 * fDeltaTime)
            {
                fY -= Mathf.Sign(fY) * 2 * fDeltaTime;
            }
			else if(Mathf.Abs(fY) > 2 * fDeltaTime)
			{
                fY -= Mathf.Sign(fY) * 1.5f * fDeltaTime;
			}
			else if(Mathf.Abs(fY) > 1.5f * fDeltaTime)
			{
				fY -= Mathf.Sign(fY) * 1f * fDeltaTime;
			}
			else
			{
				fY = 0;
			}
		}
		transform.position = new Vector3(fMoveX,m_pOwner.GetLevelY() + fY ,fMoveZ);   

		PlayerAnimation(eChoice);  

	}  

	/// <summary>
	/// Returns true only when a dash starts. It refuses while stunned, dashing, under a frozen
	/// camera or confused, and low power also shows a hint and plays an error sound. The dominant
	/// stick axis picks the direction, and a tie goes to vertical with y ≤ 0 meaning back. The
	/// timer covers the dash plus the recovery gap.
	/// </summary>
	public bool DashToward(Vector2 vDir) {
		if(m_fStumOn > 0)
		{
			return false;
		}
		if(m_fDashTime <= 0 && StaticInfo.m_pGame.m_fFrozenCameraTime <= 0)
		{
			if(m_fPower < ConstantValues.m_fPlayerDashPower)
			{
				ScaleFormMainMenu.GetMenu().HintPower();
				StaticInfo.m_pSound.PlayerUISound(EUISound.EUIS_Error);
				return false;
			}

			if(m_fStumOn > 0 || m_fConfuseOn > 0)
			{
				return false;
			}

			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_Dash, StaticInfo.m_pNetwork.m_bConnected));
			StaticInfo.m_pGame.TrainningOnDash();
			m_fPower -= ConstantValues.m_fPlayerDashPower;

			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Dash);
			StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Exciting);
			// After paying for the dash, dropping below the slow threshold plays the tired sound.
			if(m_fPower < ConstantValues.m_fPlayerSlowDownPower)
			{
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Tired);
			}
			
			m_fDashTime = ConstantValues.m_fDashTime + ConstantValues.m_fDashSep;
			if(Mathf.Abs(vDir.x) > Mathf.Abs(vDir.y))
			{
				if(vDir.x < 0) 
				{
					PlayerAnimation(EAnimationState.EAS_DashL);
					m_vDashV = new Vector3(-30, 0, 0);
					StaticInfo.m_pCamera.SetDashCamera(0);
				}
				else
				{
					PlayerAnimation(EAnimationState.EAS_DashR);
					m_vDashV = new Vector3(30, 0, 0);
					StaticInfo.m_pCamera.SetDashCamera(1);
				}
			}
			else
			{
				if(vDir.y > 0)
				{
					PlayerAnimation(EAnimationState.EAS_DashU);
					m_vDashV = new Vector3(0, 0, 30);
					StaticInfo.m_pCamera.SetDashCamera(2);
				}
				else{
					PlayerAnimation(EAnimationState.EAS_DashD);
					m_vDashV = new Vector3(0, 0, -30);
					StaticInfo.m_pCamera.SetDashCamera(3);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Not applied to AI. The player drifts away from the rocket at twice the offset per second.
	/// Setting the dash timer to the gap keeps dash motion off while blocking a new dash until it
	/// runs out. The lean plays only when sideways motion dominates, |x| × 3 &gt; |z|, and drifting
	/// toward +x plays FrozenL.
	/// </summary>
	public void FrozenTime(Vector3 vRocketPos) {
		if(m_eRole == EPlayerRole.EPR_AI)
		{
			return;
		}

		m_vFrozenV = -(vRocketPos - transform.position) * 2;
		m_fDashTime = ConstantValues.m_fDashSep;
		if(Mathf.Abs(m_vFrozenV.x) * 3 > Mathf.Abs(m_vFrozenV.z))
		{
			if(m_vFrozenV.x > 0)
			{
				PlayerAnimation(EAnimationState.EAS_FrozenL);
			}
			else{
				PlayerAnimation(EAnimationState.EAS_FrozenR);
			}
		}
	}


	/// <summary>
	/// Target-following movement used for AI and remote players. A stunned AI only moves toward 2
	/// below the level height.
	/// </summary>
	public void MoveTo(Vector3 vPosInPanel, bool bRealMove, float fDeltaTime) {
		if(m_fStumOn > 0 && m_eRole == EPlayerRole.EPR_AI)
		{
			float fLevelY = StaticInfo.m_pGame.GetLevelY();
			float fHeight = fLevelY - 2 - transform.position.y;
			if(Mathf.Abs(fHeight) > fDeltaTime * m_fOpMoveSpeed * 1.5f)
			{
				transform.position = transform.position + new Vector3(0, m_fOpMoveSpeed, 0) * fDeltaTime * ((fHeight>0) ? 1 : -1);
			}
			else
			{
				transform.position = new Vector3(transform.position.x, fLevelY - 2, transform.position.z);
			}
			return;
		}
		Vector3 vProperMove = new Vector3(0, 0, 0);
		// A new target is taken only when it moved at least 0.5 units on the ground plane, which
		// ignores jitter.
		if(bRealMove)
		{
			vPosInPanel.y = 0;
			if((vPosInPanel - m_vMoveToPos).sqrMagnitude < 0.5f * 0.5f)
			{
				// ignore too small motion change
			}
			else
			{
				m_vMoveToPos = vPosInPanel;
			}
		}
		

		Vector3 vV = Vector3.Scale(m_vMoveToPos - transform.position, new Vector3(1, 0, 1));
		// Velocity blends toward the offset at 30 per second; at dt = 1/60 half of each comes
		// through. The length then grows by 1 + 60 × dt and is clamped to the top speed, which is
		// 0.3 × top speed on ice.
		m_vCurrentAISpeed = m_vCurrentAISpeed * (1 - m_fDeltaSpeedDir * fDeltaTime) + vV * m_fDeltaSpeedDir * fDeltaTime;
        float fSpeed = ((m_fIceOn > 0) ? 0.3f : 1) ;
		float fLen = m_vCurrentAISpeed.magnitude;
		fLen = fLen * (1 + m_fDeltaSpeedBoost * fDeltaTime);
		fLen = Mathf.Clamp(fLen, 0, m_fOpMoveSpeed * fSpeed);
		m_vCurrentAISpeed = m_vCurrentAISpeed.normalized * fLen;

		// Within about a third of one frame's travel, the player snaps onto the target and stops.
		if(vV.sqrMagnitude < m_fOpMoveSpeed * m_fOpMoveSpeed * fSpeed * fSpeed * fDeltaTime * fDeltaTime * 0.1f)
		{
			m_vCurrentAISpeed = new Vector3(0, 0, 0);
			vProperMove = m_vMoveToPos;
			vProperMove.y = 0;
		}
		else
		{
			vProperMove = transform.position + m_vCurrentAISpeed * fDeltaTime;
			vProperMove.y = 0;
		}
		

		float fLevelY2 = StaticInfo.m_pGame.GetLevelY();
		float fHeight2 = fLevelY2 - 2 - transform.position.y;
		// Height moves toward 2 below the level at top speed, and snaps once within 1.5 frames of
		// travel.
		if(Mathf.Abs(fHeight2) > fDeltaTime * m_fOpMoveSpeed * 1.5f)
		{
			vProperMove.y = transform.position.y;
			transform.position = vProperMove + new Vector3(0, m_fOpMoveSpeed, 0) * fDeltaTime * ((fHeight2>0) ? 1 : -1);
		}
		else
		{
			transform.position = vProperMove + new Vector3(0, fLevelY2 - 2, 0);

		}
		
		EAnimationState eChoice = EAnimationState.EAS_Idle;

		// Above 20 percent of top speed, the dominant ground axis picks the lean and its pose
		// share. Slower motion plays idle.
		if(fLen > 0.2f * m_fOpMoveSpeed)
		{
			if(Mathf.Abs(m_vCurrentAISpeed.x) > Mathf.Abs(m_vCurrentAISpeed.z))
			{
				if(m_vCurrentAISpeed.x > 0) 
				{
					eChoice = EAnimationState.EAS_Right;
					m_fMaxRate = Mathf.Clamp01(m_vCurrentAISpeed.x / m_fOpMoveSpeed);
				}
				else
				{
					eChoice = EAnimationState.EAS_Left;
					m_fMaxRate = Mathf.Clamp01(- m_vCurrentAISpeed.x / m_fOpMoveSpeed);
				}
			}
			else
			{
				if(m_vCurrentAISpeed.z > 0)
				{
					eChoice = EAnimationState.EAS_Up;
					m_fMaxRate = Mathf.Clamp01(m_vCurrentAISpeed.z / m_fOpMoveSpeed);
				}
				else{
					eChoice = EAnimationState.EAS_Down;
					m_fMaxRate = Mathf.Clamp01(- m_vCurrentAISpeed.z / m_fOpMoveSpeed);
				}
			}
		}

		PlayerAnimation(eChoice);

		if(null != m_pJatpack)
		{
			m_pJatpack.OnTick(fDeltaTime, m_vCurrentAISpeed);
		}
	}  

	public Vector3 GetPosition() {  
		return transform.position; 
	}

    /// <summary>
    /// While the game is paused, the animation and the pawn's skinned renderer are switched off;
    /// they are switched back on on the first frame after the pause ends.
    /// </summary>
    public void LateUpdate()
    {
        if (null == m_pAnimation)
        {
            return;
        }
		if(StaticInfo.m_pGame.GetState() == EGameState.EGS_Pause)
		{
			if(m_pAnimation.enabled)
			{
				m_pAnimation.enabled = false;
				m_pAnimation.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
			}
            return;
		}
		if(!m_pAnimation.enabled)
		{
			m_pAnimation.enabled = true;
			m_pAnimation.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		}
    }

	/// <summary>
	/// Network opponents skip every effect timer, which leaves their state to the remote side. Hit
	/// spacing, dash time, power, revival, controller, hearts, animation and facing still run for
	/// every role.
	/// </summary>
	public void OnTick(float fDeltaTime)
	{
		if(m_eRole != EPlayerRole.EPR_Dual)
		{
			if(m_fSmallTime > 0)
			{
				m_fSmallTime -= fDeltaTime;
				if(m_fSmallTime <= 0)
				{
					foreach(TrailRenderer pTrail in m_pSpeedTrail)
					{
						pTrail.enabled = false;
					}
				}
			}

			// Each expiry uses up one throw, re-arms while throws remain, and fires a fire bomb at
			// a random point in the arena. Launcher 1 marks the local player and 2 the console
			// opponent.
			if(m_fAngryTime > 0)
			{
				m_fAngryTime -= fDeltaTime;
				if(m_fAngryTime < 0)
				{
					m_iAngryThrow--;
					if(m_iAngryThrow > 0)
					{
						m_fAngryTime = AngrySepTime;
					}
					PlayerAnimation(EAnimationState.EAS_ThrowSuper);
					SBulletInfo bullet = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
					if(m_eRole == EPlayerRole.EPR_Player)
					{
						bullet.m_iLauncher = 1;
					}
                    if (m_eRole == EPlayerRole.EPR_DualNative)
                    {
                        bullet.m_iLauncher = 2;
                    }
					bullet.m_vEnd = new Vector3(UnityEngine.Random.Range(-ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x), m_pOwner.GetLevelY(), UnityEngine.Random.Range(-ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y));
					bullet.m_eType = ItemBase.EItemType.EIT_Bomb_Fire;
					m_pOwner.FireBullet(bullet);

				}
			}

			if(m_bSuperSuperPower)
			{
				m_fSupermanOn = 2;
				m_pSupermanEmitter.emit = true;
			}

			// Superman and each effect below count down only while the player is active, so a dead
			// player's timers freeze.
			if(m_fSupermanOn > 0 && m_bGoGoGo)
			{
				m_fSupermanOn -= fDeltaTime;
				if(m_fSupermanOn <= 1.5f)
				{
					m_pSupermanEmitter.emit = false;
				}
			}

			if(m_fConfuseOn > 0 && m_bGoGoGo)
			{
				m_fConfuseOn -= fDeltaTime;
				if(m_fConfuseOn <= 0)
				{
					if(null != m_pConfuseMesh)
					{  
						m_pConfuseMesh.renderer.enabled = false;  
					}  
				}
				else if(null != m_pConfuseMesh)
				{
					// The confuse icon spins 360 degrees per second around its local z axis.
					m_pConfuseMesh.transform.localEulerAngles = m_pConfuseMesh.transform.localEulerAngles +  360 * fDeltaTime * new Vector3(0, 0, 1);
				}
			}


			if(m_fIceOn > 0 && m_bGoGoGo)
			{
				m_fIceOn -= fDeltaTime;
				if(m_fIceOn <= 0)
				{
					if(null != m_pIceMesh)
					{  
						m_pIceMesh.enabled = false;  
					} 
				}
			}

			if(m_fFlashOn > 0 && m_bGoGoGo)
			{
				m_fFlashOn -= fDeltaTime;
				if(m_fFlashOn <= 0)
				{
					if(null != m_pFlashMesh)
					{  
						m_pFlashMesh.renderer.enabled = false;  
					} 
				}
			}
				

			if(m_fPoisonOn > 0 && m_bGoGoGo)
			{ 
				m_fPoisonOn -= fDeltaTime; 
				float fScale = 1;
				// The cloth upgrade reduces poison for the local player by stretching the damage
				// interval to 5 / fScale seconds. With a 20 percent reduction that is 6.25
				// seconds.
				if(m_eRole == EPlayerRole.EPR_Player && StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].GetGrade() > 0 && !m_pOwner.m_bNativeDeul)
				{
					Upgrade_Cloth pCloth = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth] as Upgrade_Cloth;
					float fRate = pCloth.m_iValues[pCloth.GetGrade()-1] * 0.01f;
					fScale = 1 - fRate;
				}
				// Damage lands when the timer crosses a multiple of the interval this tick.
				// Without cloth, 300 seconds at 5 seconds per tick costs up to 60 HP.
				if(Mathf.FloorToInt(m_fPoisonOn / (5/fScale)) != Mathf.FloorToInt((m_fPoisonOn + fDeltaTime) / (5/fScale)))
				{
					AddHp(-1);
					if(m_eRole == EPlayerRole.EPR_Player)
					{
						StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Hurt);
						StaticInfo.m_pGame.GetHurt();
						ScaleFormMainMenu.GetMenu().PoisonHurt();
					}
					
					// Only an exact 0 ends the player here; the local player sinks with a poison
					// cause, and an AI is knocked away.
					if(GetHp() == 0)
					{
						if(m_eRole == EPlayerRole.EPR_Player)
						{
                            if(!m_bGameCenterPurePoisonSend)
                            {
                                m_bGameCenterPurePoisonSend = true;
							    StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_pure_poison);
                            }

							CheckDieWay(EPlayerDieWay.EPD_Poison);
							Sink();
							return;
						}
						else if(m_eRole == EPlayerRole.EPR_AI)
						{
							StaticInfo.m_pSound.PlayEnemySound(EPlayerSound.EPS_Hurt);
							BoostAway();
							return;
						}
					}
				}
			}

			if(m_fStumOn > 0 && m_bGoGoGo)
			{
				m_fStumOn -= fDeltaTime;
				if(m_fStumOn <= 0)
				{
					if(null != m_pStumMesh)
					{  
						m_pStumMesh.GetComponentInChildren<Renderer>().enabled = false;  
					} 
				}
				else if(null != m_pStumMesh)
				{
					// While stunned, the stars face the camera and spin 360 degrees per second.
					m_pStumMesh.transform.LookAt(StaticInfo.m_pCamera.m_pCameraObj.transform, m_pStumMesh.transform.up);

					m_pStumMesh.transform.localEulerAngles = m_pStumMesh.transform.localEulerAngles +  360 * fDeltaTime * new Vector3(0, 0, 1);
				}
			}

			if(m_fMagOn > 0 && m_bGoGoGo)
			{
				m_fMagOn -= fDeltaTime;
				if(m_fMagOn <= 0)
				{
					m_pMagnetMesh.renderer.enabled = false; 
				} 
				else if(m_bGoGoGo)
				{  
					// A magnetised player is pulled at 3 units per second toward the other active
					// player when that player is magnetised too.
					if(null != StaticInfo.m_pGame.m_pPlayer && this != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pGame.m_pPlayer.m_fMagOn > 0)
					{
						transform.position += (StaticInfo.m_pGame.m_pPlayer.transform.position - transform.position).normalized * fDeltaTime * 3;
					}
					if(null != StaticInfo.m_pGame.m_pOpPlayer && this != StaticInfo.m_pGame.m_pOpPlayer && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo && StaticInfo.m_pGame.m_pOpPlayer.m_fMagOn > 0)
					{
						transform.position += (StaticInfo.m_pGame.m_pOpPlayer.transform.position - transform.position).normalized * fDeltaTime * 3;
					}
				}  
			}

			if(m_fMeatTime > 0 && m_bGoGoGo)
			{
				m_fMeatTime -= fDeltaTime;
				if(m_fMeatTime <= 0)
				{
					if(null != m_pBirdMeat)
					{ 
						m_pBirdMeat.renderer.enabled = false;  
						m_pEatBirdEmiter.emit = false;  
					}
				}
			}

			if(m_fCatchFireTime > 0 && m_bGoGoGo)
			{
				m_fCatchFireTime -= fDeltaTime;
				if(m_fCatchFireTime <= 0)
				{
					if(null != m_pCatchFireParticle)
					{ 
						m_pCatchFireParticle.emit = false;  
						m_pCatchFireSmokeParticle.emit = false;  
					}
				}
			}
        }

        if (m_fLastHitTime > 0)
        {
            m_fLastHitTime -= fDeltaTime;
        }

		if(m_fDashTime > 0)
		{
			m_fDashTime -= fDeltaTime;
		}

		// Power regenerates toward full while active. Meat multiplies the rate: the high factor
		// with the bird collection outside a native duel, the low factor otherwise. The result is
		// clamped to the range 0 to full.
		if(m_fPower < ConstantValues.m_fPlayerFullPower && m_bGoGoGo)
		{
			m_fPower += fDeltaTime * ConstantValues.m_fPlayerPowerRecover * (m_fMeatTime > 0 ? ((StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Bird) && !m_pOwner.m_bNativeDeul) ? ConstantValues.m_fPlayerPowerChickenBustH : ConstantValues.m_fPlayerPowerChickenBustL) : 1f);
			m_fPower = Mathf.Clamp(m_fPower, 0, ConstantValues.m_fPlayerFullPower);
		}

		// Revival flight. Between 6 and 3 seconds, the rate (t - 3) / 3 moves the player from the
		// start point to the level centre; at 4.5 seconds it is halfway. Crossing 2 seconds
		// triggers one bloom, clears effects and starts 5 seconds of superman. From 3 seconds on,
		// the bird slides away at 3 units per second.
		if(m_fBackToLife > 0)
		{
			m_fBackToLife -= fDeltaTime;
			float fFlyRate = Mathf.Clamp01((m_fBackToLife - 3) / 3);
			float fLevelY = StaticInfo.m_pGame.GetLevelY();
			Vector3 vOldTop = new Vector3(0, fLevelY, 0) + ConstantValues.m_v3RealDownDir * 3 * ConstantValues.m_v2PlayerLimit.y;
			transform.position = vOldTop * fFlyRate + (1-fFlyRate) * new Vector3(0, fLevelY, 0);

			if(m_fBackToLife <= 2 && m_fBackToLife + fDeltaTime > 2)
			{
				StaticInfo.m_pCamera.BloomCameraBig();
				if(null != m_pBackToLife1)
				{
					m_pBackToLife1.emit = false;
				}

				ClearBuffers();

				m_pSupermanEmitter.emit = true;  
				m_fSupermanOn = 5;  
				
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_BackLife);
			}
			if(m_fBackToLife <= 3)
			{
				m_pBirdObj.transform.localPosition += ConstantValues.m_v3RealDownDir * -3 * fDeltaTime;
			}
		}

		// The controller runs after the timers, so it sees this tick's effect state; hearts and
		// animation follow it.
		m_pController.OnTick(fDeltaTime);
        
		PutHearts();

		TickAnimRate(fDeltaTime);

		
		if(null != m_pFaceToCamera)
		{
			m_pFaceToCamera.transform.LookAt(StaticInfo.m_pCamera.m_pCameraObj.transform, Vector3.forward);
		}

		// The heartbeat sound is switched on at exactly 1 HP and off otherwise, on every tick.
		if(m_eRole == EPlayerRole.EPR_Player)
		{ 
			if(GetHp() == 1)
			{
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_HeartBeatOn);
			}
			else{
				StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_HeartBeatOff);
			}
		}
	}


    public EAnimationState GetCurrentAnim()
    {
        return m_eAnim;
    }
	/// <summary>
	/// Returns without change for the current state. While Attacked is playing, only death, dash
	/// and dive can interrupt it. While a dash, throw or dive clip plays, Attacked, Idle and the
	/// four move states are refused, so that clip finishes first. Move states play their clip
	/// paused at speed 0, and TickAnimRate scrubs it.
	/// </summary>
	public void PlayerAnimation(EAnimationState eAnim) {  
        if (m_eAnim == eAnim)  
        {  
            return;  
        }  
          
		if(eAnim != EAnimationState.EAS_FlyToCamera && eAnim != EAnimationState.EAS_Sink && eAnim != EAnimationState.EAS_DashR
			&& eAnim != EAnimationState.EAS_DashL && eAnim != EAnimationState.EAS_DashU && eAnim != EAnimationState.EAS_DashD 
			&& eAnim != EAnimationState.EAS_Dive && m_eAnim == EAnimationState.EAS_Attacked && m_pAnimation.isPlaying)
        {
            return;
        }

		if(m_eAnim == EAnimationState.EAS_DashL || m_eAnim == EAnimationState.EAS_DashR || m_eAnim == EAnimationState.EAS_DashU  || m_eAnim == EAnimationState.EAS_DashD || m_eAnim == EAnimationState.EAS_Throw  || m_eAnim == EAnimationState.EAS_ThrowSuper || m_eAnim == EAnimationState.EAS_Dive)
		{
			if(m_pAnimation.isPlaying)
			{
				if(eAnim == EAnimationState.EAS_Attacked || eAnim == EAnimationState.EAS_Idle || eAnim == EAnimationState.EAS_Left || eAnim == EAnimationState.EAS_Right ||eAnim == EAnimationState.EAS_Up ||eAnim == EAnimationState.EAS_Down)
				{
					return;
				}
			}
		}

		m_eAnim = eAnim;  
  
		  
		switch(m_eAnim)  
		{  
			// "Jumpout start" “等着跳” “看前方的动态”
			case EAnimationState.EAS_StandIdle:  
			{  
				m_pAnimation.CrossFade("JumpoutIdle", 0.001f, PlayMode.StopAll);  
				m_pAnimation["JumpoutIdle"].speed = 1.0f;  
				m_pAnimation["JumpoutIdle"].wrapMode = WrapMode.Loop;  
			}break;  
			case EAnimationState.EAS_StandIdleNoOffset:  
			{  
				m_pAnimation.CrossFade("FPSIdle", 0.01f, PlayMode.StopAll);  
				m_pAnimation["FPSIdle"].speed = 1.0f;  
				m_pAnimation["FPSIdle"].wrapMode = WrapMode.Loop; 
			}break;  
			// "JumpReady end" 库存里面 从等着慢慢转回来  
			case EAnimationState.EAS_StandIdleToTurn:  
			{  
				// The turn clip marks the player as not ready; TickAnimRate starts the ready loop
				// when it ends.
				m_bOnJumpReady = false;
				m_pAnimation.CrossFade("JumpoutIntroturn",  0.1f, PlayMode.StopAll);  
				m_pAnimation["JumpoutIntroturn"].speed = 1.0f;  
				m_pAnimation["JumpoutIntroturn"].wrapMode = WrapMode.Once;  
			}break;  
			// "look back" “袋子里面等着”  
			case EAnimationState.EAS_JumpIdle:  
			{  
				m_pAnimation.CrossFade("JumpoutReady", 0.01f, PlayMode.StopAll);  
				m_pAnimation["JumpoutReady"].speed = 1.0f;  
				m_pAnimation["JumpoutReady"].wrapMode = WrapMode.Loop;  
				
				m_bOnJumpReady = true;
			}break;  
			// "JumpOff Start" “跳跳跳”  
			case EAnimationState.EAS_JumpOff:  
			{  
				m_pAnimation.CrossFade("JumpoutJumpShort", 0.1f, PlayMode.StopAll);  
				m_pAnimation["JumpoutJumpShort"].speed = 1.0f;  
				m_pAnimation["JumpoutJumpShort"].wrapMode = WrapMode.Once;  
			}break;  

			// JumpSolder "IdleNoGun" “没枪空转”  
			case EAnimationState.EAS_Idle:  
			{  
				m_pAnimation.CrossFade("IdleNoGun", 0.3f, PlayMode.StopAll);  
				m_pAnimation["IdleNoGun"].speed = 1.0f;  
				m_pAnimation["IdleNoGun"].wrapMode = WrapMode.Loop;  
			}break; 
			case EAnimationState.EAS_Left:  
			{  
				m_pAnimation.Play("Left");
				m_fAnimRate = 0.0f;
				m_pAnimation["Left"].normalizedTime = 0.0f;
				m_pAnimation["Left"].speed = 0.0f;
				m_pAnimation["Left"].wrapMode = WrapMode.Once;  
			}break;     
			case EAnimationState.EAS_Right:  
			{  
				m_pAnimation.Play("Right");
				m_fAnimRate = 0.0f;
				m_pAnimation["Right"].normalizedTime = 0.0f;
				m_pAnimation["Right"].speed = 0.0f;
				m_pAnimation["Right"].wrapMode = WrapMode.Once;  
			}break;   
			case EAnimationState.EAS_Up:  
			{  
				m_pAnimation.Play("Forward");
				m_fAnimRate = 0.0f;
				m_pAnimation["Forward"].normalizedTime = 0.0f;
				m_pAnimation["Forward"].speed = 0.0f;
				m_pAnimation["Forward"].wrapMode = WrapMode.Once;  
			}break;  
			case EAnimationState.EAS_Down:  
			{  
				m_pAnimation.Play("Back");
				m_fAnimRate = 0.0f;
				m_pAnimation["Back"].normalizedTime = 0.0f;
				m_pAnimation["Back"].speed = 0.0f;
				m_pAnimation["Back"].wrapMode = WrapMode.Once;  
			}break;  
			case EAnimationState.EAS_FlipLeft:  
			{  
			}break;  
			case EAnimationState.EAS_FlipRight:  
			{  
			}break; 

			case EAnimationState.EAS_FlyToCamera:  
			{  
				m_pAnimation.CrossFade("FaceToCamera", 0.3f, PlayMode.StopAll);  
				m_pAnimation["FaceToCamera"].speed = 1.0f;  
				m_pAnimation["FaceToCamera"].wrapMode = WrapMode.Once;  
			}break;  

			case EAnimationState.EAS_Sink:  
			{  
				m_pAnimation.CrossFade("Death", 0.1f, PlayMode.StopAll);  
				m_pAnimation["Death"].speed = 0.5f;  
				m_pAnimation["Death"].wrapMode = WrapMode.Once;  
			}break; 
			case EAnimationState.EAS_Attacked:  
			{  
				m_pAnimation.CrossFade("Attacked", 0.1f, PlayMode.StopAll);  
				m_pAnimation["Attacked"].speed = 1f;  
				m_pAnimation["Attacked"].wrapMode = WrapMode.Once;  
			}break; 

            case EAnimationState.EAS_FrozenL: 
            { 
                m_pAnimation.CrossFade("BulletTimeLeft", 0.05f, PlayMode.StopAll);  
                m_pAnimation["BulletTimeLeft"].speed = 1f;  
                m_pAnimation["BulletTimeLeft"].wrapMode = WrapMode.Once;  
			}break;
			case EAnimationState.EAS_FrozenR:  
			{  
				m_pAnimation.CrossFade("BulletTimeRight", 0.05f, PlayMode.StopAll);  
				m_pAnimation["BulletTimeRight"].speed = 1f;  
				m_pAnimation["BulletTimeRight"].wrapMode = WrapMode.Once;  
			}break; 

			case EAnimationState.EAS_DashL:
            {
                m_pAnimation.CrossFade("RollingLeft", 0.01f, PlayMode.StopAll);  
                m_pAnimation["RollingLeft"].speed = 1.5f;  
                m_pAnimation["RollingLeft"].wrapMode = WrapMode.Once;  
			}break;
			case EAnimationState.EAS_DashR:  
			{  
				m_pAnimation.CrossFade("RollingRight", 0.01f, PlayMode.StopAll);  
				m_pAnimation["RollingRight"].speed = 1.5f;  
				m_pAnimation["RollingRight"].wrapMode = WrapMode.Once;  
			}break; 
			case EAnimationState.EAS_DashU:  
			{  
				m_pAnimation.CrossFade("RollingFront", 0.01f, PlayMode.StopAll);  
				m_pAnimation["RollingFront"].speed = 1.5f;  
				m_pAnimation["RollingFront"].wrapMode = WrapMode.Once;  
			}break; 
			case EAnimationState.EAS_DashD:  
			{  
				m_pAnimation.CrossFade("RollingBack", 0.01f, PlayMode.StopAll);  
				m_pAnimation["RollingBack"].speed = 1.5f;  
				m_pAnimation["RollingBack"].wrapMode = WrapMode.Once;  
			}break; 

			case EAnimationState.EAS_Dive:  
			{  
				m_pAnimation.CrossFade("Dive", 0.1f, PlayMode.StopAll);  
				m_pAnimation["Dive"].speed = 0.8f;  
				m_pAnimation["Dive"].wrapMode = WrapMode.Once;  
			}break;  
			 
			case EAnimationState.EAS_Throw:  
			{  
				m_pAnimation.CrossFade("Throw", 0.01f, PlayMode.StopAll);  
				m_pAnimation["Throw"].speed = 1.0f;  
				m_pAnimation["Throw"].wrapMode = WrapMode.Once;  
			}break;  
            case EAnimationState.EAS_ThrowSuper:
            {
                m_pAnimation.CrossFade("ThrowSuper", 0.01f, PlayMode.StopAll);  
                m_pAnimation["ThrowSuper"].speed = 1.5f;  
                m_pAnimation["ThrowSuper"].wrapMode = WrapMode.Once;  
			}break;

			case EAnimationState.EAS_MasterMode:  
			{  
				m_pAnimation.CrossFade("JumpoutMasterMode", 0.01f, PlayMode.StopAll);  
				m_pAnimation["JumpoutMasterMode"].speed = 1f;  
				m_pAnimation["JumpoutMasterMode"].wrapMode = WrapMode.Once;  
			}break; 
		}  
  
	}   
  
	/// <summary>
	/// Scrubs the paused move clips toward m_fMaxRate at 3 per second, so a full lean takes 1/3
	/// second. A lower limit cuts the pose at once through the clamp. It also switches the finished
	/// intro turn into the ready loop.
	/// </summary>
	public void TickAnimRate(float fDeltaTime) {  
		switch(m_eAnim)  
		{  
			case EAnimationState.EAS_StandIdleToTurn:  
			{  
				if(!m_pAnimation.isPlaying) 
				{  
					m_pAnimation.CrossFade("JumpoutReady", 0.1f, PlayMode.StopAll);  
					m_pAnimation["JumpoutReady"].speed = 1.0f;  
					m_pAnimation["JumpoutReady"].wrapMode = WrapMode.Loop;  

					m_bOnJumpReady = true;
				}  
			}break;  
			case EAnimationState.EAS_Left:  
			{  
				m_fAnimRate += fDeltaTime * 3;
				m_fAnimRate = Mathf.Clamp(m_fAnimRate, 0, m_fMaxRate);
				m_pAnimation["Left"].normalizedTime = m_fAnimRate;

			}break;     
			case EAnimationState.EAS_Right:  
			{  
				m_fAnimRate += fDeltaTime * 3;
				m_fAnimRate = Mathf.Clamp(m_fAnimRate, 0, m_fMaxRate);
				m_pAnimation["Right"].normalizedTime = m_fAnimRate;
			}break;   
			case EAnimationState.EAS_Up:  
			{  
				m_fAnimRate += fDeltaTime * 3;
				m_fAnimRate = Mathf.Clamp(m_fAnimRate, 0, m_fMaxRate);
				m_pAnimation["Forward"].normalizedTime = m_fAnimRate;
			}break;  
			case EAnimationState.EAS_Down:  
			{  
				m_fAnimRate += fDeltaTime * 3;
				m_fAnimRate = Mathf.Clamp(m_fAnimRate, 0, m_fMaxRate);
				m_pAnimation["Back"].normalizedTime = m_fAnimRate;
			}break;  
			case EAnimationState.EAS_FlipLeft:  
			{  
			}break;  
			case EAnimationState.EAS_FlipRight:  
			{  
			}break;  
		}  
	}  

	/// <summary>
	/// AI loses a fixed 3 HP whatever iHurt is, and is knocked away below 1 HP. The local player
	/// loses iHurt, starts burning, and dies with a bomb cause at 0 or below. Inactive players,
	/// network opponents, superman and GoShop protection take nothing.
	/// </summary>
	public void TickBombHurt(int iHurt)
	{
		if(!m_bGoGoGo)
		{
			return;
		}
		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return;
		}
        if (m_fSupermanOn > 0)
        {
            return;
		}
		if(m_eRole == EPlayerRole.EPR_AI)
		{
			AddHp(-3);
			if(GetHp() < 1)
			{
				SetHp(0);
				BoostAway();
			}
			return;
		}
		if(m_eRole == EPlayerRole.EPR_Player && null != StaticInfo.m_pGame.m_pGoShop  && !StaticInfo.m_pGame.m_pGoShop.CanUse() && StaticInfo.m_pGame.m_pGoShop.IsEat())
		{
            return;
		}
		
		AddHp(-iHurt);
		StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Hurt);

		CatchFire();
		StaticInfo.m_pGame.GetHurt();
		ScaleFormMainMenu.GetMenu().BombHurt();
		if(GetHp() <= 0)
		{
			SetHp(0);
			CheckDieWay(EPlayerDieWay.EPD_Bomb);
			Sink();
		}
	}

	/// <summary>
	/// Like TickBombHurt, with a fixed amount. The local player loses 1 with the bomb collection
	/// unlocked, or 3 otherwise. In a native duel it is always 3, and AI always loses 3.
	/// </summary>
	public void ExplodeHurt()
	{
		if(!m_bGoGoGo)
		{
			return;
		}

		if(m_eRole == EPlayerRole.EPR_Dual)
		{
			return;
		}
        if (m_fSupermanOn > 0)
        {
            return;
		}

		if(m_eRole == EPlayerRole.EPR_AI)
		{
			AddHp(-3);
			if(GetHp() < 1)
			{
				SetHp(0);
				BoostAway();
			}
			return;
		}
		if(m_eRole == EPlayerRole.EPR_Player && null != StaticInfo.m_pGame.m_pGoShop  && !StaticInfo.m_pGame.m_pGoShop.CanUse() && StaticInfo.m_pGame.m_pGoShop.IsEat())
		{
            return;
		}
        if(!StaticInfo.m_pGame.m_bNativeDeul)
        {
		    AddHp((StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Bomb) && !m_pOwner.m_bNativeDeul) ? -1 : -3);
        }
        else
        {
            AddHp(-3);
        }
		StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Hurt);

		CatchFire();
		StaticInfo.m_pGame.GetHurt();
		ScaleFormMainMenu.GetMenu().BombHurt();
        if(GetHp() <= 0)
		{
			SetHp(0);
			CheckDieWay(EPlayerDieWay.EPD_Bomb);
			Sink();
		}
	}
};  
