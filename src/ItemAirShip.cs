/*
 * Runs an airship boss item that flies a fixed cycle of moves and can be shot down. Once launched,
 * OnTick counts m_fMoveTime down and steps m_eMove from right-side cannons to left-side cannons to
 * the upward bomb run, and reaching EASM_FinalMove calls Gone. Each side move eases the ship along
 * one shared Bezier line and fires the live turrets on that side at scheduled countdown times. The
 * per-turret hits in m_iHps and the hull hits in m_iMainHP are lowered by HitByPlayer and
 * HitByPlayerPart and shown through the blood line. When the hull reaches zero the state becomes
 * EIS_BeforeGone, and OnTick then drops the ship, sprays coins, blows it up and calls Gone.
 * EditorFixComponents fills the component arrays, FixComponents allocates the runtime arrays, and
 * Launch needs both done first.
 */
using UnityEngine;

public class ItemAirShip : ItemBase
{
	public enum EAirShipMove
	{
		EASM_None,
		EASM_RightCannon,
		EASM_LeftCannon,
		EASM_Up,
		EASM_FinalMove,
	}

	protected BezierLine	m_pCannonMove;
	protected BezierLine	m_pUpLaunchMove;
	
	public Animation[]			m_pCannonAnimation;
	public GameObject[]			m_pRealCannon;
	public Transform[]			m_pCannonPos;
	
	public Renderer[]			m_pBrokenCannon;
	public Renderer[]			m_pRealCannonMesh;
	
	public Renderer[]		m_pMainShip;
	
	public Animation		m_pDoorAnimation;
	public GameObject 		m_pLeftBombPos;
	public GameObject 		m_pRightBombPos;
	
	protected ABloodLine	m_pBloodLine;
	public Renderer[]		m_pBombs;
	protected float			m_fIceBombTime;
	protected float			m_fFlashBombTime;

	/// <summary>
	/// Turret i uses index i for its fire emitter and i + 8 for its smoke emitter.
	/// </summary>
	public ParticleEmitter[]		m_pCannonFire;//8 Fire 9-16 Smoke
	public ParticleEmitter[]		m_pCannonExplode;
	
	public ParticleEmitter			m_pMainFire;
	public ParticleEmitter			m_pMainSmoke;
	
	public ParticleEmitter			m_pBigExplode;
	public ParticleEmitter			m_pSmallExplode;
	
	public Renderer			m_pMainBody;
	protected bool			m_bBigExlode = false;
	protected bool			m_bGameCenterKillAirshipSend = false;
	
	protected int			m_iLoopBurn = 1;
	protected int			m_iExplodeChannel = 2;
	
	public AudioClip		m_pAirshipLaunch;
	public AudioClip		m_pAirshipBurn;
	public AudioClip		m_pAirshipFly;
	public AudioClip		m_pAirshipOpen;
	public AudioClip		m_pAirshipClose;
	public AudioClip		m_pAirshipExplode;
	
	protected int			m_iLoopFly;
	
	/// <summary>
	/// The current move. The side and Up move handlers read it, and so does HitByPlayer to decide
	/// which parts a fire bomb can damage.
	/// </summary>
	[HideInInspector]public EAirShipMove	m_eMove;
	/// <summary>
	/// Countdown in seconds for the current move. Every scheduled event is stored as a countdown
	/// value, so larger numbers happen earlier.
	/// </summary>
	protected float			m_fMoveTime;
	protected APlayer		m_pTargetPlayer;
	protected bool			m_bCannonOpenFire;
	protected float			m_fRandomFireAngle;
	/// <summary>
	/// Per turret (first index, 0 to 7), twelve fire times in countdown seconds, filled by
	/// StartMove for the side about to fire.
	/// </summary>
	protected float[,]		m_fRandomFireTime;
	/// <summary>
	/// 0 means the door is closed and waiting to open, 1 means open and waiting to close, 2 means
	/// closed again for the rest of the move.
	/// </summary>
	protected int			m_iDoorOpenState;
	protected float			m_fDoorRate;
	/// <summary>
	/// Six bomb-drop times in countdown seconds, 2 s apart, with the first 3 s after the door-open
	/// threshold.
	/// </summary>
	protected float[]		m_fPlaceBombTime;
	/// <summary>
	/// Remaining hits per turret, set to 2 by Launch. A value of 0 marks the turret as destroyed,
	/// which stops its firing and blocks further damage.
	/// </summary>
	protected int[]			m_iHps;
	protected float[]		m_iCannonSplash;
	protected bool			m_bMainFireOn;
	
	/// <summary>
	/// Bullet paths prepared at a turret's fire time and released 0.2 s and 0.4 s later. Both reset
	/// to invalid once released.
	/// </summary>
	protected SBulletInfo	m_pLastBullet1 = SBulletInfo.invalid;
	protected SBulletInfo	m_pLastBullet2 = SBulletInfo.invalid;
	
	protected float			m_fOpenDoorTime = 20.0f;
	protected float			m_fCloseDoorTime = 10.0f;
	
	/// <summary>
	/// Ship velocity recorded by TickMoveUp and then used as the starting velocity for the fall in
	/// OnTick.
	/// </summary>
	protected Vector3	m_vLastSpeed = new Vector3(0.0f, 0.0f, 0.0f);
	
	/// <summary>
	/// Launch overwrites this with 2 each time the ship is launched.
	/// </summary>
	protected int			m_iMainHP = 80;
	

	
	
	// Use this for initialization
	override public void EditorFixComponents ()
	{
		// Paths below are built from this object's own name, so each lookup assumes the hierarchy
		// under it keeps these child names.
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_AirShip;
		m_bCheckPlayer = false;
		m_bAttackable = false;
		
		m_pCannonAnimation = new Animation[8];
		m_pRealCannon = new GameObject[8];
		m_pBrokenCannon = new Renderer[8];
		m_pCannonPos = new Transform[16];
		m_pRealCannonMesh = new Renderer[8];
		m_pCannonFire = new ParticleEmitter[16];
		m_pCannonExplode = new ParticleEmitter[8];
		// Turrets 0 to 3 are Turrent_L1 to L4 and turrets 4 to 7 are Turrent_R1 to R4. For
		// example, i = 4 gives R1. Each turret has two muzzles, FireEffectL at index i and
		// FireEffectR at index i + 8.
		for(int i=0;i<8;++i)
		{
			string prename = (i < 4)? "/BarrageBalloon/Turrent_L" + (i + 1).ToString() : "/BarrageBalloon/Turrent_R" + (i - 3).ToString() ;
			m_pRealCannon[i] = GameObject.Find(this.gameObject.name + prename + "/BarrageBalloonTurretBarrels");
			m_pRealCannonMesh[i] = GameObject.Find(this.gameObject.name + prename + "/BarrageBalloonTurretBarrels/BarrageBalloonTurretBarrelSphere").renderer;
			m_pCannonAnimation[i] = m_pRealCannon[i].animation;
			m_pBrokenCannon[i] = GameObject.Find(this.gameObject.name + prename + "/BarrageBalloonTurretDestroyed").renderer;
			m_pCannonPos[i] = GameObject.Find(this.gameObject.name + prename + "/BarrageBalloonTurretBarrels/FireEffectL").transform;
			m_pCannonPos[i + 8] = GameObject.Find(this.gameObject.name + prename + "/BarrageBalloonTurretBarrels/FireEffectR").transform;
			m_pCannonFire[i] = GameObject.Find(this.gameObject.name + prename + "/Fire").particleEmitter;
			m_pCannonFire[i+8] = GameObject.Find(this.gameObject.name + prename + "/Smoke").particleEmitter;
			m_pCannonExplode[i] = GameObject.Find(this.gameObject.name + prename + "/Explode").particleEmitter;
		}
		
		GameObject BarrageBalloonObj = GameObject.Find(this.gameObject.name + "/BarrageBalloon");
		m_pMainShip = BarrageBalloonObj.GetComponentsInChildren<Renderer>();
		
		GameObject BarrageBalloonDoorObj = GameObject.Find(this.gameObject.name + "/BarrageBalloon/BarrageBalloonDoor");
		m_pDoorAnimation = BarrageBalloonDoorObj.animation;
		
		m_pLeftBombPos = GameObject.Find(this.gameObject.name + "/BarrageBalloon/Bombs/ClusterBombL");
		m_pRightBombPos = GameObject.Find(this.gameObject.name + "/BarrageBalloon/Bombs/ClusterBombR");
		m_pBombs = GameObject.Find(this.gameObject.name + "/BarrageBalloon/Bombs").GetComponentsInChildren<Renderer>();

		
		
		m_pMainFire = GameObject.Find(this.gameObject.name + "/Fire").particleEmitter;
		m_pMainSmoke = GameObject.Find(this.gameObject.name + "/Smoke").particleEmitter;
		
		m_pBigExplode = GameObject.Find(this.gameObject.name + "/Explode").particleEmitter;
		m_pSmallExplode = GameObject.Find(this.gameObject.name + "/SmallExplode").particleEmitter;
		
		m_pMainBody = GameObject.Find(this.gameObject.name + "/BarrageBalloon/Barrage Balloon").renderer;
		
		// These set up sound channels 0, 1 and 2. Later code uses channel 0 for launch, fly and
		// explosion, channel 1 for the burn loop, and channel 2 for the door.
		AddSound(1, 0, 5);
		AddSound(1, 1, 256);
		AddSound(0, 2, 256);
	}
	
	override public void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		// Both side moves share this one line, and the left move mirrors it on the x axis.
		m_pCannonMove = GameObject.Find("LeftCannonLine").GetComponent<BezierLine>();
		m_pCannonMove.UseAsGame();
		m_pUpLaunchMove = GameObject.Find("UpLaunch").GetComponent<BezierLine>();
		m_pUpLaunchMove.UseAsGame();
		
		for(int i=0;i<8;++i)
		{
			m_pCannonAnimation[i].Stop();
			m_pCannonAnimation[i]["Fire"].wrapMode = WrapMode.Once;
			m_pCannonFire[i].emit = false;
			m_pCannonFire[i+8].emit = false;
			m_pCannonExplode[i].emit = false;
		}
		foreach(Renderer renderer in m_pBrokenCannon)
		{
			if(null != renderer)
			{
				renderer.enabled = false;
			}
		}
		
		// Filled per move by StartMove. The array is eight turrets by twelve shots.
		m_fRandomFireTime = new float[8, 12];
		
		m_fPlaceBombTime = new float[6];
		for(int i=0;i<6;++i)
		{
			m_fPlaceBombTime[i] = ConstantValues.m_fAirShipOpenGateTime - 3.0f - 2.0f * i;
		}
		
		// The bomb-bay animations are frozen on their first frame by setting speed 0 and
		// normalizedTime 0.
		m_pLeftBombPos.animation["BombOpen"].speed = 0.0f;
		m_pLeftBombPos.animation["BombOpen"].normalizedTime = 0.0f;
		m_pRightBombPos.animation["BombOpen"].speed = 0.0f;
		m_pRightBombPos.animation["BombOpen"].normalizedTime = 0.0f;
		
		m_iHps = new int[8];
		m_iCannonSplash = new float[8];

		m_pMainFire.emit = false;
		m_pMainSmoke.emit = false;
		m_pBigExplode.emit = false;
		m_pSmallExplode.emit = false;
		
		// The bar starts at 18, which is the sum Launch produces: 8 turrets × 2 hits plus 2 hull
		// hits.
		m_pBloodLine	=  m_pOwner.AttachBloodLine(this.gameObject, new Vector3(0.0f, 10.0f, 25.0f), new Vector3(3.0f, 3.0f, 3.0f));
		m_pBloodLine.transform.localEulerAngles = new Vector3(15.0f, 180.0f, 0.0f);
		m_pBloodLine.Reset(18);
	}

	override public void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		foreach(Renderer r in m_pMainShip)
		{
			if(null != r)
			{
				r.enabled = true;
			}
		}
		m_pBloodLine.Reset(18);
		float height = m_pOwner.GetLevelY();
		// The ship starts 20 units below the level height and 60 units out. The first move
		// repositions it on its first tick.
		transform.position = new Vector3(0.0f, height - 20.0f, 60.0f);
		m_fMoveTime = 0.0f;
		// Starting from None makes the first pass of OnTick's move loop pick EASM_RightCannon.
		m_eMove = EAirShipMove.EASM_None;
		
		// The door animation is started but frozen at frame 0, so TickMoveUp drives its
		// normalizedTime by hand.
		m_pDoorAnimation.Play("DoorOpen");
		m_pDoorAnimation["DoorOpen"].wrapMode = WrapMode.Once;
		m_pDoorAnimation["DoorOpen"].speed = 0.0f;
		m_pDoorAnimation["DoorOpen"].normalizedTime = 0.0f;
		m_fDoorRate = 0.0f;
		
		for(int i=0;i<8;++i)
		{
			m_iHps[i] = 2;
			m_iCannonSplash[i] = 0;
			foreach(Renderer r in m_pRealCannon[i].GetComponentsInChildren<Renderer>())
			{
				if(null != r)
				{
					r.enabled = true;
				}
			}
			m_pBrokenCannon[i].enabled = false;
			m_pCannonFire[i].emit = false;
			m_pCannonFire[i+8].emit = false;
			m_pCannonExplode[i].emit = false;
		}
		m_iMainHP = 2;
		m_pMainFire.emit = false;
		m_pMainSmoke.emit = false;
		m_pBigExplode.emit = false;
		m_pSmallExplode.emit = false;
		m_bBigExlode = false;
		
		m_fIceBombTime = 0.0f;
		m_fFlashBombTime = 0.0f;
		
		BustSound(0, m_pAirshipLaunch);
	}
	
	override public void OnTick(float fDeltaTime)
	{
		// While connected and the camera freeze is active, delta is divided by Time.timeScale so
		// the airship's pace is not scaled by it.
		if(StaticInfo.m_pNetwork.m_bConnected && StaticInfo.m_pGame.m_fFrozenCameraTime > 0.0f)
		{
			fDeltaTime /= Time.timeScale;
		}
		base.OnTick(fDeltaTime);
		// Once the launch burst (or any other clip) on channel 0 stops and it is not already the
		// fly clip, the fly loop takes over.
		if(m_pAirshipFly != m_pSounds[0].clip && !m_pSounds[0].isPlaying)
		{
			StartLoop(0, m_pAirshipFly);
		}
		// Both effect timers count down at full rate. Only afterwards is the delta slowed for the
		// ice effect, so the ice itself wears off in real time.
		if(m_fIceBombTime > 0)
		{
			m_fIceBombTime -= fDeltaTime;
		}
		if(m_fFlashBombTime > 0)
		{
			m_fFlashBombTime -= fDeltaTime;
		}
		if (m_fIceBombTime > 0)
		{
			fDeltaTime *= ConstantValues.m_fIceBombEffectRate;
		}
		if(m_eItemState == EItemState.EIS_Flying)
		{
			if(m_fMoveTime > 0.0f)
			{
				m_fMoveTime -= fDeltaTime;
			}
			// The loop runs at least once because the test starts at None. It advances m_eMove one
			// step, giving Right, then Left, then Up, then FinalMove. Reaching FinalMove ends the
			// airship instead of starting a move.
			if(m_fMoveTime <= 0.0f)
			{
				m_bCannonOpenFire = false;
				EAirShipMove eTestNextMove = EAirShipMove.EASM_None;
				while(!CanDoMove(eTestNextMove))
				{
					if(m_eMove == EAirShipMove.EASM_None || m_eMove == EAirShipMove.EASM_FinalMove)
					{
						m_eMove = EAirShipMove.EASM_RightCannon;
					}
					else
					{
						++m_eMove;
					}
					eTestNextMove = m_eMove;
					if(m_eMove == EAirShipMove.EASM_FinalMove)
					{
						Gone();
						return;
					}
				}
				StartMove(m_eMove);
				// Every move, including Up, lasts m_fAirShipTurnTimeCannon seconds.
				m_fMoveTime = ConstantValues.m_fAirShipTurnTimeCannon;
			}
			switch(m_eMove)
			{
			case EAirShipMove.EASM_LeftCannon:
				TickMoveLeftCannon(fDeltaTime);
				break;
			case EAirShipMove.EASM_RightCannon:
				TickMoveRightCannon(fDeltaTime);
				break;
			case EAirShipMove.EASM_Up:
				TickMoveUp(fDeltaTime);
				break;
			default:
				break;
			}
		}
		else if(m_eItemState != EItemState.EIS_Hide && m_eItemState != EItemState.EIS_Launched)
		{
			float fYSpeed = m_vLastSpeed.y;
			// Gravity is gentle (0.5 per s²) once the ship already falls at m_fDownSpeed or
			// faster, and stronger (3 per s²) before that.
			if(fYSpeed <= -ConstantValues.m_fDownSpeed)
			{
				fYSpeed -= fDeltaTime * 0.5f;
			}
			else
			{
				fYSpeed -= fDeltaTime * 3.0f;
			}
			m_vLastSpeed = new Vector3(m_vLastSpeed.x, fYSpeed, m_vLastSpeed.z);
			transform.position += fDeltaTime * m_vLastSpeed;
			// The ship faces along its velocity with the vertical part damped to 20 percent, so it
			// tilts rather than pointing straight down.
			transform.LookAt(transform.position + Vector3.Scale(new Vector3(1, 0.2f, 1), m_vLastSpeed), Vector3.up);
			
			m_fBeforeGoneTime -= fDeltaTime;
			// The big explosion fires once, when under 5 s remain. It hides the hull and broken
			// turrets while the debris keeps falling.
			if(m_fBeforeGoneTime < 5.0f && !m_bBigExlode)
			{
				m_bBigExlode = true;
				foreach(Renderer renderer in m_pMainShip)
				{
					renderer.enabled = false;
				}
				m_pBigExplode.Emit();
				StaticInfo.m_pCamera.BloomCameraBig();
				for(int i=0;i<8;++i)
				{
					m_pBrokenCannon[i].enabled = false;
				}
				BigExplodeSound();
			}
			// This is true when a whole-second boundary was crossed this frame. For example, 13.02
			// falling to 12.98 gives floors 13 and 12, so ten coin bullets spray about once per
			// second until 5 s remain.
			if(m_fBeforeGoneTime > 5.0f && Mathf.FloorToInt(m_fBeforeGoneTime + fDeltaTime) != Mathf.FloorToInt(m_fBeforeGoneTime))
			{
				for(int i=0;i<10;++i)
				{
					StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinOutStormPath(transform.position));
				}
			}
			
			if(m_fBeforeGoneTime <= 0.0f)
			{
				Gone();
			}
		}
	}
	
	/// <summary>
	/// Only None is rejected. The move loop in OnTick depends on this to step past None.
	/// </summary>
	protected bool CanDoMove(EAirShipMove eMove)
	{
		if(eMove == EAirShipMove.EASM_None)
		{
			return false;
		}
		return true;
	}
	
	protected void StartMove(EAirShipMove eMove)
	{
		switch(eMove)
		{
		case EAirShipMove.EASM_RightCannon:
			// The turrets fire between 11 and 12 s before the move ends and also earlier, with
			// each later column 0.6 to 1.0 s larger. For example, 11.5, 12.3, 13.1 means the shots
			// are counted down from the largest value first. One random angle is shared by every
			// shot of the move.
			m_pTargetPlayer = BulletPathPrepare.GetTargetPlayer();
			m_fRandomFireTime[4, 0] = Random.Range(11.0f, 12.0f);
			m_fRandomFireTime[5, 0] = Random.Range(11.0f, 12.0f);
			m_fRandomFireTime[6, 0] = Random.Range(11.0f, 12.0f);
			m_fRandomFireTime[7, 0] = Random.Range(11.0f, 12.0f);
			for(int i=1;i<12;++i)
			{
				m_fRandomFireTime[4, i] = m_fRandomFireTime[4, i - 1] + Random.Range(0.6f, 1.0f);
				m_fRandomFireTime[5, i] = m_fRandomFireTime[5, i - 1] + Random.Range(0.6f, 1.0f);
				m_fRandomFireTime[6, i] = m_fRandomFireTime[6, i - 1] + Random.Range(0.6f, 1.0f);
				m_fRandomFireTime[7, i] = m_fRandomFireTime[7, i - 1] + Random.Range(0.6f, 1.0f);
			}
			m_fRandomFireAngle = Random.Range(0.0f, 6.28f);
			break;
		case EAirShipMove.EASM_LeftCannon:
			m_pTargetPlayer = BulletPathPrepare.GetTargetPlayer();
			m_fRandomFireTime[0, 0] = Random.Range(11.0f, 12.0f);
			m_fRandomFireTime[1, 0] = Random.Range(11.0f, 12.0f);
			m_fRandomFireTime[2, 0] = Random.Range(11.0f, 12.0f);
			m_fRandomFireTime[3, 0] = Random.Range(11.0f, 12.0f);
			for(int i=1;i<12;++i)
			{
				m_fRandomFireTime[0, i] = m_fRandomFireTime[0, i - 1] + Random.Range(0.6f, 1.0f);
				m_fRandomFireTime[1, i] = m_fRandomFireTime[1, i - 1] + Random.Range(0.6f, 1.0f);
				m_fRandomFireTime[2, i] = m_fRandomFireTime[2, i - 1] + Random.Range(0.6f, 1.0f);
				m_fRandomFireTime[3, i] = m_fRandomFireTime[3, i - 1] + Random.Range(0.6f, 1.0f);
			}
			m_fRandomFireAngle = Random.Range(0.0f, 6.28f);
			break;
		case EAirShipMove.EASM_Up:
			// Resets the door cycle for TickMoveUp and shows the bombs that are about to drop.
			m_iDoorOpenState = 0;
			m_fDoorRate = 0.0f;
			bool bHasUnbrokenCannon = false;
			for(int i=0;i<8;++i)
			{
				bHasUnbrokenCannon = bHasUnbrokenCannon || m_iHps[i] > 0;
			}
			foreach(Renderer renderer in m_pBombs)
			{
				renderer.enabled = true;
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Eases the ship along the mirrored line with a pause while the left turrets (0 to 3) fire.
	/// Elapsed time is frozen at the stop time for the gap between stop and fire time. For example,
	/// with turn 30, fire 20 and stop 5, the gap is 15, the moving time is 15, and the stop point
	/// is 1/3. At elapsed 25 the adjusted time is 10, giving p = 2/3, which eases to 1/3 +
	/// (1/3)²/(2/3) = 0.5.
	/// </summary>
	protected void TickMoveLeftCannon(float fDeltaTime)
	{
		float AirShipCannonMoveTime = ConstantValues.m_fAirShipCannonFireTime - ConstantValues.m_fAirShipCannonStopTime;
		float fPassedTime = ConstantValues.m_fAirShipTurnTimeCannon - m_fMoveTime;
		fPassedTime = (fPassedTime > ConstantValues.m_fAirShipCannonFireTime)? fPassedTime - AirShipCannonMoveTime : (fPassedTime - ConstantValues.m_fAirShipCannonStopTime > 0.0f)? ConstantValues.m_fAirShipCannonStopTime : fPassedTime;
		float fStopPlace = ConstantValues.m_fAirShipCannonStopTime / (ConstantValues.m_fAirShipTurnTimeCannon - AirShipCannonMoveTime);
		float fActualPassedPercent = Mathf.Clamp01(fPassedTime / (ConstantValues.m_fAirShipTurnTimeCannon - AirShipCannonMoveTime));
		// The two parabolic branches decelerate into fStopPlace and accelerate away from it. They
		// meet at fStopPlace and end exactly at 0 and 1.
		fActualPassedPercent = (fActualPassedPercent > fStopPlace)? fStopPlace + (fStopPlace - fActualPassedPercent) * (fStopPlace - fActualPassedPercent) / (1.0f - fStopPlace) : fStopPlace - (fStopPlace - fActualPassedPercent) * (fStopPlace - fActualPassedPercent) / fStopPlace;
		float height = m_pOwner.GetLevelY();
		Vector3 relativeposition = Vector3.Scale(m_pCannonMove.GetLocation(fActualPassedPercent), new Vector3(-1.0f, 1.0f, 1.0f));
		transform.position = new Vector3(0.0f, height - ConstantValues.m_fAirShipPosHeight, 0.0f) + relativeposition;
		transform.LookAt(transform.position + Vector3.forward + Vector3.down * 0.5f, Vector3.up);

		// Barrels only track the target while that player's m_bGoGoGo flag is set.
		if(null != m_pTargetPlayer && m_pTargetPlayer.m_bGoGoGo)
		{
			for(int i=0;i<4;++i)
			{
				m_pCannonAnimation[i].gameObject.transform.LookAt(m_pTargetPlayer.GetPosition(), transform.forward);
			}
		}
		for(int i=0;i<4;++i)
		{
			for(int time=0;time<12;++time)
			{
				// An event fires in the frame where the countdown passes below its time, meaning
				// m_fMoveTime ≤ t < m_fMoveTime + delta. A flash bomb stops new paths from being
				// prepared. The lateral offset 2i − 3 spreads turrets 0 to 3 across −3, −1, 1 and
				// 3, and ice slows the bullets.
				if(m_fMoveTime <= m_fRandomFireTime[i, time] && m_fMoveTime + fDeltaTime > m_fRandomFireTime[i, time] && m_iHps[i] > 0 && m_fFlashBombTime <= 0)
				{
					m_pLastBullet1 = BulletPathPrepare.GetBulletPath(m_pCannonPos[i].position, BulletPathPrepare.GetTargetPlayer(), 2.0f * i - 3.0f, m_fRandomFireAngle, (m_fIceBombTime > 0) ? ConstantValues.m_fCannonBulletSpeed * ConstantValues.m_fIceBombEffectRate : ConstantValues.m_fCannonBulletSpeed);
					m_pLastBullet2 = BulletPathPrepare.GetBulletPath(m_pCannonPos[i+8].position, BulletPathPrepare.GetTargetPlayer(), 2.0f * i - 3.0f, m_fRandomFireAngle, (m_fIceBombTime > 0) ? ConstantValues.m_fCannonBulletSpeed * ConstantValues.m_fIceBombEffectRate : ConstantValues.m_fCannonBulletSpeed);
					if(m_pLastBullet1.IsValid() || m_pLastBullet2.IsValid())
					{
						m_pCannonAnimation[i].Play("Fire");
						FireCannonSound();
					}
				}
				// The paths prepared at t are released 0.2 s and 0.4 s later. The prepared pair is
				// held in single fields shared by all turrets.
				if(m_fMoveTime <= m_fRandomFireTime[i, time] - 0.2f && m_fMoveTime + fDeltaTime > m_fRandomFireTime[i, time] - 0.2f && m_iHps[i] > 0)
				{
					m_pOwner.FireBullet(m_pLastBullet1);
					m_pLastBullet1 = SBulletInfo.invalid;
				}
				if(m_fMoveTime <= m_fRandomFireTime[i, time] - 0.4f && m_fMoveTime + fDeltaTime > m_fRandomFireTime[i, time] - 0.4f && m_iHps[i] > 0)
				{
					m_pOwner.FireBullet(m_pLastBullet2);
					m_pLastBullet2 = SBulletInfo.invalid;
				}
			}
		}
	}
	
	/// <summary>
	/// Mirrors TickMoveLeftCannon for turrets 4 to 7, using the unmirrored line and −forward as the
	/// barrels' up vector. The offsets use i − 4 and so give the same −3 to 3 spread.
	/// </summary>
	protected void TickMoveRightCannon(float fDeltaTime)
	{
		float AirShipCannonMoveTime = ConstantValues.m_fAirShipCannonFireTime - ConstantValues.m_fAirShipCannonStopTime;
		float fPassedTime = ConstantValues.m_fAirShipTurnTimeCannon - m_fMoveTime;
		fPassedTime = (fPassedTime > ConstantValues.m_fAirShipCannonFireTime)? fPassedTime - AirShipCannonMoveTime : (fPassedTime - ConstantValues.m_fAirShipCannonStopTime > 0.0f)? 	ConstantValues.m_fAirShipCannonStopTime : fPassedTime;
		float fStopPlace = ConstantValues.m_fAirShipCannonStopTime / (ConstantValues.m_fAirShipTurnTimeCannon - AirShipCannonMoveTime);
		float fActualPassedPercent = Mathf.Clamp01(fPassedTime / (ConstantValues.m_fAirShipTurnTimeCannon - AirShipCannonMoveTime));
		fActualPassedPercent = (fActualPassedPercent > fStopPlace)? fStopPlace + (fStopPlace - fActualPassedPercent) * (fStopPlace - fActualPassedPercent) / (1.0f - fStopPlace) : fStopPlace - (fStopPlace - fActualPassedPercent) * (fStopPlace - fActualPassedPercent) / fStopPlace;
		float height = m_pOwner.GetLevelY();
		Vector3 relativeposition = Vector3.Scale(m_pCannonMove.GetLocation(fActualPassedPercent), new Vector3(1.0f, 1.0f, 1.0f));
		transform.position = new Vector3(0.0f, height - ConstantValues.m_fAirShipPosHeight, 0.0f) + relativeposition;
		transform.LookAt(transform.position + Vector3.forward + Vector3.down * 0.5f, Vector3.up);

		if(null != m_pTargetPlayer && m_pTargetPlayer.m_bGoGoGo)
		{
			for(int i=4;i<8;++i)
			{
				m_pCannonAnimation[i].gameObject.transform.LookAt(m_pTargetPlayer.GetPosition(), -transform.forward);
			}
		}
		for(int i=4;i<8;++i)
		{
			for(int time=0;time<12;++time)
			{
				if(m_fMoveTime <= m_fRandomFireTime[i, time] && m_fMoveTime + fDeltaTime > m_fRandomFireTime[i, time] && m_iHps[i] > 0 && m_fFlashBombTime <= 0)
				{
					m_pLastBullet1 = BulletPathPrepare.GetBulletPath(m_pCannonPos[i].position, BulletPathPrepare.GetTargetPlayer(), 2.0f * (i - 4) - 3.0f, m_fRandomFireAngle, (m_fIceBombTime > 0) ? ConstantValues.m_fCannonBulletSpeed * ConstantValues.m_fIceBombEffectRate : ConstantValues.m_fCannonBulletSpeed);
					m_pLastBullet2 = BulletPathPrepare.GetBulletPath(m_pCannonPos[i + 8].position, BulletPathPrepare.GetTargetPlayer(), 2.0f * (i - 4) - 3.0f, m_fRandomFireAngle, (m_fIceBombTime > 0) ? ConstantValues.m_fCannonBulletSpeed * ConstantValues.m_fIceBombEffectRate : ConstantValues.m_fCannonBulletSpeed);
					if(m_pLastBullet1.IsValid() || m_pLastBullet2.IsValid())
					{
						m_pCannonAnimation[i].Play("Fire");
						FireCannonSound();
					}
				}
				if(m_fMoveTime <= m_fRandomFireTime[i, time] - 0.2f && m_fMoveTime + fDeltaTime > m_fRandomFireTime[i, time] - 0.2f && m_iHps[i] > 0)
				{
					m_pOwner.FireBullet(m_pLastBullet1);
					m_pLastBullet1 = SBulletInfo.invalid;
				}
				if(m_fMoveTime <= m_fRandomFireTime[i, time] - 0.4f && m_fMoveTime + fDeltaTime > m_fRandomFireTime[i, time] - 0.4f && m_iHps[i] > 0)
				{
					m_pOwner.FireBullet(m_pLastBullet2);
					m_pLastBullet2 = SBulletInfo.invalid;
				}
			}
		}
	}
	
	protected void TickMoveUp(float fDeltaTime)
	{
		// Progress runs from 0 to 1 over the move. The ship follows the UpLaunch line while its
		// yaw makes a full turn from −90 to 270 degrees.
		float fPassedTime = Mathf.Clamp01(1.0f - m_fMoveTime / (ConstantValues.m_fAirShipTurnTimeCannon));
		float height = m_pOwner.GetLevelY();
		Vector3 prePosition = transform.position;
		transform.position = new Vector3(0.0f, height - ConstantValues.m_fAirShipPosHeight, 0.0f) + m_pUpLaunchMove.GetLocation(fPassedTime);
		transform.eulerAngles = new Vector3(0.0f, 360.0f * fPassedTime - 90.0f, 0.0f);
		// The per-frame displacement is stored as velocity so the fall in OnTick continues this
		// motion.
		m_vLastSpeed = (transform.position - prePosition) / fDeltaTime;

		// The door opens over about one second once the countdown reaches the open-gate time. It
		// is clamped at 0.999 and later closed to 0.001, and each end plays its sound once.
		if(m_iDoorOpenState == 0 && m_fMoveTime <= ConstantValues.m_fAirShipOpenGateTime)
		{
			m_fDoorRate += fDeltaTime;
			if(m_fDoorRate >= 0.999f)
			{
				m_fDoorRate = 0.999f;
				m_iDoorOpenState = 1;
				DoorSound(true);
			}
			m_pDoorAnimation["DoorOpen"].normalizedTime = m_fDoorRate;
			m_pDoorAnimation["DoorOpen"].speed = 0.0f;
		}
		if(m_iDoorOpenState == 1 && m_fMoveTime <= ConstantValues.m_fAirShipCloseGateTime)
		{
			m_fDoorRate -= fDeltaTime;
			if(m_fDoorRate <= 0.001f)
			{
				m_fDoorRate = 0.001f;
				m_iDoorOpenState = 2;
				DoorSound(false);
			}
			m_pDoorAnimation["DoorOpen"].normalizedTime = m_fDoorRate;
			m_pDoorAnimation["DoorOpen"].speed = 0.0f;
		}
		
		for(int i=0;i<6;++i)
		{
			// At each of the six crossing times, one bomb drops from the left bay and something
			// drops from the right bay.
			if(m_fMoveTime <= m_fPlaceBombTime[i] && m_fMoveTime + fDeltaTime > m_fPlaceBombTime[i])
			{
				if(i == 27)
				{
					foreach(Renderer renderer in m_pBombs)
					{
						renderer.enabled = false;
					}
				}
				m_pOwner.FireBullet(BulletPathPrepare.GetBombPath(m_pLeftBombPos.transform.position));
                // On the third drop, when offline, not in a native duel and with the bomb
                // collection unlocked, the right bay drops a case. If no valid case path exists it
                // drops a first-aid item instead.
                if (i == 2 && StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Bomb) && !StaticInfo.m_pNetwork.m_bConnected && !m_pOwner.m_bNativeDeul)
                {
					SBulletInfo sTemp = BulletPathPrepare.GetCasePath(m_pRightBombPos.transform.position);
					if(sTemp.IsValid())
					{
                    	m_pOwner.FireBullet(sTemp);
					}
					else
					{
						m_pOwner.FireBullet(BulletPathPrepare.GetFirstaidPathFromPos(m_pRightBombPos.transform.position));
					}
                }
                else
				{
					m_pOwner.FireBullet(BulletPathPrepare.GetBombPath(m_pRightBombPos.transform.position));
				}
			}
		}
	}
		
	/// <summary>
	/// Indexes 0 to 7 are turrets and any higher index is the hull. A turret explodes at zero
	/// remaining hits. The hull starts its burn sound once at 40 or fewer and enters a 30 s falling
	/// phase at zero.
	/// </summary>
	public void HitByPlayerPart(int iIndex)
	{
		if(iIndex < 8)
		{
			--m_iHps[iIndex];
			if(m_iHps[iIndex] <= 0)
			{
				ExplodeCannon(iIndex);
			}
			else
			{
				m_iCannonSplash[iIndex] = 0.2f;
			}
		}
		else
		{
			--m_iMainHP;	
			if(m_iMainHP <= 40 && !m_bMainFireOn)
			{
				m_bMainFireOn = true;
				ExplodeSound();
			}
			if(m_iMainHP <= 0)
			{
				m_eItemState = EItemState.EIS_BeforeGone;
				m_fBeforeGoneTime = 30.0f;
				BigExplodeSound();
			}
		}
	}
	
	/// <summary>
	/// Swaps the turret's barrels for the broken mesh, bursts the explosion, and leaves fire and
	/// smoke emitting continuously. Setting its hits to 0 stops any further firing or damage.
	/// </summary>
	public void ExplodeCannon(int iIndex)
	{
		foreach(Renderer r in m_pRealCannon[iIndex].GetComponentsInChildren<Renderer>())
		{
			if(null != r)
			{
				r.enabled = false;
			}
		}
		m_iHps[iIndex] = 0;
		m_pBrokenCannon[iIndex].enabled = true;
		m_pCannonExplode[iIndex].Emit();
		m_pCannonFire[iIndex].emit = true;
		m_pCannonFire[iIndex+8].emit = true;
		ExplodeSound();
	}
	
	override public void Gone()
	{
		// Hides every turret, effect and hull renderer and shrinks the blood line. Offline,
		// outside master and native-duel modes and when usable, it then launches the shop item
		// with 15 s of silence.
		base.Gone();
		for(int i=0;i<8;++i)
		{
			foreach(Renderer r in m_pRealCannon[i].GetComponentsInChildren<Renderer>())
			{
				if(null != r)
				{
					r.enabled = false;
				}
			}
			m_pBrokenCannon[i].enabled = false;
			m_pCannonFire[i].emit = false;
			m_pCannonFire[i+8].emit = false;
		}
		m_pMainFire.emit = false;
		m_pMainSmoke.emit = false;
		foreach(Renderer r in m_pMainShip)
		{
			if(null != r)
			{
				r.enabled = false;
			}
		}
		if(null != m_pBloodLine)
		{
			m_pBloodLine.Reset(1);
		}
        if (StaticInfo.m_pGame && StaticInfo.m_pNetwork && StaticInfo.m_pGame.m_pGoShop)
        {
            if (!StaticInfo.m_pGame.m_bMasterMode && !StaticInfo.m_pNetwork.m_bConnected && !StaticInfo.m_pGame.m_bNativeDeul
				&& StaticInfo.m_pGame.m_pGoShop.CanUse() && StaticInfo.IsActived())
            {
                StaticInfo.m_pGame.m_fSilentTime = 15.0f;
                StaticInfo.m_pGame.m_pGoShop.SetParams(Vector3.zero, Vector3.zero, 1.0f);
                StaticInfo.m_pGame.m_pGoShop.Launch(null);
            }
        }
	}
	
	/// <summary>
	/// Turns pTransform toward vLookAt, measured from this object's own forward and position. It
	/// snaps when within a dot of 0.95 and otherwise blends 2 × delta of the target direction. For
	/// example, delta 0.1 gives 0.2 target plus 0.8 forward.
	/// </summary>
	public void SmoothedLookAt(float fDeltaTime, Vector3 vLookAt, Vector3 vUp, Transform pTransform)
	{
		Vector3 normalforward = transform.forward;
		Vector3 normaldir = (vLookAt - transform.position).normalized;
		Vector3 dir = new Vector3(0.0f, 0.0f, 0.0f);
		if(Vector3.Dot(normalforward, normaldir) > 0.95f)
		{
			dir = normaldir;
		}
		else
		{
			dir = normaldir * fDeltaTime * 2.0f + normalforward * (1.0f - fDeltaTime * 2.0f);
		}
		pTransform.LookAt(pTransform.position + dir, vUp);
	}

	public void ExplodeSound()
	{
		StaticInfo.m_pSound.BombExplode(EBombClip.EBC_AirplaneCannonExplode, transform.position);
		// Each explosion also starts the burn loop on channel 1.
		StartLoop(1, m_pAirshipBurn);
	}
	
	public void BigExplodeSound()
	{
		// Stops the fly and burn loops so the final explosion plays alone on channel 0.
		StopLoop(0);
		StopLoop(1);
		BustSound(0, m_pAirshipExplode);
	}
	
	public void FireCannonSound()
	{
		StaticInfo.m_pSound.BombExplode(EBombClip.EBC_AirplaneFire, transform.position);
	}
	
	public void DoorSound(bool bOpen)
	{
		BustSound(2, bOpen? m_pAirshipOpen : m_pAirshipClose);
	}

	override public string GetNamePrefix()
	{
		return "AirShip";
	}
	
	/// <summary>
	/// Returns 0 for no effect, 1 for a hit, ice or flash, and 2 when the hull is destroyed. Only a
	/// flying ship reacts to hits.
	/// </summary>
	override public int HitByPlayer(ItemPropLaucnBase pBomb)
	{
		if(m_eItemState != EItemState.EIS_Flying)
		{
			return 0;
		}
		if(pBomb.m_eItemType == EItemType.EIT_Bomb_Fire)
		{
			// During a side move, a fire bomb damages each live turret on that side within 30
			// units.
			if(m_eMove == EAirShipMove.EASM_LeftCannon)
			{
				for(int i=0;i<4;++i)
				{
					if(m_iHps[i] > 0)
					{
						float fDist = (m_pRealCannon[i].transform.position - pBomb.transform.position).magnitude;
						if(fDist < 30)
						{
							--m_iHps[i];
							if(m_iHps[i] <= 0)
							{
								StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestroyTurret, StaticInfo.m_pNetwork.m_bConnected));
								StaticInfo.m_pNetwork.ExplodeItem(10 + i);
								ExplodeCannon(i);
								// A kill scores dist × 20/15 clamped to 10 to 30, and a hit scores
								// dist × 10/15 clamped to 5 to 15. For example, at dist 15 a kill
								// scores 20 and a hit scores 10, while at dist 6 a kill's 8 rises
								// to the floor of 10.
								m_pOwner.AddScore(Mathf.FloorToInt(Mathf.Clamp(fDist * 20 / 15, 10, 30)), m_pRealCannon[i].transform.position, EScoreReson.ESR_Turret);
							}
							else
							{
								m_pOwner.AddScore(Mathf.FloorToInt(Mathf.Clamp(fDist * 10 / 15, 5, 15)), m_pRealCannon[i].transform.position, EScoreReson.ESR_Turret);
								ExplodeSound();
							}
							m_pCannonExplode[i].Emit();
						}
					}
				}
			}
			else if(m_eMove == EAirShipMove.EASM_RightCannon)
			{
				for(int i=4;i<8;++i)
				{
					if(m_iHps[i] > 0)
					{
						float fDist = (m_pRealCannon[i].transform.position - pBomb.transform.position).magnitude;
						if(fDist < 30)
						{
							--m_iHps[i];
							if(m_iHps[i] <= 0)
							{
								StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestroyTurret, StaticInfo.m_pNetwork.m_bConnected));
								StaticInfo.m_pNetwork.ExplodeItem(10 + i);
								ExplodeCannon(i);
								m_pOwner.AddScore(Mathf.FloorToInt(Mathf.Clamp(fDist * 20 / 15, 10, 30)), m_pRealCannon[i].transform.position, EScoreReson.ESR_Turret);
							}
							else
							{
								m_pOwner.AddScore(Mathf.FloorToInt(Mathf.Clamp(fDist * 10 / 15, 5, 15)), m_pRealCannon[i].transform.position, EScoreReson.ESR_Turret);
								ExplodeSound();
							}
							m_pCannonExplode[i].Emit();
						}
					}
				}
			}
			else if(m_eMove == EAirShipMove.EASM_Up)
			{
				// The hull can only be damaged with the airship collection unlocked, offline,
				// outside a native duel, after every turret is destroyed, and while the countdown
				// sits between one second past door opening and door closing.
				if(!StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Airship)
		           || StaticInfo.m_pNetwork.m_bConnected || m_pOwner.m_bNativeDeul)
				{
					return 0;
				}
				int iCannonSum = 0;
				for(int i=0;i<8;++i)
				{
					iCannonSum += m_iHps[i];
				}
				if(iCannonSum <= 0 && m_fMoveTime < ConstantValues.m_fAirShipOpenGateTime - 1.0f 
				   && m_fMoveTime > ConstantValues.m_fAirShipCloseGateTime && m_iMainHP > 0)
				{
					--m_iMainHP;
					ExplodeSound();
					// Destroying the hull starts a 20 s fall with fire and smoke, scores 150, and
					// reports the achievement only once per instance.
					if(m_iMainHP < 1 && m_eItemState == EItemState.EIS_Flying)
					{
						m_pMainFire.emit = true;
						m_pMainSmoke.emit = true;
						m_eItemState = EItemState.EIS_BeforeGone;
						m_fBeforeGoneTime = 20.0f;
						
						m_pSmallExplode.Emit();
						m_pOwner.AddScore(150, transform.position, EScoreReson.ESR_Zepplin);
						if(m_pOwner.m_pPlayer.m_bGoGoGo)
						{
							StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_Exciting);
						}
						if(!m_bGameCenterKillAirshipSend)
						{
							m_bGameCenterKillAirshipSend = true;
							StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_anti_zeppelin);
						}
						
						m_pSmallExplode.Emit();
						m_pBloodLine.SetNow(0);
						return 2;
					}
					else
					{
						m_pOwner.AddScore(30, transform.position, EScoreReson.ESR_Zepplin);
						m_pSmallExplode.Emit();
						return 1;
					}
				}
			}
			// After side-move hits, the bar shows total remaining turret plus hull hits, which is
			// 18 at launch.
			int iSum = 0;
			for(int i=0;i<8;++i)
			{
				iSum += m_iHps[i];
			}
			iSum += m_iMainHP;
			m_pBloodLine.SetNow(iSum);
		}
		else
		{
			if(pBomb.m_eItemType == EItemType.EIT_Bomb_Ice)
			{
				// Ice and flash bombs only start their timers, which OnTick and the cannon ticks
				// read to slow or suppress firing.
				m_fIceBombTime = ConstantValues.m_fAirShipIceBombTime;
				return 1;
			}
			else if(pBomb.m_eItemType == EItemType.EIT_Bomb_Flash)
			{
				m_fFlashBombTime = ConstantValues.m_fAirShipFlashBombTime;
				return 1;
			}
		}
		return 0;
	}
}
