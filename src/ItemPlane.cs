/*
 * Drives a bomber item that spirals along a path, fires paired bullet volleys at a target player
 * as it climbs, and can be shot down by the player's bombs. Launch resets the per-flight state and
 * SetParams precomputes aim points. OnTick then handles two stages. In EIS_Flying it moves the
 * plane and fires. In EIS_BeforeGone it plays a timed fall, a final explosion and then Gone.
 * HitByPlayer, HitPlayer and GoneExplode move the plane into the falling stage; Explode and
 * BigExplode share the particle and mesh state that both stages use.
 */
using UnityEngine;
using System;

public class ItemPlane : ItemBullet
{
    public Renderer m_pMesh1;
    public Renderer m_pMesh2;
    public GameObject m_pOpenFire1;
    public GameObject m_pOpenFire2;
    public ParticleEmitter m_pOpenFireParticle1;
    public ParticleEmitter m_pOpenFireParticle2;
    /// <summary>
    /// Preferred volley target; while it is null, each volley asks
    /// BulletPathPrepare.GetTargetPlayer instead.
    /// </summary>
    protected APlayer m_pTargetPlayer = null;

    /// <summary>
    /// Set true in Launch, and while true HitPlayer returns without effect.
    /// </summary>
    protected bool m_bWillNotExplode;

    public ParticleEmitter m_pExplodeFire;
    public ParticleEmitter m_pExplodeSmoke;
    public ParticleEmitter m_pExplodeExplode;
    public ParticleEmitter m_pBigExplode;

    /// <summary>
    /// Starting spiral radius; Launch re-rolls it between 2 and 3 on every launch.
    /// </summary>
    protected float m_fStartRotRadius = 3.0f;
    protected float m_fStartAngle;

    /// <summary>
    /// Per-volley "already handled" flags, indexed like m_fOpenFireDist; a slot is marked once its
    /// height threshold is crossed, whether or not it actually fired.
    /// </summary>
    protected bool[] m_bOpenFire;
    /// <summary>
    /// Vertical gap thresholds (player y minus plane y) below which each volley slot triggers;
    /// slots 4 and 5 are pre-marked in Launch, so only slots 0–3 ever fire.
    /// </summary>
    protected float[] m_fOpenFireDist;
    protected int m_iHP;

    protected float m_fSplashTime = 0.2f;
    protected float m_fBeforeGoneTime1;
    protected float m_fBeforeGoneTime2;

    /// <summary>
    /// Up vector carried from frame to frame during the fall so each LookAt keeps the accumulated
    /// roll instead of snapping upright.
    /// </summary>
    protected Vector3 m_vFallDownUp = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Velocity estimated from the last frame's displacement; Explode uses it to give the fall its
    /// initial motion.
    /// </summary>
    protected Vector3 m_vLastSpeed = new Vector3(0.0f, 0.0f, 0.0f);
    protected Vector3 m_vLastMid = new Vector3(0.0f, 0.0f, 0.0f);

    protected bool m_bIceOn;
    protected bool m_bFlashOn;

    /// <summary>
    /// Set by a glancing fire-bomb hit; a second glancing hit while this is set destroys the plane.
    /// </summary>
    protected bool m_bCatchFire;

    /// <summary>
    /// Aim points per volley slot, with two columns per slot, one for each bullet of the pair.
    /// </summary>
    protected Vector3[,] m_vShootPos;


    protected int m_iPlaneLoop;

    protected bool m_bEnterTrainFrozen;

    public override void EditorFixComponents()
    {
        base.EditorFixComponents();
        // The paths are looked up under this object's name, so the children must keep exactly
        // these names.
        m_pMesh1 = GameObject.Find(name + "/He_112").renderer;
        m_pMesh2 = GameObject.Find(name + "/Propeller_He_112").renderer;
        m_pOpenFire1 = GameObject.Find(name + "/MachineGunLeft");
        m_pOpenFire2 = GameObject.Find(name + "/MachineGunRight");
        m_pOpenFireParticle1 = m_pOpenFire1.GetComponentInChildren<ParticleEmitter>();
        m_pOpenFireParticle2 = m_pOpenFire2.GetComponentInChildren<ParticleEmitter>();

        m_pExplodeFire = GameObject.Find(name + "/Smoke").particleEmitter;
        m_pExplodeSmoke = GameObject.Find(name + "/Fire").particleEmitter;

        m_eItemType = EItemType.EIT_Plane;

        // Registers the loop sound slot that Launch later starts with the plane engine clip.
        AddSound(1, m_iPlaneLoop, 10);
    }

    public override void FixComponents(OGameManager pOwner)
    {
        base.FixComponents(pOwner);
        m_pExplodeExplode = pOwner.m_pPlaneBigExplode;
        m_pBigExplode = pOwner.m_pPlaneExplode;
        // Emitters and meshes start off so a pooled, unlaunched plane is invisible and silent;
        // Launch re-enables the meshes.
        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;
        m_pBigExplode.emit = false;
        m_pMesh1.enabled = false;
        m_pMesh2.enabled = false;
        m_bCheckPlayer = true;
        m_bAttackable = true;
        m_fCheckHeightLow = 5.0f;
        m_fRadius = 5.0f;
        m_bOpenFire = new bool[6];
        m_fOpenFireDist = new float[6];
        m_vShootPos = new Vector3[6, 2];
        // Thresholds rise by 20 per slot, so as the plane climbs toward the player the gap first
        // drops below 130 (slot 3), then 110, 90 and 70.
        m_fOpenFireDist[0] = 70;
        m_fOpenFireDist[1] = 90;
        m_fOpenFireDist[2] = 110;
        m_fOpenFireDist[3] = 130;
        m_fOpenFireDist[4] = -100;
        m_fOpenFireDist[5] = -100;
        m_bAttractPlayer = true;
    }

    public override void Launch(APlayer pLauncher)
    {
        base.Launch(pLauncher);
        m_fStartRotRadius = UnityEngine.Random.Range(2.0f, 3.0f);
        m_fStartAngle = UnityEngine.Random.Range(0.0f, 6.28f);
        m_pMesh1.enabled = true;
        m_pMesh2.enabled = true;
        // Clears the volley flags so a reused plane can fire again; slots 4 and 5 stay disabled.
        for (int i = 0; i < 6; ++i)
        {
            m_bOpenFire[i] = false;
        }
        m_bOpenFire[4] = true;
        m_bOpenFire[5] = true;

        m_iHP = 5;
        m_fBeforeGoneTime1 = 0;
        m_fBeforeGoneTime2 = 0;
        m_bWillNotExplode = true;

        m_bIceOn = false;
        m_bFlashOn = false;

        m_bCatchFire = false;

        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;
        m_pBigExplode.emit = false;
        m_pExplodeExplode.emit = false;

        // A plane launched while an ice or flash bomb is still active inherits its slow-down or
        // no-fire effect for the whole flight.
        if (StaticInfo.m_pGame.m_fIceBombTime > 0)
        {
            m_bIceOn = true;
        }
        if (StaticInfo.m_pGame.m_fFlashBombTime > 0)
        {
            m_bFlashOn = true;
        }

        StartLoop(m_iPlaneLoop, StaticInfo.m_pSound.m_pPlaneLoop);

        m_bEnterTrainFrozen = false;
    }

    public override void SetParams(Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime)
    {

        // In the bomb training stage, start and end are pulled halfway toward the vertical axis (x
        // and z halved, y kept) so the plane passes closer to the player.
        if (m_pOwner.m_bTrainningMode && m_pOwner.m_eTrainningState == ETrainningState.ETS_Bomb)
        {
            vEndPos = Vector3.Scale(new Vector3(0.5f, 1.0f, 0.5f), vEndPos);
            vStartPos = Vector3.Scale(new Vector3(0.5f, 1.0f, 0.5f), vStartPos);
        }

        base.SetParams(vStartPos, vEndPos, fFlyingTime);
        Vector3 vShip1 = new Vector3(0.0f, 0.0f, 0.0f);
        Vector3 vShift1 = new Vector3(0.0f, 0.0f, 0.0f);
        Vector3 vShift2 = new Vector3(0.0f, 0.0f, 0.0f);
     
        // vShip1 is the player-limit corner on the same side as the start point; each shift moves
        // its bullet 0.5 back toward the centre, on x for column 0 and on z for column 1.
        if (vStartPos.x < 0.0f)
        {
            vShip1.x = -ConstantValues.m_v2PlayerLimit.x;
            vShift1.x = 0.5f;
        }
        else
        {
            vShip1.x = ConstantValues.m_v2PlayerLimit.x;
            vShift1.x = -0.5f;
        }
        if (vStartPos.z < 0.0f)
        {
            vShip1.z = -ConstantValues.m_v2PlayerLimit.y;
            vShift2.z = 0.5f;
        }
        else
        {
            vShip1.z = ConstantValues.m_v2PlayerLimit.y;
            vShift2.z = -0.5f;
        }
        // Each later slot aims 10% closer to the centre. For example, with limit x = L and a
        // positive start x, slot 0 aims at x = L − 0.5 and slot 3 at x = 0.7L − 0.5.
        for (int i = 0; i < 6; ++i)
        {
            m_vShootPos[i, 0] = vShip1 * ((10 - i) / 10.0f) + vShift1;
            m_vShootPos[i, 1] = vShip1 * ((10 - i) / 10.0f) + vShift2;
        }
    }

    public override void OnTick(float fDeltaTime)
    {
		m_bDerivedOnTick = true;
        if (m_bIceOn)
        {
            // Under ice, only the base tick sees the slowed delta, so the base timers advance more
            // slowly. The spiral motion below still uses the real fDeltaTime for attraction and
            // speed.
            base.OnTick(fDeltaTime * ConstantValues.m_fIceBombEffectRate);
        }
        else
        {
            base.OnTick(fDeltaTime);
        }

        if (m_eItemState == EItemState.EIS_Flying)
        {
            if (m_fLifeTime >= m_fFlyingTime)
            {
                Gone();
                return;
            }
            // fMov runs from 0 to 1 over the flight. Over that span the radius grows by 12 from
            // its start and the angle sweeps half a turn (π), so the plane spirals outward around
            // the straight start-to-end line.
            float fMov = m_fLifeTime / m_fFlyingTime;

            float fRadiusTemp = m_fStartRotRadius + fMov * 12;
            float fAngle = m_fStartAngle + fMov * Mathf.PI;

            if (m_fAttractedTime > 0)
            {
                // Attraction moves the end point a fraction m_fAttractPower·dt of the way toward
                // the attracting point each tick. It also divides the radius by elapsed life,
                // which tightens the spiral.
                m_vEndPos = m_vEndPos + (m_vAttractedPos - m_vEndPos) * m_fAttractPower * fDeltaTime;
                fRadiusTemp /= m_fLifeTime;

                m_fAttractedTime -= fDeltaTime;
            }

            m_vLastMid = m_vStartPos * (1.0f - fMov) + m_vEndPos * fMov;
            Vector3 v1 = m_vLastMid + new Vector3(Mathf.Sin(fAngle),0,Mathf.Cos(fAngle)) * fRadiusTemp;
            Vector3 vBefore = transform.position;
            // Speed is derived from the displacement, so the falling stage can continue with the
            // plane's real motion.
            m_vLastSpeed = (v1 - vBefore) / fDeltaTime;
            m_vBulletV = m_vLastSpeed;
            transform.position = v1;

			if (m_fAttractedTime > 0)
			{
				// The target 2·v1 − vBefore lies one step ahead along the current motion. The up
				// vector points toward the path's centre line, which banks the plane inward; when
				// not attracted it is also tilted down by 3.
				transform.LookAt (2 * v1 - vBefore, m_vLastMid - v1);
			}
			else
			{
				transform.LookAt (2 * v1 - vBefore, m_vLastMid - Vector3.up * 3 - v1);
			}

            Vector3 vPlayer = m_pOwner.m_pPlayer.transform.position;
			float fYDist = vPlayer.y - v1.y;
            for (int i = 0; i < 6; ++i)
            {
                // Every slot whose threshold has been passed triggers once. If several thresholds
                // are crossed in one frame, each of them fires a volley in that same frame.
                if (fYDist < m_fOpenFireDist[i] && !m_bOpenFire[i])
                {
                    APlayer pTarget = m_pTargetPlayer;
                    if (null == pTarget)
                    {
                        pTarget = BulletPathPrepare.GetTargetPlayer();
                    }
                    if (null != pTarget && !m_bFlashOn)
                    {
                        // Volleys only fire outside training (or once training is over) and after
                        // 15 seconds of level time; otherwise the slot is still consumed.
                        if (!StaticInfo.m_pGame.m_bTrainningMode || StaticInfo.m_pGame.m_eTrainningState == ETrainningState.ETS_Over)
						{
							if(StaticInfo.m_pGame.m_fLevelTime > 15.0f)
							{
	                            if (m_bIceOn)
	                            {
	                                // Under ice, the bullet speed is scaled by the same rate as
	                                // the ice slow-down.
	                                m_pOwner.FireBullet(BulletPathPrepare.GetBulletPathPos(m_pOpenFire1.transform.position, pTarget, m_vShootPos[i, 0], ConstantValues.m_fBulletSpeed * ConstantValues.m_fIceBombEffectRate));
	                                m_pOwner.FireBullet(BulletPathPrepare.GetBulletPathPos(m_pOpenFire1.transform.position, pTarget, m_vShootPos[i, 1], ConstantValues.m_fBulletSpeed * ConstantValues.m_fIceBombEffectRate));

	                            }
	                            else
	                            {
	                                m_pOwner.FireBullet(BulletPathPrepare.GetBulletPathPos(m_pOpenFire1.transform.position, pTarget, m_vShootPos[i, 0], ConstantValues.m_fBulletSpeed));
	                                m_pOwner.FireBullet(BulletPathPrepare.GetBulletPathPos(m_pOpenFire1.transform.position, pTarget, m_vShootPos[i, 1], ConstantValues.m_fBulletSpeed));

	                            }
								StaticInfo.m_pSound.BombExplode(EBombClip.EBC_PlaneFire, transform.position);
	                            m_pOpenFireParticle1.Emit();
	                            m_pOpenFireParticle2.Emit();
							}
                        }
                    }

                    m_bOpenFire[i] = true;
                }

                // In the bomb training stage, the selector marker follows 5 units ahead of the
                // plane. Once the plane is within 100 below the level height, the camera freezes
                // and a throw prompt is shown, once per flight and only if no plane has been hit
                // yet.
                if (m_pOwner.m_bTrainningMode && m_pOwner.m_eTrainningState == ETrainningState.ETS_Bomb)
                {
                    m_pOwner.m_pSelecter.transform.localScale = new Vector3(2, 1, 2);
                    m_pOwner.m_pSelecter.transform.position = transform.position + transform.forward * 5;
                    if (transform.position.y > m_pOwner.GetLevelY() - 100 && !m_bEnterTrainFrozen && StaticInfo.m_pGame.m_iTraingHitPlane == 0)
                    {
                        m_bEnterTrainFrozen = true;
                        m_pOwner.m_fDoItNowNotify = 3;
                        m_pOwner.FrozenCamera(2);
                        ScaleFormMainMenu.GetMenu().TrainAlertThrowBomb();
                    }
                }
            }
        }
        else if (m_eItemState == EItemState.EIS_BeforeGone)
        {
            // The selector marker is moved far above the scene so it no longer marks the destroyed
            // plane.
            m_pOwner.m_pSelecter.transform.position = new Vector3(0.0f, 10000.0f, 0.0f);
            if (m_fBeforeGoneTime1 > 0)
            {
                // Fall stage: gravity of 8 units/s² is applied while the plane rolls 180° per
                // second about its z axis, for the 5 seconds set by Explode.
                m_vLastSpeed += new Vector3(0.0f, -8.0f, 0.0f) * fDeltaTime;
                transform.position += m_vLastSpeed * fDeltaTime;
                transform.LookAt(transform.position + m_vLastSpeed, m_vFallDownUp);
                transform.eulerAngles += new Vector3(0.0f, 0.0f, 180.0f) * fDeltaTime;
                m_vFallDownUp = transform.up;

                m_fBeforeGoneTime1 -= fDeltaTime;
				if(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Plane) && !m_pOwner.m_bNativeDeul)
				{
					// A coin burst fires each time the countdown crosses a whole second. Counting
					// down from 5, it crosses 4, 3, 2, 1 and 0, giving five bursts.
					if(Mathf.FloorToInt(m_fBeforeGoneTime1) != Mathf.FloorToInt(m_fBeforeGoneTime1 + fDeltaTime))
					{
						StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinOutStormPath(transform.position));
					}
				}
                // When the fall ends, the meshes are hidden by the big explosion and a 2-second
                // wait starts before Gone.
                if (m_fBeforeGoneTime1 <= 0)
                {
                    BigExplode();
                    m_fBeforeGoneTime2 = 2.0f;
                }
            }
            else if (m_fBeforeGoneTime2 > 0)
            {
                m_fBeforeGoneTime2 -= fDeltaTime;
                if (m_fBeforeGoneTime2 < 0)
                {
                    Gone();
                }
            }
        }
    }

    public override void Gone()
    {
        base.Gone();
        m_pMesh1.enabled = false;
        m_pMesh2.enabled = false;

        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;
        m_pBigExplode.emit = false;
        m_pExplodeExplode.emit = false;
    }
    public override int HitByPlayer(ItemPropLaucnBase pBomb)
    {
        // Only a flying plane reacts to bombs; a plane that is already falling returns 0.
        if (m_eItemState != EItemState.EIS_Flying)
        {
            return 0;
        }
        if (pBomb.m_eItemType == EItemType.EIT_Bomb_Fire)
        {
            float fYMax = StaticInfo.m_pGame.GetLevelY();
            // A fire bomb only counts while the plane is between 100 and 15 units below the level
            // height.
            if (transform.position.y < fYMax - 15)
            {
                if (transform.position.y > fYMax - 100)
                {
                    // Cosine of the angle at the camera between the bomb and the plane. Above 0.7
                    // (about 46°) is a direct kill; between 0.4 and 0.7 (about 66°) it is a
                    // glancing hit; anything wider does nothing.
                    float fCosAngle = Vector3.Dot((pBomb.transform.position - StaticInfo.m_pCamera.m_pCameraObj.transform.position).normalized, (transform.position - StaticInfo.m_pCamera.m_pCameraObj.transform.position).normalized);
                    float fMinDist = (pBomb.transform.position - transform.position).magnitude;

                    if (fCosAngle > 0.4f)
                    {
                        if (fCosAngle > 0.7f)
                        {
                            NetworkSendExplode();
                            Explode();
                            m_eItemState = EItemState.EIS_BeforeGone;
                            StaticInfo.m_pGame.TrainningOnBombPlane();
                            bool bCase = false;

                            // There is a 2% chance to drop a case instead of coins; if the case
                            // path is invalid, the five coin bursts are used instead.
                            if(UnityEngine.Random.Range(0.0f, 1.0f) < 0.02f)
                            {
                                SBulletInfo pCaseInfo = BulletPathPrepare.GetCasePath(transform.position);
                                if (pCaseInfo.IsValid())
                                {
                                    bCase = true;
                                    StaticInfo.m_pGame.FireBullet(pCaseInfo);
                                }
                            }

                            if(!bCase)
                            {
                                for (int i = 0; i < 5; ++i )
                                {
                                    StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinOutStormPath(transform.position));
                                }
                            }

                            StaticInfo.m_pGame.HitPlane(transform.position);
                            
                            // Score is twice the bomb-to-plane distance, floored and clamped to
                            // 20–40; for example, a distance of 15 scores 30. It is multiplied by
                            // 5 when the plane collection is unlocked and this is not a native
                            // duel.
                            int iScore = Mathf.FloorToInt( Mathf.Clamp(fMinDist * 20.0f / 10.0f, 20, 40));
							if(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Plane) && !m_pOwner.m_bNativeDeul)
							{
								iScore *= 5;
							}
                            StaticInfo.m_pGame.AddScore(iScore, transform.position, EScoreReson.ESR_Plane);
                            return 2;
                        }


                        else if (m_bCatchFire)
                        {
                            NetworkSendExplode();
                            Explode();
                            m_eItemState = EItemState.EIS_BeforeGone;
                            StaticInfo.m_pGame.TrainningOnBombPlane();
                            bool bCase = false;

                            if(UnityEngine.Random.Range(0.0f, 1.0f) < 0.02f)
                            {
                                SBulletInfo pCaseInfo = BulletPathPrepare.GetCasePath(transform.position);
                                if (pCaseInfo.IsValid())
                                {
                                    bCase = true;
                                    StaticInfo.m_pGame.FireBullet(pCaseInfo);
                                }
                            }

                            if(!bCase)
                            {
                                for (int i = 0; i < 5; ++i )
                                {
                                    StaticInfo.m_pGame.FireBullet(BulletPathPrepare.GetCoinOutStormPath(transform.position));
                                }
                            }

                            StaticInfo.m_pGame.HitPlane(transform.position);

                            // The second glancing hit scores three times the distance before the
                            // same clamp; a distance of 10 scores 30.
                            int iScore = Mathf.FloorToInt(Mathf.Clamp(fMinDist * 30.0f / 10.0f, 20, 40));
							if(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_Plane) && !m_pOwner.m_bNativeDeul)
							{
								iScore *= 5;
							}
                            StaticInfo.m_pGame.AddScore(iScore, transform.position, EScoreReson.ESR_Plane);
                            return 2;
						}
						else
                        {
                            // The first glancing hit only plays a burst and lights the fire and
                            // smoke, then returns 1 without destroying the plane.
                            m_pBigExplode.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0.6058388f, 0.02363586f, -0.3477821f));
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
        else if (pBomb.m_eItemType == EItemType.EIT_Bomb_Ice)
        {
            // Ice and flash bombs apply their effect at any height and return 1; they only set
            // flags that OnTick reads.
            m_bIceOn = true;
            return 1;
        }
        else if (pBomb.m_eItemType == EItemType.EIT_Bomb_Flash)
        {
            m_bFlashOn = true;
            return 1;
        }
        return 0;
    }

    public override void HitPlayer(APlayer pPlayer)
    {
        if (m_bWillNotExplode)
        {
            return;
        }

        // The plane only reacts when the player is in the m_bGoGoGo state. If HitToCamera returns
        // false, the plane explodes and starts falling; if it returns true, only the hit sound
        // plays.
        if (pPlayer.m_bGoGoGo)
        {
            StaticInfo.m_pCamera.ShakeCamera();

            if (!pPlayer.HitToCamera(false))
            {
                Explode();
                NetworkSendExplode();
                m_eItemState = EItemState.EIS_BeforeGone;
            }
			else
			{
				StaticInfo.m_pSound.BombExplode(EBombClip.EBC_PlaneHit, transform.position);
			}
        }
    }


    public override void Explode()
    {
        // Starts the 5-second fall that OnTick runs in EIS_BeforeGone. Only 10% of the flight
        // speed is kept, and a random 15–25 horizontal push away from the world's vertical axis is
        // added.
        m_fBeforeGoneTime1 = 5.0f;
        m_vLastSpeed = m_vLastSpeed * 0.1f;
        m_vLastSpeed = m_vLastSpeed + (transform.position - new Vector3(0.0f, transform.position.y, 0.0f)).normalized * UnityEngine.Random.Range(15.0f, 25.0f);
        m_vFallDownUp = transform.up;
        m_pExplodeFire.emit = true;
        m_pExplodeSmoke.emit = true;
        // The burst is offset by a fixed point scaled by the plane's scale, so it tracks the
        // model's size.
        m_pBigExplode.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0.6058388f, 0.02363586f, -0.3477821f));
        m_pBigExplode.Emit();
		StaticInfo.m_pSound.BombExplode(EBombClip.EBC_PlaneExplode, transform.position);
    }
    /// <summary>
    /// Final blast: hides both meshes and stops the fire and smoke, so only the shared explosion
    /// emitter shows at the plane's position.
    /// </summary>
    public void BigExplode()
    {
        m_pMesh1.enabled = false;
        m_pMesh2.enabled = false;

        m_pExplodeFire.emit = false;
        m_pExplodeSmoke.emit = false;
        m_pExplodeExplode.transform.position = transform.position;
        m_pExplodeExplode.Emit();
		StaticInfo.m_pSound.BombExplode(EBombClip.EBC_PlaneExplode, transform.position);
	}

    /// <summary>
    /// Skips the fall entirely: the plane blows up at once and Gone follows after 1 second.
    /// </summary>
    public override void GoneExplode()
    {
        BigExplode();
        m_fBeforeGoneTime1 = 0;
        m_fBeforeGoneTime2 = 1.0f;
        m_eItemState = EItemState.EIS_BeforeGone;
    }

    public override string GetNamePrefix()
    {
        return "SinglePlane";
    }

    public override void AttractedByPlayer(APlayer pPlayer, float fDeltaTime)
    {
        base.AttractedByPlayer(pPlayer, fDeltaTime);
        // While attracting, the plane also drags the player horizontally toward itself at 5 units
        // per second; the y component is removed before normalising.
        pPlayer.transform.position += Vector3.Scale(transform.position - pPlayer.transform.position, new Vector3(1, 0, 1)).normalized * 5.0f * fDeltaTime;
    }

    public override void NetExplode()
    {
        // Plays the local explosion effects for an explosion reported over the network.
        base.NetExplode();
        Explode();
    }

}
