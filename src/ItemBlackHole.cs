/*
 * Runs a timed hazard that circles the world origin at a fixed radius and height above the level,
 * going through fade-in, active and fade-out phases. Launch sets the start angle, timers and
 * random spins of the four meshes. OnTick then moves the hazard along its orbit, spins the meshes
 * and advances the phase timer. While active, it pulls flying bullet-type items in the pool toward
 * itself and drags the local player horizontally toward the origin. When the active phase ends,
 * every item still marked as attracted explodes, and OnTick calls Gone once the fade-out finishes.
 */
using UnityEngine;

public class ItemBlackHole : ItemBase
{
	/// <summary>
	/// Phases run only in the order Enter, Cover, Out, and only OnTick advances them; Launch always
	/// restarts at Enter.
	/// </summary>
	public enum EBlackHoleState : byte
	{
		EBHS_Enter = 0,
		EBHS_Cover = 1,
		EBHS_Out = 2
	};

	/// <summary>
	/// The original tint colours are read from the materials in FixComponents, so each fade changes
	/// only alpha and keeps the authored RGB.
	/// </summary>
	protected Color m_cWindColor = new Color(1f, 1f, 1f, 1f);
	protected Color m_cFarColor = new Color(1f, 1f, 1f, 1f);
	public GameObject m_pWindMesh1;
	public GameObject m_pWindMesh2;
	public GameObject m_pFarMesh1;
	public GameObject m_pFarMesh2;
	/// <summary>
	/// m_fModeTime counts down the current phase; m_fModeTimeFull keeps that phase's length so the
	/// elapsed fraction can be computed.
	/// </summary>
	protected float m_fModeTime;
	protected float m_fModeTimeFull;
	protected float m_fWindMeshAngle1;
	protected float m_fWindMeshAngle2;
	protected float m_fWindMeshAngleSpeed1;
	protected float m_fWindMeshAngleSpeed2;
	protected float m_fFarMeshAngle1;
	protected float m_fFarMeshAngle2;
	protected float m_fFarMeshAngleSpeed1;
	protected float m_fFarMeshAngleSpeed2;
	/// <summary>
	/// Fade fraction from 0 to 1; mesh alpha is this value times 0.3, so alpha never goes above
	/// 0.3.
	/// </summary>
	public float m_fEnterRate;
	[HideInInspector]
	public EBlackHoleState m_eMode;
	[HideInInspector]
	public float m_fCurrentDegree;

	public AudioClip m_pInBlackHoleClip;
	public AudioClip m_pBlackHoleLoopClip;

	public override void EditorFixComponents()
	{
		base.EditorFixComponents();

		// The four child meshes are found through a path built from this object's name, so
		// renaming the object or its children breaks these lookups.
		m_pWindMesh1 = GameObject.Find(gameObject.name + "/Typhoon01");
		m_pWindMesh2 = GameObject.Find(gameObject.name + "/Typhoon02");
		m_pFarMesh1 = GameObject.Find(gameObject.name + "/Typhoon03");
		m_pFarMesh2 = GameObject.Find(gameObject.name + "/Typhoon04");
		m_eItemType = EItemType.EIT_BlackHole;
		// Registers sound slot 0, which Launch and OnTick later use for the entry clip and the
		// loop clip.
		AddSound(0, 0, 5);
	}

	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pWindMesh1.renderer.enabled = false;
		// The tint is read while the mesh is hidden, before any fade has changed the material's
		// alpha.
		m_cWindColor = m_pWindMesh1.renderer.material.GetColor("_TintColor");
		m_pWindMesh2.renderer.enabled = false;
		m_pFarMesh1.renderer.enabled = false;
		m_cFarColor = m_pFarMesh1.renderer.material.GetColor("_TintColor");
		m_pFarMesh2.renderer.enabled = false;
		m_fCheckHeightLow = 10f;
		m_fRadius = 8f;
	}

	/// <summary>
	/// Does not call base.Launch; it sets lifetime, state and launcher itself. The launcher item
	/// calls this with null.
	/// </summary>
	public override void Launch(APlayer pPlayer)
	{
		m_fLifeTime = 0f;
		m_eItemState = EItemState.EIS_Flying;
		m_eMode = EBlackHoleState.EBHS_Enter;
		m_fModeTime = ConstantValues.m_fBlackHoleEnterTime;
		m_fModeTimeFull = ConstantValues.m_fBlackHoleEnterTime;
		m_pLauncher = pPlayer;
		// Random start angles and speeds keep the four meshes out of sync; speeds are in degrees
		// per second, 120–150 for the first of each pair and 150–180 for the second.
		m_fWindMeshAngle1 = Random.Range(0f, 360f);
		m_fWindMeshAngle2 = Random.Range(0f, 360f);
		m_fWindMeshAngleSpeed1 = Random.Range(120f, 150f);
		m_fWindMeshAngleSpeed2 = Random.Range(150f, 180f);
		m_fFarMeshAngle1 = Random.Range(0f, 360f);
		m_fFarMeshAngle2 = Random.Range(0f, 360f);
		m_fFarMeshAngleSpeed1 = Random.Range(120f, 150f);
		m_fFarMeshAngleSpeed2 = Random.Range(150f, 180f);
		m_pWindMesh1.transform.localEulerAngles = new Vector3(0f, m_fWindMeshAngle1, 0f);
		m_pWindMesh2.transform.localEulerAngles = new Vector3(0f, m_fWindMeshAngle2, 0f);
		m_pFarMesh1.transform.localEulerAngles = new Vector3(0f, m_fFarMeshAngle1, 0f);
		m_pFarMesh2.transform.localEulerAngles = new Vector3(0f, m_fFarMeshAngle2, 0f);
		// Alpha starts at 0 so the fade-in begins fully transparent before the renderers are
		// turned on below.
		m_pWindMesh1.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, 0f));
		m_pWindMesh2.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, 0f));
		m_pFarMesh1.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, 0f));
		m_pFarMesh2.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, 0f));
		// 6.28 is close to 2π, so the start angle is a random point on the orbit circle.
		m_fCurrentDegree = Random.Range(0f, 6.28f);
		float levelY = StaticInfo.m_pGame.GetLevelY();
		base.transform.position = new Vector3(Mathf.Sin(m_fCurrentDegree) * ConstantValues.m_fBlackHoleRadius, levelY + ConstantValues.m_fBlackHoleHeight, Mathf.Cos(m_fCurrentDegree) * ConstantValues.m_fBlackHoleRadius);
		m_pWindMesh1.renderer.enabled = true;
		m_pWindMesh2.renderer.enabled = true;
		m_pFarMesh1.renderer.enabled = true;
		m_pFarMesh2.renderer.enabled = true;
		m_fEnterRate = 0f;
		BustSound(0, m_pInBlackHoleClip);
	}

	public override void OnTick(float fDeltaTime)
	{
		m_fLifeTime += fDeltaTime;
		TickSound(fDeltaTime);
		float levelY = StaticInfo.m_pGame.GetLevelY();
		// 3 radians per second, so one full orbit takes about 2.09 s.
		m_fCurrentDegree += fDeltaTime * 3f;
		base.transform.position = new Vector3(Mathf.Sin(m_fCurrentDegree) * ConstantValues.m_fBlackHoleRadius, levelY + ConstantValues.m_fBlackHoleHeight, Mathf.Cos(m_fCurrentDegree) * ConstantValues.m_fBlackHoleRadius);
		// Subtracting from the Y euler angle spins each mesh about its local vertical axis at its
		// own speed.
		m_pWindMesh1.transform.localEulerAngles -= new Vector3(0f, fDeltaTime * m_fWindMeshAngleSpeed1, 0f);
		m_pWindMesh2.transform.localEulerAngles -= new Vector3(0f, fDeltaTime * m_fWindMeshAngleSpeed2, 0f);
		m_pFarMesh1.transform.localEulerAngles -= new Vector3( 0f, fDeltaTime * m_fFarMeshAngleSpeed1, 0f);
		m_pFarMesh2.transform.localEulerAngles -= new Vector3(0f, fDeltaTime * m_fFarMeshAngleSpeed2, 0f);
		if (m_eMode == EBlackHoleState.EBHS_Enter)
		{
			m_fModeTime -= fDeltaTime;
			// Once the timer drops below zero, the phase switches to Cover and the timer is
			// reloaded. Any overshoot from this tick is dropped, and the loop sound replaces the
			// entry clip on slot 0.
			if (m_fModeTime < 0f)
			{
				m_fModeTime = ConstantValues.m_fBlackHoleRunningTime;
				m_fModeTimeFull = ConstantValues.m_fBlackHoleRunningTime;
				m_eMode = EBlackHoleState.EBHS_Cover;
				StartLoop(0, m_pBlackHoleLoopClip);
			}
			else
			{
				// Elapsed fraction of the entry phase. For example, with an entry time of 2 s and
				// 1.5 s left, the rate is 0.25 and alpha is 0.075.
				m_fEnterRate = Mathf.Clamp01(1f - m_fModeTime / m_fModeTimeFull);
				m_pWindMesh1.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, m_fEnterRate * 0.3f));
				m_pWindMesh2.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, m_fEnterRate * 0.3f));
				m_pFarMesh1.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, m_fEnterRate * 0.3f));
				m_pFarMesh2.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, m_fEnterRate * 0.3f));
			}
		}
		else if (m_eMode == EBlackHoleState.EBHS_Cover)
		{
			m_fModeTime -= fDeltaTime;
			if (m_fModeTime < 0f)
			{
				m_fModeTime = ConstantValues.m_fBlackHoleOutTime;
				m_fModeTimeFull = ConstantValues.m_fBlackHoleOutTime;
				m_eMode = EBlackHoleState.EBHS_Out;
				// At the end of Cover, every flying bullet, rocket, plane or plane group whose
				// attraction has not run out is exploded. The as-cast gives null for items that
				// are not ItemBullet, and those are skipped.
				foreach (ItemBase item in StaticInfo.m_pGame.m_pItemPool)
				{
					ItemBullet ibullet = null;
					if (item.m_eItemState == EItemState.EIS_Flying && (item.m_eItemType == EItemType.EIT_Bullet || item.m_eItemType == EItemType.EIT_Rocket || item.m_eItemType == EItemType.EIT_Plane || item.m_eItemType == EItemType.EIT_PlaneGroup))
					{
						ibullet = item as ItemBullet;
					}
					if (!(null == ibullet) && ibullet.m_fAttractedTime > 0f)
					{
						ibullet.GoneExplode();
						if (item.m_eItemType == EItemType.EIT_Rocket)
						{
							// Each rocket destroyed this way reports a mission event, passing
							// whether the network is connected.
							StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestoryRocket, StaticInfo.m_pNetwork.m_bConnected));
						}
					}
				}
			}
			else
			{
				foreach (ItemBase item2 in StaticInfo.m_pGame.m_pItemPool)
				{
					ItemBullet ibullet2 = null;
					// The same filter as above: only flying items of the four projectile types,
					// cast to ItemBullet.
					if (item2.m_eItemState == EItemState.EIS_Flying && (item2.m_eItemType == EItemType.EIT_Bullet || item2.m_eItemType == EItemType.EIT_Rocket || item2.m_eItemType == EItemType.EIT_Plane || item2.m_eItemType == EItemType.EIT_PlaneGroup))
					{
						ibullet2 = item2 as ItemBullet;
					}
					if (!(null == ibullet2))
					{
						// Only items below the attract height are affected. Items also below the
						// explode height get re-attracted every tick, and AttractedToPos resets
						// their attraction timer to 1 s. Items between the two heights that are
						// still attracted explode.
						if (ibullet2.transform.position.y < base.transform.position.y + ConstantValues.m_fBlackHoleHeightAttract)
						{
							if (ibullet2.transform.position.y < base.transform.position.y + ConstantValues.m_fBlackHoleHeightExplode)
							{
								// The target is a point a fixed height above the hole, with power
								// 1; ItemBullet.OnTick then moves the item's end point toward it.
								ibullet2.AttractedToPos(base.transform.position + new Vector3(0f, ConstantValues.m_fBlackHoleHeightAttractTarget, 0f), 1f);
							}
							else if (ibullet2.m_fAttractedTime > 0f)
							{
								ibullet2.GoneExplode();
							}
						}
					}
				}
				// Each tick the player moves toward the origin by its own horizontal offset times
				// delta time, so the pull weakens near the centre. For example, at x = 10 and dt =
				// 0.02 it moves 0.2.
				if (StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
				{
					StaticInfo.m_pGame.m_pPlayer.transform.position += Vector3.Scale(-StaticInfo.m_pGame.m_pPlayer.transform.position, new Vector3(1f, 0f, 1f)) * fDeltaTime;
				}
			}
		}
		else if (m_eMode == EBlackHoleState.EBHS_Out)
		{
			m_fModeTime -= fDeltaTime;
			if (m_fModeTime < 0f)
			{
				Gone();
			}
			else
			{
				// Remaining fraction of the fade-out, so alpha falls from 0.3 to 0.
				m_fEnterRate = Mathf.Clamp01(m_fModeTime / m_fModeTimeFull);
				m_pWindMesh1.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, m_fEnterRate * 0.3f));
				m_pWindMesh2.renderer.material.SetColor("_TintColor", new Color(m_cWindColor.r, m_cWindColor.g, m_cWindColor.b, m_fEnterRate * 0.3f));
				m_pFarMesh1.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, m_fEnterRate * 0.3f));
				m_pFarMesh2.renderer.material.SetColor("_TintColor", new Color(m_cFarColor.r, m_cFarColor.g, m_cFarColor.b, m_fEnterRate * 0.3f));
			}
		}
	}

	/// <summary>
	/// After base cleanup the four meshes are hidden so nothing stays visible once the hazard is
	/// inactive.
	/// </summary>
	public override void Gone()
	{
		base.Gone();
		m_pWindMesh1.renderer.enabled = false;
		m_pWindMesh2.renderer.enabled = false;
		m_pFarMesh1.renderer.enabled = false;
		m_pFarMesh2.renderer.enabled = false;
	}

	public override string GetNamePrefix()
	{
		return "BlackHole";
	}
}
