/*
 * Drives a bird item that flies along one of two scene Bezier curves. When it meets a flying
 * rocket or bomb, or touches a player, it bursts into a meat model that bounces inside the play
 * area until a player eats it or it drifts out. SetParams picks the curve and direction, Launch
 * resets visuals and sound, and OnTick runs a state machine in m_iCurrentStatus: 0 follows the
 * curve, 3 flies straight on, 2 shows the meat, 4 idles and bounces for 2 s, and 5 drifts away.
 * BecomeStick and HitPlayer switch states and report to the network through ExplodeItem.
 */
using UnityEngine;

public class ItemBird : ItemBullet {

		protected const float m_fFreqX			=	1.0f;
		protected const float m_fFreqY			=	1.2f;
		protected const float m_fDeltaSep		=	3.0f;
		protected const float m_fFlyTime2		=	2.0f;
		protected const float m_fFlyTime3		=	5.0f;

		/// <summary>
		/// Countdown to Gone that starts once the bird or meat is outside the play area; 0 means it
		/// has not started.
		/// </summary>
		protected float m_fMoveAwayTime;
		protected int m_iCurrentStatus;

		public GameObject m_pBird;
		public Renderer[] m_pBirdRenderers;
		public GameObject m_pMeat1;
		public Renderer m_pMeat2;
		protected int m_iAnim;
		public ParticleEmitter m_pBirdExlode;

		protected BezierLine m_pBirdFly1;
		protected BezierLine m_pBirdFly2;
		protected bool m_bUseBirdFly1;
		protected bool m_bReverseFly;

		public AudioClip m_pBirdFlyClip;
		public AudioClip m_pBecomeBird;

		protected Vector3 m_vSpeed				=	new Vector3(0,0,0);
		protected Vector3 m_vASpeed				=	new Vector3(0,0,0);
		protected float m_fSpeed				=	12.0f;

		/// <summary>
		/// Reference start points of the two curves. SetParams matches the start position against
		/// each point and its mirror through the origin to choose a curve and direction.
		/// </summary>
		protected Vector3 m_vBird1Pos			=	new Vector3( -15, 0, -10 );
		protected Vector3 m_vBird2Pos			=	new Vector3( 15, 0, -10 );

		protected float m_fBezierSpeed			=	1.0f;
		protected float m_fBezierPos			=	1.0f;

		public override void EditorFixComponents()
		{
			base.EditorFixComponents();	

			m_eItemType = EItemType.EIT_Bird;

			// Lookups go by hierarchy path built from this object's name, so the child names must
			// match exactly.
			m_pBird = GameObject.Find( gameObject.name+"/AnimationShell/Flybird" );
			m_pBirdRenderers = m_pBird.GetComponentsInChildren<Renderer>();

			m_pMeat1 = GameObject.Find( gameObject.name+"/AnimationShell/ChickenDrumstick" );
			// This renderer sits under the m_pMeat1 object, so m_pMeat1's animations move both
			// meat models.
			m_pMeat2 = GameObject.Find( gameObject.name+"/AnimationShell/ChickenDrumstick/XmasChicken" ).renderer;

			m_pBirdExlode = GameObject.Find( gameObject.name+"/BirdBomb" ).particleEmitter;

			// Sets up channel 0, shared by the flight loop and the burst sound, at the lowest
			// priority, 256.
			AddSound( 1, 0, 256 );
		}
		public override void FixComponents( OGameManager pOwner )
		{
			base.FixComponents( pOwner );

			m_pBird.animation.CrossFade( "Fly1", 0.3f, PlayMode.StopAll );

			m_pBirdFly1 = GameObject.Find( "BirdFly1" ).GetComponent<BezierLine>();
			m_pBirdFly1.UseAsGame();
			m_pBirdFly2 = GameObject.Find( "BirdFly2" ).GetComponent<BezierLine>();
			m_pBirdFly2.UseAsGame();

			m_fCheckHeightLow = 2;
			m_fRadius = 2;
			m_bCheckPlayer = true;
		}
		public override void Launch( APlayer pPlayer )
		{
			base.Launch( pPlayer );

			m_iCurrentStatus = 0;
			m_fMoveAwayTime = 0;
			m_iAnim = 0;

			m_pMeat1.renderer.enabled = false;
			m_pMeat2.enabled = false;
			m_pBird.animation.Play( "Fly1" );
			foreach( Renderer rn in m_pBirdRenderers )
			{
				if( null != rn )
				{
					rn.enabled = true;
				}
			}

			StartLoop( 0, m_pBirdFlyClip );

			// Registers this bird with the network object when one exists.
			if( null != StaticInfo.m_pNetwork )
			{
				StaticInfo.m_pNetwork.m_pTheBird = this;
			}
		}
		public override void SetParams( Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime )
		{
			base.SetParams( vStartPos, vEndPos, fFlyingTime );

			// Tries four candidates and keeps the nearest, with ties keeping the earlier one. For
			// example, start (14,0,9) is √1202 from (−15,0,−10) but √2 from the mirror (15,0,10),
			// so curve 1 runs reversed.
			float fBestDist = (vStartPos - m_vBird1Pos ).sqrMagnitude;
			m_bUseBirdFly1 = true;
			m_bReverseFly = false;
			m_fBezierSpeed = 3.0f;
			// Adding the point measures the distance to its mirror through the origin.
			if( (vStartPos + m_vBird1Pos ).sqrMagnitude < fBestDist )
			{
				fBestDist = (vStartPos + m_vBird1Pos ).sqrMagnitude;
				m_bUseBirdFly1 = true;
				m_bReverseFly = true;
				m_fBezierSpeed = 3.0f;
			}
			if( (vStartPos - m_vBird2Pos ).sqrMagnitude < fBestDist )
			{
				fBestDist = (vStartPos - m_vBird2Pos ).sqrMagnitude;
				m_bUseBirdFly1 = false;
				m_bReverseFly = false;
				m_fBezierSpeed = 1.5f;
			}
			if( (vStartPos + m_vBird2Pos ).sqrMagnitude < fBestDist )
			{
				fBestDist = (vStartPos + m_vBird2Pos ).sqrMagnitude;
				m_bUseBirdFly1 = false;
				m_bReverseFly = true;
				m_fBezierSpeed = 1.5f;
			}
			// Curve 1 is walked at 3 units of curve parameter and curve 2 at 1.5 units per flying
			// time. With fFlyingTime 6, curve 1 takes 2 s and curve 2 takes 4 s.
			m_fBezierSpeed = m_fBezierSpeed/fFlyingTime;
			m_fBezierPos = 0.0f;
		}
		public override void OnTick( float fDeltaTime )
		{
			m_bDerivedOnTick = true;
			base.OnTick( fDeltaTime );

			if( m_eItemState == EItemState.EIS_Flying )
			{
                if( m_iCurrentStatus == 0 )
				{
					m_fBezierPos += fDeltaTime * m_fBezierSpeed;
					if( m_fBezierPos >= 1.0f )
					{
						// At the curve's end the bird keeps its last heading and flies straight in
						// status 3.
						m_iCurrentStatus = 3;
					}
					// A reversed flight walks the curve from 1 down to 0.
					Vector3 vLook = m_bUseBirdFly1? m_pBirdFly1.GetLocation(m_bReverseFly?1.0f-m_fBezierPos:m_fBezierPos): m_pBirdFly2.GetLocation(m_bReverseFly?1.0f-m_fBezierPos:m_fBezierPos);
					// Uses the old position, before it moves, so the speed is the horizontal
					// heading along the curve at a constant magnitude of 12.
					m_vSpeed = Vector3.Scale(vLook-transform.position,new Vector3( 1, 0, 1 ) ).normalized * m_fSpeed;
					// Height always follows the level's Y; the curve's own y is dropped.
					transform.position = new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ) + Vector3.Scale(vLook, new Vector3( 1, 0, 1 ));
					transform.LookAt( m_vSpeed+transform.position, -ConstantValues.m_v3RealDownDir );


					// No collision check runs on the tick that ended the curve.
					if( m_iCurrentStatus == 0 )
					{
						CheckRocket();
					}
				}
				else if( m_iCurrentStatus == 2 )
				{
					// BecomeStick starts a 5 s timer; the phase also ends early once the Show
					// animation stops.
					m_fFlyingTime -= fDeltaTime;
					// Get to stop to become a piece of chicken
					if( m_fFlyingTime <= 0 || !m_pMeat1.animation.isPlaying )
					{
						m_iCurrentStatus = 4;
						m_fFlyingTime = 2.0f;
					}

					// The doubled step cancels BecomeStick's halving, so the meat still moves at
					// 12 units per second.
					transform.position = new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ) + Vector3.Scale(m_vSpeed*fDeltaTime*2.0f + transform.position, new Vector3( 1, 0, 1 ));
					transform.LookAt( m_vSpeed+transform.position, -ConstantValues.m_v3RealDownDir );

						
					// A component is reflected only while it points outward, so an object already
					// heading back inside is not flipped again.
					int iResult = IsInPlane();
					if( 1 == iResult )	// Right
					{
						if( m_vSpeed.x > 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( -1,1,1 ) );
						}
					}
					else if( 2 == iResult )
					{
						if( m_vSpeed.x < 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( -1,1,1 ) );
						}
					}
					else if( 3 == iResult )
					{
						if( m_vSpeed.z > 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( 1,1,-1 ) );
						}
					}
					else if( 4 == iResult )
					{
						if( m_vSpeed.z < 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( 1,1,-1 ) );
						}
					}
				}
				else if( m_iCurrentStatus == 3 )
				{
					transform.position = new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ) + Vector3.Scale(m_vSpeed*fDeltaTime + transform.position, new Vector3( 1, 0, 1 ));
					transform.LookAt( m_vSpeed+transform.position, -ConstantValues.m_v3RealDownDir );

					if( m_fMoveAwayTime > 0 )
					{
						m_fMoveAwayTime -= fDeltaTime;
						if( m_fMoveAwayTime <= 0 )
						{
							Gone();
						}
					}
					else
					{
						// Any nonzero result means the bird is outside, which starts the 5 s
						// countdown.
						int iResult = IsInPlane();
						if( 0 != iResult )
						{
							m_fMoveAwayTime = 5.0f;
						}
					}
				}
				else if( m_iCurrentStatus == 4 )
				{
					// Runs every tick of this phase, and the movement below does no LookAt, so the
					// meat keeps its facing.
					m_pMeat1.animation.CrossFade( "Idle", 0.3f, PlayMode.StopAll );
					m_pMeat1.animation["Idle"].wrapMode = WrapMode.Loop;

					m_fFlyingTime -= fDeltaTime;
					transform.position = new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ) + Vector3.Scale(m_vSpeed*fDeltaTime + transform.position, new Vector3( 1, 0, 1 ));
					int iResult = IsInPlane();
					if( 1 == iResult )	// Right
					{
						if( m_vSpeed.x > 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( -1,1,1 ) );
						}
					}
					else if( 2 == iResult )
					{
						if( m_vSpeed.x < 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( -1,1,1 ) );
						}
					}
					else if( 3 == iResult )
					{
						if( m_vSpeed.z > 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( 1,1,-1 ) );
						}
					}
					else if( 4 == iResult )
					{
						if( m_vSpeed.z < 0 )
						{
							m_vSpeed = Vector3.Scale( m_vSpeed, new Vector3( 1,1,-1 ) );
						}
					}

					// After 2 s the meat stops bouncing and drifts off in status 5.
					if( m_fFlyingTime <= 0 )
					{
						m_iCurrentStatus = 5;
						m_fMoveAwayTime = 0;
					}
				}
				else if( m_iCurrentStatus == 5 )
				{
					transform.position = new Vector3( 0, StaticInfo.m_pGame.GetLevelY(), 0 ) + Vector3.Scale(m_vSpeed*fDeltaTime + transform.position, new Vector3( 1, 0, 1 ));
					// Once the meat leaves the area, a 5 s countdown starts and Gone follows when
					// it ends.
					if( m_fMoveAwayTime > 0 )
					{
						m_fMoveAwayTime -= fDeltaTime;
						if( m_fMoveAwayTime <= 0 )
						{
							Gone();
						}
					}
					else if( IsInPlane() != 0 )
					{
						m_fMoveAwayTime = 5.0f;
					}
				}
			}
			if( m_eItemState == EItemState.EIS_BeforeGone )
			{
				// m_fBeforeGoneTime is set outside this class; this branch only counts it down.
				m_fBeforeGoneTime -= fDeltaTime;
				if( m_fBeforeGoneTime <= 0 )
				{
					Gone();
				}
			}
		}

		/// <summary>
		/// Returns 1 at or past the right x edge, 2 at the left, 3 at the far z edge, 4 at the
		/// near, and 0 inside. The x checks come first, so a corner reports 1 or 2.
		/// </summary>
		public int IsInPlane()
		{
			if( transform.position.x >= ConstantValues.m_v2PlayerLimit.x )
			{
				return 1;
			}
			if( transform.position.x <= -ConstantValues.m_v2PlayerLimit.x )
			{
				return 2;
			}
			if( transform.position.z >= ConstantValues.m_v2PlayerLimit.y )
			{
				return 3;
			}
			if( transform.position.z <= -ConstantValues.m_v2PlayerLimit.y )
			{
				return 4;
			}
			return 0;
		}
		/// <summary>
		/// Same codes, but with a 3-unit inner margin and strict comparisons.
		/// </summary>
		public int IsInPlane2()
		{
			if( transform.position.x > ConstantValues.m_v2PlayerLimit.x - 3 )
			{
				return 1;
			}
			if( transform.position.x < -ConstantValues.m_v2PlayerLimit.x + 3 )
			{
				return 2;
			}
			if( transform.position.z > ConstantValues.m_v2PlayerLimit.y - 3 )
			{
				return 3;
			}
			if( transform.position.z < -ConstantValues.m_v2PlayerLimit.y + 3 )
			{
				return 4;
			}
			return 0;
		}
		public void CheckRocket()
		{			
			// A rocket or bomb counts only while it is in use (CanUse false), flying, and within
			// the sum of both radii. Radii 2 and 1 need a squared distance under 9.
			foreach( ItemBase pItem in StaticInfo.m_pGame.m_pItemPool )
			{
				if( null != pItem )
				{
					if( !pItem.CanUse() )
					{
						if( pItem.m_eItemType == EItemType.EIT_Rocket || pItem.m_eItemType == EItemType.EIT_Bomb )
						{
							if( pItem.m_eItemState == EItemState.EIS_Flying )
							{
								if( (pItem.transform.position - transform.position).sqrMagnitude < ( m_fRadius + pItem.m_fRadius )*( m_fRadius + pItem.m_fRadius ) )
								{
									if( pItem.m_eItemType == EItemType.EIT_Rocket )
									{
										ItemRocket pRock = pItem as ItemRocket;
										if( null != pRock )
										{
											StaticInfo.m_pNetwork.ExplodeItem( pRock.m_iNetworkID );

											pRock.GoneExplode();
											// The flag is static, so one report covers every bird
											// instance; nothing here clears it.
											if( !m_bGameCenterFrozenBirdSend && StaticInfo.m_pGame.m_fFrozenCameraTime > 0 )
											{
												m_bGameCenterFrozenBirdSend = true;
												StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_fall_guy );
											}
										}
									}
									else
									{
										ItemBomb pBomb = pItem as ItemBomb;
										if( null != pBomb )
										{
											StaticInfo.m_pNetwork.ExplodeItem( pBomb.m_iNetworkID );
											pBomb.GoneExplode();
										}
									}
									StaticInfo.m_pNetwork.ExplodeItem( 20 );
									BecomeStick();
									// Stops after the first hit, so one call handles at most one
									// rocket or bomb.
									break;
								}
							}
						}
					}
				}
			}
		}
		public override void HitPlayer( APlayer pPlayer )
		{
			// BecomeStick sets status 2, so the second check does not fire in the same call; a hit
			// during status 2 does nothing.
			if( m_iCurrentStatus == 0 || m_iCurrentStatus == 3 )
			{
				StaticInfo.m_pNetwork.ExplodeItem( 20 );
				BecomeStick();
			}
			if( m_iCurrentStatus == 4 || m_iCurrentStatus == 5 )
			{
				pPlayer.EatBird();
				StaticInfo.m_pNetwork.ExplodeItem( 21 );
				Gone();
			}
		}
		public override void Explode()
		{

		}
		public override string GetNamePrefix()
		{
			return "Bird";
		}
		public override void Gone()
		{
			// Besides the base sound and state reset, hides both bird and meat and stops the
			// particle emitter.
			base.Gone();

			foreach( Renderer rn in m_pBirdRenderers )
			{
				if( null != rn )
				{
					rn.enabled=false;
				}
			}
			m_pMeat1.renderer.enabled = false;
			m_pMeat2.enabled = false;
			m_pBirdExlode.emit = false;
		}
		public void BecomeStick()
		{
			m_iCurrentStatus = 2;
			// Emits a single particle burst and hides the bird before the meat appears.
			m_pBirdExlode.Emit();
			foreach( Renderer rn in m_pBirdRenderers )
			{
				if( null != rn )
				{
					rn.enabled=false;
				}
			}

			// Shows the m_pMeat2 model only when the bird collection is unlocked and the owner's
			// m_bNativeDeul is false; otherwise it shows m_pMeat1.
			if( ( StaticInfo.m_pCollect.IsUnlocked( ECollectionType.ECT_Bird ) && !m_pOwner.m_bNativeDeul ) )
			{
				m_pMeat2.enabled = true;
				m_pMeat1.renderer.enabled = false;
			}
			else
			{
				m_pMeat2.enabled = false;
				m_pMeat1.renderer.enabled = true;
			}
			m_pMeat1.animation.Play( "Show" );
			// Rewinds Show to its start, so a repeat hit replays it.
			m_pMeat1.animation[ "Show" ].normalizedTime = 0.0f;
			m_pMeat1.animation[ "Show" ].wrapMode = WrapMode.Once;
			m_fFlyingTime = 5.0f;
			// Halves the speed, which status 2's doubled step offsets and statuses 4 and 5 keep.
			m_vSpeed *= 0.5f;

			StopLoop( 0 );
			BustSound( 0, m_pBecomeBird );
		}
		public static bool m_bGameCenterFrozenBirdSend = false;
}
