/*
 * Runs a ring item that, once placed, throws five coin bullets and waits for the player to fly
 * through it. OnTick checks a height band and a distance against the player, and on contact calls
 * Explode, which starts a 5.5 s shockwave. During the shockwave, ExplodePlane sinks and grows each
 * tick and sends every flying bullet, rocket, plane, plane group or bomb above it into
 * GoneExplode. Gone hides the effects and, after a finished shockwave, sets the game's silent
 * time.
 */
using UnityEngine;

public class ItemRing : ItemBullet
{
    public GameObject m_pExplodePlane;


    protected float m_fScaleTime;

    /// <summary>
    /// Length of the shockwave in seconds; Explode also copies it to the game's m_fSilentTime2.
    /// </summary>
    private const float m_fRingTime = 5.5f;

    protected float m_fBustRadius;

    public ParticleEmitter[] m_pCoinEmitter;

    /// <summary>
    /// True only when Gone follows a finished shockwave, which makes Gone set a 3 s silent time.
    /// </summary>
    protected bool m_bSilent;

    //=================================================================
    // 构造、析构

    public override void EditorFixComponents()
    {
        base.EditorFixComponents();

        m_eItemType = EItemType.EIT_Ring;

        m_pExplodePlane = GameObject.Find( gameObject.name + "/ExplodePlane" );

        // Collects all child emitters; SetParams indexes the first five, so the ring needs at
        // least five.
        m_pCoinEmitter = gameObject.GetComponentsInChildren<ParticleEmitter>();

        foreach ( ParticleEmitter pEmitter in m_pCoinEmitter )
        {
            pEmitter.emit = false;
        }
    }
    public override void FixComponents(OGameManager pOwner)
    {
        base.FixComponents(pOwner);

        m_pExplodePlane.renderer.enabled = false;

        m_fCheckHeightLow = 10;
        m_fRadius = 4;

        m_bHasParams = false;

        foreach ( ParticleEmitter pEmitter in m_pCoinEmitter )
        {
            pEmitter.emit = false;
        }
    }
    public override void Launch( APlayer pPlayer )
    {
        base.Launch( pPlayer );

        m_fScaleTime = 0;
        m_pExplodePlane.renderer.enabled = false;
        m_pExplodePlane.transform.localPosition = new Vector3( 0, 0, 0 );
        m_fBustRadius = 0;

        foreach ( ParticleEmitter pEmitter in m_pCoinEmitter )
        {
            pEmitter.emit = true;
        }
    }
    public override void SetParams( Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime )
    {
        // Does not call the base version: it only places the ring at vStartPos, and the end point
        // and flight time go unused.
        transform.position = vStartPos;

        for ( int i = 0; i < 5; ++i )
        {
            // Each coin path is built from the ring position, the coin index and this item's pool
            // index, and one emitter is moved to that path's end.
            SBulletInfo info = BulletPathPrepare.GetCoinForRingPath( transform.position, i, m_iIndexInArray );

            m_pCoinEmitter[ i ].gameObject.transform.position = info.m_vEnd;
            m_pCoinEmitter[ i ].emit = true;

            StaticInfo.m_pGame.FireBullet( info );
        }
    }

    public override void OnTick( float fDeltaTime )
    {
        // Advances lifetime and sound directly instead of calling the base tick.
        m_fLifeTime += fDeltaTime;

        TickSound(fDeltaTime);

        if ( EItemState.EIS_Flying == m_eItemState )
        {
            m_fScaleTime += fDeltaTime;
            if(m_fScaleTime > 1.0f)
            {
                m_fScaleTime = 0;
            }

            APlayer pPlayer = StaticInfo.m_pGame.m_pPlayer;
            if ( null != pPlayer && pPlayer.m_bGoGoGo && pPlayer.m_iGoShopState == 0 )
            {
                // Hit test: the ring must lie between m_fCheckHeightLow (10) below and m_fRadius
                // (4) above the player, and within 4 plus the player size in 3D. With size 1, the
                // squared distance must be under 25.
                if ( transform.position.y > pPlayer.GetPosition().y - m_fCheckHeightLow )
                {
                    if ( transform.position.y < pPlayer.GetPosition().y + m_fRadius )
                    {
                        float sqrtMagnitude = ( transform.position - pPlayer.transform.position ).sqrMagnitude;
                        if ( sqrtMagnitude < ( m_fRadius + 1.0f * pPlayer.m_fCurrentSize ) * ( m_fRadius + 1.0f * pPlayer.m_fCurrentSize ) )
                        {
                            pPlayer.GoRing();
                            StaticInfo.m_pGame.FrozenCamera( 1 );

                            Explode();
                        }
                    }
                }
            }

            // A ring left more than 30 above the player is removed without the silent time.
            if( transform.position.y > pPlayer.GetPosition().y + 30 )
            {
                m_bSilent = false;
                Gone();
            }
        }
    
        else if ( EItemState.EIS_BeforeGone == m_eItemState )
        {
            m_fBeforeGoneTime -= fDeltaTime;

            // fP is the elapsed fraction, and the squared ease-out grows fast, then slows. At 2.75
            // s, fP = 0.5 and m_fBustRadius = 0.75, so the plane sits 120 below the ring with x
            // and y scale 168.75.
            float fP = Mathf.Clamp01( ( m_fRingTime - m_fBeforeGoneTime ) / m_fRingTime );
            m_fBustRadius = 1 - ( 1f - fP )* ( 1f - fP );

            m_pExplodePlane.transform.localPosition = new Vector3( 0, -( m_fBustRadius ) * 160f, 0 );
            m_pExplodePlane.transform.localScale = new Vector3( 15, 15, 1 ) * 15f * m_fBustRadius;
            m_pExplodePlane.transform.eulerAngles = m_pExplodePlane.transform.eulerAngles + new Vector3( 0, 120 * fDeltaTime, 0 );

            // Distortion strength fades from 15 to 0 over the shockwave.
            m_pExplodePlane.renderer.material.SetFloat( "_BumpAmt", 15f * ( 1f - fP ) );


            // Sweeps the whole pool every tick, destroying items at or above the plane's height,
            // so the sinking plane clears more of them over time.
            foreach ( ItemBase pItem in m_pOwner.m_pItemPool )
            {

                if ( pItem.m_eItemState == EItemState.EIS_Flying  )
                {
                    if ( pItem.m_eItemType == EItemType.EIT_Bullet || pItem.m_eItemType == EItemType.EIT_Rocket || pItem.m_eItemType == EItemType.EIT_Plane || pItem.m_eItemType == EItemType.EIT_PlaneGroup || pItem.m_eItemType == EItemType.EIT_Bomb )
                    {
                        {
                            if ( pItem.transform.position.y >= m_pExplodePlane.transform.position.y )
                            {


                                if ( pItem.m_eItemType == EItemType.EIT_Bomb )
                                {
                                    // Bombs survive unless they are more than 30 above the plane.
                                    if ( !( pItem.transform.position.y > m_pExplodePlane.transform.position.y + 30 ) )
                                    {
                                        continue;
                                    }

                                }

                                ( pItem as ItemBullet ).GoneExplode();

                                if ( pItem.m_eItemType == EItemType.EIT_Rocket )
                                {
                                    // Destroying a rocket reports a mission event along with the
                                    // current network connection flag.
                                    StaticInfo.m_pMission.SendMissionEvent( new SMissionEvent( EMissionType.EMT_DestoryRocket,StaticInfo.m_pNetwork.m_bConnected ) );
                                }
                            }


                        }
                    }
                }
            }

            if ( m_fBeforeGoneTime <= 0 )
            {
                m_bSilent = true;
                Gone();
            }
        }
    }
    public override void Gone()
    {
        base.Gone();

        m_pExplodePlane.renderer.enabled = false;

        foreach ( ParticleEmitter pEmitter in m_pCoinEmitter )
        {
            pEmitter.emit = false;
        }

        if(m_bSilent)
            StaticInfo.m_pGame.m_fSilentTime = 3.0f;
    }

    public override string GetNamePrefix()
    {
        return "Ring";
    }


    /// <summary>
    /// Empty, so a network explode message neither starts the shockwave nor changes the ring.
    /// </summary>
    public override void NetExplode()
    {
    }

    public override void Explode()
    {
        StaticInfo.m_pGame.m_fSilentTime2 = m_fRingTime;
        m_fBeforeGoneTime = m_fRingTime;
        m_eItemState = EItemState.EIS_BeforeGone;

        m_pExplodePlane.renderer.enabled = true;
        m_fBustRadius = 0;

        // A black hole that reports it cannot be used is removed when the ring goes off.
        if ( !m_pOwner.m_pBlackHole.CanUse() )
        {
            m_pOwner.m_pBlackHole.Gone();
        }

        foreach ( ParticleEmitter pEmitter in m_pCoinEmitter )
        {
            pEmitter.emit = false;
        }

        StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_Ring );
    }
}
