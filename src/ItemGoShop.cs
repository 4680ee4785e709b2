/*
 * A pickup that slides across the level and, when the main player touches it, plays a shell
 * animation on the player for five seconds before pausing the game and opening the shop menu.
 * EditorFixComponents gathers the case and shell renderers, FixComponents hides them, and Launch
 * shows the case. OnTick drives both the flight and the capture countdown. m_bEat is set on
 * capture and cleared on Launch, and it decides in Gone whether the shop opens.
 */
using UnityEngine;

public class ItemGoShop : ItemBullet
{
	protected Vector3 m_vSpeed = new Vector3(0, 0, 0);
	protected float m_fSpeed = 10;
	public bool m_bDerivedOnTick2 = false;
	protected bool m_bEat = false;
	public Renderer[] m_pAllRenderesInCase;
	public Renderer[] m_pAllRenderesInRotate;
	public GameObject m_pSupplyShell;
	
	public bool IsEat(){return m_bEat;}
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		// Both lookups use the object's own name as a scene path, so the Case and SupplyShell
		// children must exist, or the GetComponentsInChildren calls below fail on null.
		m_pSupplyShell = GameObject.Find(gameObject.name + "/SupplyShell");
		GameObject pTarget = GameObject.Find(gameObject.name + "/Case");
		m_pAllRenderesInCase = pTarget.GetComponentsInChildren<Renderer>();
		m_pAllRenderesInRotate = m_pSupplyShell.GetComponentsInChildren<Renderer>();
		
		m_eItemType = EItemType.EIT_GoShop;
	}
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		foreach(Renderer pRenderer in m_pAllRenderesInCase)
		{
			pRenderer.enabled = false;
		}
		foreach(Renderer pRenderer in m_pAllRenderesInRotate)
		{
			pRenderer.enabled = false;
		}
		
		m_pSupplyShell.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		m_bCheckPlayer = true;
		m_fRadius = 1;
	}
	public override void Launch(APlayer pPlayer)
	{
		base.Launch(pPlayer);
		foreach(Renderer pRenderer in m_pAllRenderesInCase)
		{
			pRenderer.enabled = true;
		}
		foreach(Renderer pRenderer in m_pAllRenderesInRotate)
		{
			pRenderer.enabled = false;
		}
		m_pSupplyShell.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		m_bEat = false;
	}
	public override void SetParams(Vector3 vStartPos, Vector3 vEndPos, float fFlyingTime)
	{
		// The caller's arguments are ignored: fixed endpoints and time go to the base, and OnTick
		// moves the item by m_vSpeed, 3 units per second along X.
		base.SetParams(new Vector3(-15f, 0, 0), new Vector3(15f, 0, 0), 5f);
		m_vSpeed = new Vector3(3, 0, 0);
		transform.eulerAngles = new Vector3(270, 0, 0);
	}
	
	public override void OnTick(float fDeltaTime)
	{
		m_fLifeTime += fDeltaTime;
		TickSound(fDeltaTime);
		if (m_eItemState == EItemState.EIS_Flying)
		{
			APlayer pMainPlayer = StaticInfo.m_pGame.m_pPlayer;
			// Only the main player can collect it, and only if it did not launch it. The test is a
			// vertical band from m_fCheckHeightLow below to m_fRadius above the player, then a
			// squared distance check: with radius 1 and player size 0.5, the distance must be
			// under 1.5.
			if ((null != pMainPlayer) && (pMainPlayer.m_bGoGoGo) && (m_pLauncher != pMainPlayer) && (m_bCheckPlayer))
			{
				if (transform.position.y > (pMainPlayer.GetPosition().y - m_fCheckHeightLow))
				{
					if (transform.position.y < (pMainPlayer.GetPosition().y + m_fRadius))
					{
						float fdis = (transform.position - pMainPlayer.transform.position).sqrMagnitude;
						if (fdis < (m_fRadius + 1.0f * pMainPlayer.m_fCurrentSize) * (m_fRadius + 1.0f * pMainPlayer.m_fCurrentSize))
						{
							foreach(Renderer pRenderer in m_pAllRenderesInCase)
							{
								pRenderer.enabled = false;
							}
							foreach(Renderer pRenderer in m_pAllRenderesInRotate)
							{
								pRenderer.enabled = true;
							}
							// On capture the item snaps to the player for a 5 second BeforeGone
							// phase, and the silent time of 5.5 outlasts that phase.
							gameObject.transform.position = StaticInfo.m_pGame.m_pPlayer.gameObject.transform.position;
							m_fBeforeGoneTime = 5;
							m_eItemState = EItemState.EIS_BeforeGone;
							m_bEat = true;
							
							StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_GoShop);
							StaticInfo.m_pGame.m_pPlayer.m_iGoShopState = 1;
							StaticInfo.m_pGame.m_fSilentTime = 5.5f;
						}
					}
				}
			}
		}
		
		// When m_bDerivedOnTick2 is set, only the capture test runs, and flight, expiry and
		// countdown are skipped.
		if (m_bDerivedOnTick2) return;
		if (m_eItemState == EItemState.EIS_Flying)
		{
			transform.eulerAngles = new Vector3(270, 0, 0);
			// Scaling by (1,0,1) drops the current height, so Y is pinned to the level height
			// while X and Z advance.
			transform.position = new Vector3(0, StaticInfo.m_pGame.GetLevelY(), 0) + Vector3.Scale(m_vSpeed * fDeltaTime + transform.position, new Vector3(1, 0, 1));
				
			if (m_fLifeTime >= 10f) Gone();
		}
		if(m_eItemState == EItemState.EIS_BeforeGone)
		{
			if (m_fBeforeGoneTime >= 0)
			{
				m_fBeforeGoneTime -= fDeltaTime;
			}
			if (m_fBeforeGoneTime < 0)
			{
				Gone();
				return;
			}
			
			float fsize = 0.01f;
			// Scale over the remaining time: from 5 to 4 it grows from 0 to 1.5, by 3.5 it falls
			// back to 1, and it bounces to 1.125 and back by 3. It holds 1 until 1, rises to 1.5
			// at 0.5, then shrinks to 0.03. The segments meet, e.g. at 4 both give 1.5.
			if (m_fBeforeGoneTime > 4f)
			{
				fsize = (5 - m_fBeforeGoneTime) * 1.5f;
			}
			else if (m_fBeforeGoneTime > 3.5f)
			{
				fsize = (m_fBeforeGoneTime - 3.5f) * 1.0f + 1f;
			}
			else if (m_fBeforeGoneTime > 3.25f)
			{
				fsize = (3.5f - m_fBeforeGoneTime) * 0.5f + 1.0f;
			}
			else if (m_fBeforeGoneTime > 3f)
			{
				fsize = (m_fBeforeGoneTime - 3f) * 0.5f + 1.0f;
			}
			else if (m_fBeforeGoneTime > 1f)
			{
				fsize = 1f;
			}
			else if (m_fBeforeGoneTime > 0.5f)
			{
				fsize = (0.5f - m_fBeforeGoneTime) + 1.5f;
			}
			else if (m_fBeforeGoneTime >= 0.01f)
			{
				fsize = (m_fBeforeGoneTime) * 3;
			}
			
			m_pSupplyShell.transform.localScale = new Vector3(fsize, fsize, fsize);
			gameObject.transform.position = StaticInfo.m_pGame.m_pPlayer.gameObject.transform.position;
		}
		
	}
	public override void Explode()
	{
	}
	public override void Gone()
	{
		base.Gone();
		foreach(Renderer pRenderer in m_pAllRenderesInCase)
		{
			pRenderer.enabled = false;
		}
		foreach(Renderer pRenderer in m_pAllRenderesInRotate)
		{
			pRenderer.enabled = false;
		}
		// Only a captured item pauses the game and opens the shop; one that expired just hides.
		if (m_bEat)
		{
			ScaleFormMainMenu.GetMenu().Fade(2);
			StaticInfo.m_pGame.SetState(EGameState.EGS_Pause);
			ScaleFormMainMenu.GetMenu().GoGameShop();
			StaticInfo.m_pGame.m_pPlayer.m_iGoShopState = 0;
		}
	}
}
