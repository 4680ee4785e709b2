/*
 * Runs an enemy plane item from launch through strafing to crash. FixComponents wires the meshes
 * and emitters and allocates the six firing slots, Launch resets per-flight state, and SetParams
 * picks which slots are live and sets the bullet offsets; FixComponents has to run before
 * SetParams and OnTick because both index those arrays. OnTick flies the plane along a straight
 * path and fires each live slot once as the player comes within that slot's height gap. After a
 * kill it plays a falling phase, then a big explosion, then a delay before Gone. HitByPlayer,
 * HitPlayer and NearPlayer react to bombs and contact by setting the state and flags OnTick reads.
 */
using UnityEngine;

public class ItemPlaneGroup : ItemBullet
{
    /// <summary>
    /// Up vector passed to LookAt while flying; SetParams sets it to a jittered horizontal vector
    /// pointing opposite to the start position's horizontal direction.
    /// </summary>
    protected Vector3 m_vUp = new Vector3(0, 0, 0);

    public Renderer m_pMesh1;
    public Renderer m_pMesh2;

    public GameObject m_pOpenFire1;
    public GameObject m_pOpenFire2;

    public ParticleEmitter m_pOpenFireParticle1;
    public ParticleEmitter m_pOpenFireParticle2;

    protected APlayer m_pTargetPlayer;

    protected float m_fAngles;
    /// <summary>
    /// Set by NearPlayer; while true, HitPlayer and further NearPlayer calls return at once, until
    /// Launch clears it.
    /// </summary>
    protected bool    m_bWillNotExplode;

    protected float m_fSplashTime = 0.2f;

    /// <summary>
    /// Up vector for the falling roll; Explode seeds it from transform.up and OnTick refreshes it
    /// each tick so the next LookAt keeps the roll built up so far.
    /// </summary>
    protected Vector3 m_vFallDownUp = new Vector3(0, 0, 0);

    public ParticleEmitter m_pExplodeFire;
    public ParticleEmitter m_pExplodeSmoke;
    public ParticleEmitter m_pExplodeExplode;

    public ParticleEmitter m_pBigExplode;

    /// <summary>
    /// Six firing slots. m_bOpenFire marks a slot already used this flight, m_fOpenFireDist holds
    /// the player-minus-plane height below which the slot fires, and m_vShootPos holds the two
    /// bullet offsets for each slot.
    /// </summary>
    protected bool[]   m_bOpenFire      = null;
    protected float[]  m_fOpenFireDist  = null;
    protected Vector3[,] m_vShootPos    = null;

    protected int m_iHP;
    /// <summary>
    /// Two-phase countdown after a kill. Phase 1 is the fall (set to 5 by Explode), and phase 2 is
    /// the wait before Gone (2 s after BigExplode, or 1 s via GoneExplode).
    /// </summary>
    protected float m_fBeforeGoneTime1;
    protected float m_fBeforeGoneTime2;
    /// <summary>
    /// m_bIceOn scales this item's tick and its bullet speed by
    /// ConstantValues.m_fIceBombEffectRate, m_bFlashOn stops firing, and m_bCatchFire marks a plane
    /// already burning from one side-on fire bomb hit.
    /// </summary>
    protected bool m_bIceOn;
    protected bool m_bFlashOn;
    protected bool m_bCatchFire;

    /// <summary>
    /// Fall velocity: Explode keeps 10% of it and adds an outward push, and OnTick adds gravity to
    /// it each tick.
    /// </summary>
    protected Vector3 m_vLastSpeed = new Vector3(0, 0, 0);
    protected Vector3 m_vLastMid = new Vector3(0, 0, 0);

    //===============================================================
    // 构造、析构

    public override void EditorFixComponents()
    {
        // GameObject.Find with a name/child path resolves these children through the hierarchy, so
        // a renamed child makes the lookup return null and this method throw.
        base.EditorFixComponents();

        m_pMesh1 = GameObject.Find(gameObject.name + "/He_112").renderer;
        m_pMesh2 = GameObject.Find(gameObject.name + "/Propeller_He_112").renderer;

        m_pOpenFire1 = GameObject.Find(gameObject.name + "/MachineGunLeft");
        m_pOpenFire2 = GameObject.Find(gameObject.name + "/MachineGunRight");

        m_pOpenFireParticle1 = m_pOpenFire1.GetComponentInChildren<ParticleEmitter>();
        m_pOpenFireParticle2 = m_pOpenFire2.GetComponentInChildren<ParticleEmitter>();

        m_pExplodeFire = GameObject.Find(gameObject.name + "/Smoke").particleEmitter;
        m_pExplodeSmoke = GameObject.Find(gameObject.name + "/Fire").particleEmitter;

        m_eItemType = EItemType.EIT_PlaneGroup;

        // Registers a sound with m_iPlaneLoop, the same field Launch passes to StartLoop.
        AddSound(1, m_iPlaneLoop, 127);
    }
    public override void FixComponents(OGameManager pOwner)
    {
        base.FixComponents(pOwner);

        // These two emitters come from the game manager rather than from this object's children,
        // so every plane with the same owner moves and fires the same emitter objects.
        m_pExplodeExplode = pOwner.m_pPlaneBigExplode;
        m_pBigExplode = pOwner.m_pPlaneExplode;

        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;
        
        m_pBigExplode.emit = false;

        m_pMesh1.enabled = false;
        m_pMesh2.enabled = false;

        m_bCheckPlayer = true;
        m_bAttackable = true;

        m_fCheckHeightLow = 5;
        m_fRadius = 5;

        // The arrays are allocated here rather than in Launch. The six slots match the loops in
        // Launch, SetParams and OnTick.
        m_bOpenFire = new bool[ 6 ];
        m_fOpenFireDist = new float[ 6 ];

        m_vShootPos = new Vector3[ 6, 2 ];

        m_bAttractPlayer = true;
    }

    public override void Launch( APlayer pLauncher )
    {
        base.Launch( pLauncher );

        m_pMesh1.enabled = true;
        m_pMesh2.enabled = true;

        // Clearing the used flags re-arms every slot for this flight.
        for ( int i = 0; i < 6; ++i )
            m_bOpenFire[ i ] = false;

        m_iHP = 5;

        m_fBeforeGoneTime1 = 0;
        m_fBeforeGoneTime2 = 0;

        m_bWillNotExplode = false;

        m_bIceOn = false;
        m_bFlashOn = false;
        m_bCatchFire = false;

        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;

        m_pBigExplode.emit = false;
        m_pExplodeExplode.emit = false;

        // A plane launched while a global ice or flash bomb is still running starts slowed or
        // unable to fire. It keeps that state until the next Launch.
        if ( StaticInfo.m_pGame.m_fIceBombTime > 0 )
        {
            m_bIceOn = true;
        }

        if ( StaticInfo.m_pGame.m_fFlashBombTime > 0 )
        {
            m_bFlashOn = true;
        }

        StartLoop( m_iPlaneLoop, StaticInfo.m_pSound.m_pPlaneLoop );
    }

    public override void SetParams( Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime )
    {
        base.SetParams( vStartPos, vEndPos, fFlyingTime );

        m_fAngles = 0;

        // Scaling by (-1, 0, -1) drops the height and negates x and z. A start at (20, y, 0) with
        // jitter (2, 1, -3) gives (-18, 0, -3).
        m_vUp = Vector3.Scale( vStartPos - new Vector3( Random.Range( -5f, 5f ), Random.Range( -5f, 5f ), Random.Range( -5f, 5f ) ), new Vector3( -1, 0, -1 ) );
        // Heading from atan2(x, z) of that vector; for (-18, 0, -3) it is about -1.74 rad.
        m_fAngles = Mathf.Atan2( m_vUp.x, m_vUp.z );

        // The start height picks one of six firing patterns. C# % keeps the dividend's sign, so y
        // = -0.01 gives floor(-12.345) = -13 and -13 % 6 = -1, which is corrected to 5 below.
        int iSelect = Mathf.FloorToInt( vStartPos.y * 1234.5f ) % 6;
        if ( iSelect < 0 )
        {
            iSelect += 6;
        }

        // Each pattern gives, per slot, the height gap (player y minus plane y) under which that
        // slot fires. Live slots use 75, 90, 105, 120, 135 and 150 by slot index, and -100
        // triggers only when the plane is more than 100 above the player.
        if ( iSelect == 0 )
        {
            m_fOpenFireDist[ 0 ] = -100;
            m_fOpenFireDist[ 1 ] = 90;
            m_fOpenFireDist[ 2 ] = 105;
            m_fOpenFireDist[ 3 ] = -100;
            m_fOpenFireDist[ 4 ] = 135;
            m_fOpenFireDist[ 5 ] = 150;
        }
        else if ( iSelect == 1 )
        {
            m_fOpenFireDist[ 0 ] = -100;
            m_fOpenFireDist[ 1 ] = -100;
            m_fOpenFireDist[ 2 ] = 105;
            m_fOpenFireDist[ 3 ] = 120;
            m_fOpenFireDist[ 4 ] = 135;
            m_fOpenFireDist[ 5 ] = 150;
        }
        else if ( iSelect == 2 )
        {
            m_fOpenFireDist[ 0 ] = 75;
            m_fOpenFireDist[ 1 ] = 90;
            m_fOpenFireDist[ 2 ] = 105;
            m_fOpenFireDist[ 3 ] = 120;
            m_fOpenFireDist[ 4 ] = -100;
            m_fOpenFireDist[ 5 ] = -100;
        }
        else if ( iSelect == 3 )
        {
            m_fOpenFireDist[ 0 ] = 75;
            m_fOpenFireDist[ 1 ] = 90;
            m_fOpenFireDist[ 2 ] = -100;
            m_fOpenFireDist[ 3 ] = -100;
            m_fOpenFireDist[ 4 ] = 135;
            m_fOpenFireDist[ 5 ] = 150;
        }
        else if ( iSelect == 4 )
        {
            m_fOpenFireDist[ 0 ] = 75;
            m_fOpenFireDist[ 1 ] = 90;
            m_fOpenFireDist[ 2 ] = 105;
            m_fOpenFireDist[ 3 ] = -100;
            m_fOpenFireDist[ 4 ] = -100;
            m_fOpenFireDist[ 5 ] = -100;
        }
        else if ( iSelect == 5 )
        {
            m_fOpenFireDist[ 0 ] = -100;
            m_fOpenFireDist[ 1 ] = -100;
            m_fOpenFireDist[ 2 ] = -100;
            m_fOpenFireDist[ 3 ] = 120;
            m_fOpenFireDist[ 4 ] = 135;
            m_fOpenFireDist[ 5 ] = 150;
        }

        // Offsets are 1.6 units along the start direction (8 * 0.2), then moved 0.5 toward zero on
        // x for the first bullet and on z for the second. A start of (10, 0, 0) gives (1.1, 0, 0)
        // and (1.6, 0, 0.5), and every slot gets the same pair.
        Vector3 vUnit = vStartPos.normalized * 8f;
        for ( int i = 0; i < 6; ++i )
        {
            float fM = 0.2f;
            m_vShootPos[ i, 0 ] = vUnit * fM;
            if ( m_vShootPos[ i, 0 ].x > 0 )
            {
                m_vShootPos[ i, 0 ] += new Vector3( -0.5f, 0, 0 );                
            }
            else
            {
                m_vShootPos[ i, 0 ] += new Vector3( 0.5f, 0, 0 );
            }

            m_vShootPos[ i, 1 ] = vUnit * fM;
            if ( m_vShootPos[ i, 1 ].z > 0 )
            {
                m_vShootPos[ i, 1 ] += new Vector3( 0, 0, -0.5f );
            }
            else
            {
                m_vShootPos[ i, 1 ] += new Vector3( 0, 0, 0.5f );
            }
        }


    }
    public override void OnTick( float fDeltaTime )
    {
        m_bDerivedOnTick = true;

        if ( m_bIceOn )
        {
            // Under ice the base tick gets scaled time, while the code below still uses the
            // unscaled fDeltaTime for attraction and for the falling phase.
            base.OnTick( fDeltaTime * ConstantValues.m_fIceBombEffectRate );
        }
        else
        {
            base.OnTick( fDeltaTime );
        }

        if( EItemState.EIS_Flying == m_eItemState )
        {
            // A plane more than 30 above the level height is removed at once.
            if ( transform.position.y - StaticInfo.m_pGame.GetLevelY() > 30 )
                Gone();
            else
            {
                // Linear interpolation by elapsed fraction, clamped so the plane stays at
                // m_vEndPos once m_fLifeTime reaches m_fFlyingTime. Halfway through, fcc = 0.5
                // puts it at the midpoint.
                float fcc = Mathf.Clamp01( m_fLifeTime / m_fFlyingTime );

                Vector3 vDirectionCurrent = transform.position;
                if ( m_fAttractedTime > 0 )
                {
                    // While attracted, the end point moves m_fAttractPower * fDeltaTime of the way
                    // toward m_vAttractedPos each tick, which bends the path.
                    m_vEndPos = m_vEndPos + ( m_vAttractedPos - m_vEndPos ) * m_fAttractPower * fDeltaTime;
                    m_fAttractedTime -= fDeltaTime;
                }
                transform.position = m_vStartPos * ( 1 - fcc ) + m_vEndPos * fcc;

                // position * 2 - previous equals position + step, so the nose faces the direction
                // just moved, rolled by m_vUp.
                transform.LookAt( transform.position * 2 - vDirectionCurrent, m_vUp );
            }

            // The state is checked only once per tick, so firing still runs on the tick that calls
            // Gone.
            Vector3 vPCurrent = m_pOwner.m_pPlayer.transform.position;
            float fDelta = vPCurrent.y - transform.position.y;

            for ( int i = 0; i < 6; ++i )
            {
                // A slot fires once its height gap is reached. Example: player at y 200 and plane
                // at y 60 gives fDelta 140, so the 150 slot fires and the 135 slot waits. The flag
                // is set even with no target or with flash on, so those cases use up the slot
                // instead of delaying it.
                if ( fDelta < m_fOpenFireDist[ i ] && !m_bOpenFire[ i ] )
                {
                    // Falls back to BulletPathPrepare.GetTargetPlayer() when no target is set;
                    // with neither, nothing is fired.
                    APlayer pOpenFireTargetPlayer = m_pTargetPlayer;
                    if ( null == pOpenFireTargetPlayer )
                    {
                        pOpenFireTargetPlayer = BulletPathPrepare.GetTargetPlayer();
                    }

                    if ( null != pOpenFireTargetPlayer && !m_bFlashOn )
                    {
                        // Each live slot fires two bullets, one per offset, and ice also slows
                        // their speed by the same rate as the plane.
                        if ( m_bIceOn )
                        {
                            m_pOwner.FireBullet( BulletPathPrepare.GetBulletPathPos( m_pOpenFire1.transform.position, pOpenFireTargetPlayer, m_vShootPos[ i, 0 ], ConstantValues.m_fBulletSpeed * ConstantValues.m_fIceBombEffectRate ) );
                            m_pOwner.FireBullet( BulletPathPrepare.GetBulletPathPos( m_pOpenFire1.transform.position, pOpenFireTargetPlayer, m_vShootPos[ i, 1 ], ConstantValues.m_fBulletSpeed * ConstantValues.m_fIceBombEffectRate ) );
                        }
                        else
                        {
                            m_pOwner.FireBullet( BulletPathPrepare.GetBulletPathPos( m_pOpenFire1.transform.position, pOpenFireTargetPlayer, m_vShootPos[ i, 0 ], ConstantValues.m_fBulletSpeed ) );
                            m_pOwner.FireBullet( BulletPathPrepare.GetBulletPathPos( m_pOpenFire1.transform.position, pOpenFireTargetPlayer, m_vShootPos[ i, 1 ], ConstantValues.m_fBulletSpeed ) );
                        }

                        m_pOpenFireParticle1.Emit();

                        m_pOpenFireParticle2.Emit();

                        StaticInfo.m_pSound.BombExplode( EBombClip.EBC_PlaneFire, transform.position );
                    }

                    m_bOpenFire[ i ] = true;
                }
            }
        }
        else if ( EItemState.EIS_BeforeGone == m_eItemState )
        {
            // Phase 1: the plane falls with gravity 8 units/s², faces along its velocity and rolls
            // 180 degrees per second.
            if ( m_fBeforeGoneTime1 > 0 )
            {
                m_vLastSpeed = m_vLastSpeed + new Vector3( 0, -8, 0 ) * fDeltaTime;
                transform.position = transform.position + m_vLastSpeed * fDeltaTime;
                transform.LookAt( transform.position + m_vLastSpeed, m_vFallDownUp );
                transform.eulerAngles = transform.eulerAngles + new Vector3( 0, 0, 180 ) * fDeltaTime;
                // Saving transform.up carries the roll into the next LookAt; otherwise LookAt
                // would reset the roll every tick.
                m_vFallDownUp = transform.up;

                m_fBeforeGoneTime1 -= fDeltaTime;

                if ( StaticInfo.m_pCollect.IsUnlocked( ECollectionType.ECT_Plane ) && ( !m_pOwner.m_bNativeDeul ) )
                {
                    // Fires a coin whenever the countdown crosses a whole number. Starting from 5,
                    // that happens on the first tick (5 to 4) and at each later crossing down past
                    // zero, so up to six coins.
                    if ( Mathf.FloorToInt( m_fBeforeGoneTime1 ) != Mathf.FloorToInt( m_fBeforeGoneTime1 + fDeltaTime ) )
                    {
                        StaticInfo.m_pGame.FireBullet( BulletPathPrepare.GetCoinOutStormPath( transform.position ) );
                    }
                }

                // The fall ends in BigExplode, then phase 2 waits 2 s before Gone.
                if ( m_fBeforeGoneTime1 <= 0 )
                {
                    BigExplode();
                    m_fBeforeGoneTime2 = 2.0f;
                }
            }
            else
            {
                if ( m_fBeforeGoneTime2 > 0 )
                {
                    m_fBeforeGoneTime2 -= fDeltaTime;

                    if ( m_fBeforeGoneTime2 < 0 )
                    {
                        Gone();
                    }
                }
            }
        }
    }

    public override void Gone()
    {
        // Hides both meshes and stops all four emitters, including the two taken from the game
        // manager.
        base.Gone();

        m_pMesh1.enabled = false;
        m_pMesh2.enabled = false;

        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;

        m_pBigExplode.emit = false;
        m_pExplodeExplode.emit = false;
    }

    public override int     HitByPlayer( ItemPropLaucnBase pBomb )
    {
        // Bombs only affect a flying plane; a falling or gone plane returns 0.
        if ( EItemState.EIS_Flying != m_eItemState )
        {
            return 0;
        }

        // Returns 2 for a kill, 1 for a non-fatal effect and 0 for no effect.
        if ( pBomb.m_eItemType == EItemType.EIT_Bomb_Fire )
        {
            float fLevelY = StaticInfo.m_pGame.GetLevelY();
            // Fire bombs count only while the plane is between 15 and 100 units below the level
            // height.
            if ( transform.position.y < fLevelY - 15f )
            {
                if ( transform.position.y > fLevelY - 100 )
                {
                    // fD is the cosine of the angle, seen from the camera, between the bomb and
                    // the plane. Above 0.7 (within about 46 degrees) it kills outright, 0.4 to 0.7
                    // sets the plane on fire and a second such hit kills, and 0.4 or less does
                    // nothing. fMag, the bomb-to-plane distance, sets the score.
                    float fD = Vector3.Dot( ( pBomb.transform.position - StaticInfo.m_pCamera.m_pCameraObj.transform.position ).normalized, ( transform.position - StaticInfo.m_pCamera.m_pCameraObj.transform.position ).normalized );
                    float fMag = ( pBomb.transform.position - transform.position ).magnitude;

                    if ( fD > 0.4f )
                    {
                        if ( fD > 0.7f )
                        {
                            Explode();
                            NetworkSendExplode();

                            m_eItemState = EItemState.EIS_BeforeGone;

                            // About 1.5% of kills try a special case path; if that is not rolled
                            // or comes back invalid, five coin bullets are fired instead.
                            bool bPathCase = false;
                            if ( Random.Range( 0, 1.0f ) < 0.015f )
                            {
                                SBulletInfo sinfo = BulletPathPrepare.GetCasePath( transform.position );
                                if ( sinfo.IsValid() )
                                {
                                    bPathCase = true;
                                    StaticInfo.m_pGame.FireBullet( sinfo );
                                }
                            }

                            if ( !bPathCase )
                            {
                                for ( int i = 0; i < 5; ++i )
                                {
                                    StaticInfo.m_pGame.FireBullet( BulletPathPrepare.GetCoinOutStormPath( transform.position ) );
                                }
                            }

                            StaticInfo.m_pGame.HitPlane( transform.position );
                            // The score is twice the distance, clamped to 20..40 and floored: fMag
                            // 15 gives 30 and fMag 25 gives 40. It doubles to 60 or 80 when the
                            // plane collection is unlocked and m_bNativeDeul is false.
                            int iScore = Mathf.FloorToInt( Mathf.Clamp( fMag * 20 / 10, 20, 40 ) );
                            if ( StaticInfo.m_pCollect.IsUnlocked( ECollectionType.ECT_Plane ) && ( !m_pOwner.m_bNativeDeul ) )
                            {
                                iScore *= 2;
                            }

                            StaticInfo.m_pGame.AddScore( iScore, transform.position, EScoreReson.ESR_Plane );

                            return 2;
                        }
                        else if ( m_bCatchFire )
                        {
                            Explode();
                            NetworkSendExplode();

                            m_eItemState = EItemState.EIS_BeforeGone;

                            bool bPathCase = false;
                            if ( Random.Range( 0, 1.0f ) < 0.015f )
                            {
                                SBulletInfo sinfo = BulletPathPrepare.GetCasePath( transform.position );
                                if ( sinfo.IsValid() )
                                {
                                    bPathCase = true;
                                    StaticInfo.m_pGame.FireBullet( sinfo );
                                }
                            }

                            if ( !bPathCase )
                            {
                                for ( int i = 0; i < 5; ++i )
                                {
                                    StaticInfo.m_pGame.FireBullet( BulletPathPrepare.GetCoinOutStormPath( transform.position ) );
                                }
                            }

                            StaticInfo.m_pGame.HitPlane( transform.position );
                            // This kill uses three times the distance and has no collection bonus:
                            // fMag 10 gives 30, and fMag 5 gives 20 after the clamp.
                            int iScore = Mathf.FloorToInt( Mathf.Clamp( fMag * 30 / 10, 20, 40 ) );
                            StaticInfo.m_pGame.AddScore( iScore, transform.position, EScoreReson.ESR_Plane );

                            return 2;
                        }
                        else
                        {
                            // First side-on hit: a burst from the owner's emitter at a
                            // scale-relative offset, then continuous fire and smoke until Gone or
                            // BigExplode stops them.
                            m_pBigExplode.transform.position = transform.position + Vector3.Scale( transform.localScale, new Vector3( 0.6058388f, 0.02363586f, -0.3477821f ) );
                            m_pBigExplode.Emit();

                            m_pExplodeFire.emit = true;
                            m_pExplodeSmoke.emit = true;

                            m_bCatchFire = true;

                            return 1;
                        }
                    }
                }
            }
        }
        else
        {
            // Ice and flash bombs work at any height and distance. Ice slows the plane, and flash
            // stops its remaining slots from firing.
            if ( pBomb.m_eItemType == EItemType.EIT_Bomb_Ice )
            {
                m_bIceOn = true;
                return 1;
            }
            else if ( pBomb.m_eItemType == EItemType.EIT_Bomb_Flash )
            {
                m_bFlashOn = true;
                return 1;
            }
        }

        return 0;
    }
    public override void    HitPlayer( APlayer pPlayer )
    {
        // Once NearPlayer has run, contact no longer hits the plane.
        if ( m_bWillNotExplode )
        {
            return;
        }

        // Contact matters only while the player has m_bGoGoGo. The camera shakes either way; the
        // plane falls only when HitToCamera(false) returns false, and otherwise a hit sound plays.
        if ( pPlayer.m_bGoGoGo )
        {
            StaticInfo.m_pCamera.ShakeCamera();
            {
                if ( !pPlayer.HitToCamera( false ) )
                {
                    Explode();
                    NetworkSendExplode();

                    m_eItemState = EItemState.EIS_BeforeGone;
                }
               
                else
                {
                    StaticInfo.m_pSound.BombExplode( EBombClip.EBC_PlaneHit, transform.position );
                    
                }
            }
        }
    }

    protected int m_iPlaneLoop;

    public override void Explode()
    {
        {
            // Starts the 5 s fall that OnTick runs in EIS_BeforeGone; callers set that state
            // themselves.
            m_fBeforeGoneTime1 = 5;
        }

        m_vLastSpeed = m_vLastSpeed * 0.1f;
        // Keeps 10% of the old fall speed and adds a 15 to 25 unit push straight outward from the
        // vertical axis through the origin. A plane at (3, y, 4) is pushed along (0.6, 0, 0.8).
        m_vLastSpeed = m_vLastSpeed + ( transform.position - new Vector3( 0, transform.position.y, 0 ) ).normalized * Random.Range( 15.0f, 25.0f );

        m_vFallDownUp = transform.up;

        m_pExplodeFire.emit = true;
        m_pExplodeSmoke.emit = true;

        m_pBigExplode.transform.position = transform.position + Vector3.Scale( transform.localScale, new Vector3( 0.6058388f, 0.02363586f, -0.3477821f ) );
        m_pBigExplode.Emit();

        StaticInfo.m_pSound.BombExplode( EBombClip.EBC_PlaneExplode, transform.position );
    }

    public void BigExplode()
    {
        // Hides the plane and replaces the fire and smoke with a one-shot burst at its position;
        // m_eItemState is left for the caller to manage.
        m_pMesh1.enabled = false;
        m_pMesh2.enabled = false;

        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;

        m_pExplodeExplode.transform.position = transform.position;
        m_pExplodeExplode.Emit();

        StaticInfo.m_pSound.BombExplode( EBombClip.EBC_PlaneExplode, transform.position );
    }

    public override void GoneExplode()
    {
        // Skips the fall: phase 1 is zeroed, so OnTick goes straight to a 1 s wait before Gone.
        BigExplode();

        m_fBeforeGoneTime1 = 0;
        m_fBeforeGoneTime2 = 1;

        m_eItemState = EItemState.EIS_BeforeGone;
    }

    public override string GetNamePrefix()
    {
        return "PlaneGroup";
    }

    public override void NearPlayer( APlayer player )
    {
        if ( m_bWillNotExplode )
        {
            return;
        }
        // Only the first near approach per flight acts, and the camera is frozen unless a freeze
        // is already running.
        m_bWillNotExplode = true;

        if ( StaticInfo.m_pGame.m_fFrozenCameraTime <= 0 )
        {
            StaticInfo.m_pGame.FrozenCamera( 0 );
        }
    }

    public override void AttractedByPlayer( APlayer pPlayer, float fDeltaTime )
    {
        base.AttractedByPlayer( pPlayer, fDeltaTime );

        // Besides the base attraction, pulls the player horizontally toward the plane at 5 units
        // per second.
        pPlayer.transform.position = pPlayer.transform.position + Vector3.Scale( transform.position - pPlayer.transform.position, new Vector3( 1, 0, 1 ) ).normalized * 5 * fDeltaTime;
    }

    public override void NetExplode()
    {
        // Runs the local explosion effects without NetworkSendExplode, unlike the kill paths.
        base.NetExplode();

        Explode();
    }
}
