/*
 * A gift box that applies one reward when a player touches it, then hides and disappears after 0.8
 * s. HitPlayer chooses the reward in stages. Low flying enemies may turn into small-rocket targets
 * (type 0); otherwise a type from 1 to 5 is drawn. A type whose condition fails falls through to a
 * higher one, so each later if sees the type as changed by the one before.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemXmasBox : ItemHorizenBullet
{
	protected ParticleEmitter m_pEat;
	public Renderer			  m_pMesh;
	public AudioClip		  m_pEatClip;
	public AudioClip		  m_pEatClipFull;

	/// <summary>
	/// Rebuilt on each hit. Holds the flying planes, bombs, rockets and plane groups more than 30
	/// units below level Y.
	/// </summary>
	protected List<ItemBullet> m_pBlackList;
	protected int			   m_iExplodeType;
	
	public override void EditorFixComponents ()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_XmasBox;
		m_pMesh = gameObject.renderer;
	}

	public override void FixComponents (OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		m_pMesh.enabled = false;
		
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 1.0f;
		m_fRadius = 0.6f;
	}

	public override void Launch (APlayer pLauncher)
	{
		base.Launch(pLauncher);
		m_pMesh.enabled = true;
		transform.eulerAngles = new Vector3(270, 0, 0);
		
		StaticInfo.m_pSound.EatSound(m_pEatClipFull, UnityEngine.Random.Range(0.8f, 1.2f));
	}

	public override void NearPlayer (APlayer pPlayer)
	{
	}

	public override void HitPlayer (APlayer pPlayer)
	{
		StaticInfo.m_pGame.EatXMas();
		
		m_iExplodeType = 0;
		if(m_iExplodeType == 0)
		{
			m_pBlackList = new List<ItemBullet>();
			int iPlaneCount		= 0;
			foreach(ItemBase pItem in m_pOwner.m_pItemPool)
			{
				if(pItem.m_eItemState == ItemBase.EItemState.EIS_Flying)
				{
					if(pItem.m_eItemType == ItemBase.EItemType.EIT_Plane || 
						pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb||
							pItem.m_eItemType == ItemBase.EItemType.EIT_Rocket||
								pItem.m_eItemType == ItemBase.EItemType.EIT_PlaneGroup)
					{
						// For example, with level Y at 100, an item at y 65 counts and one at y 75
						// does not.
						if(pItem.transform.position.y < m_pOwner.GetLevelY() - 30)
						{
							ItemBullet pBullet = pItem as ItemBullet;
							if(null != pBullet)
							{
								m_pBlackList.Add(pBullet);
								iPlaneCount++;
							}
						}
					}
				}
			}
			
			// Ten or more items always give type 0. Five to nine give type 0 a 1 in 6 chance,
			// since integer Random.Range excludes its maximum. Fewer items draw a type from 1 to
			// 5.
			if(iPlaneCount >= 10)
			{
				m_pEat = m_pOwner.m_pCoinExplode;
				m_pEat.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0, 0.04350281f, 0));
				
				foreach(ItemBullet pBlackItem in m_pBlackList)
				{
					SBulletInfo pInfo = new SBulletInfo(0);
					pInfo.m_fFlyTime = 1;
					pInfo.m_eType = EItemType.EIT_SmallRocket;
					// Each listed item becomes the target of a one-second small rocket, addressed
					// by its array index.
					pInfo.m_iTargetID = pBlackItem.m_iIndexInArray;
					
					StaticInfo.m_pGame.FireBullet(pInfo);
				}
				
				StaticInfo.m_pGame.m_fSilentTime = 3;
			}
			else if(iPlaneCount > 4)
			{
				m_iExplodeType = UnityEngine.Random.Range(0, 6);
				if(m_iExplodeType == 0)
				{
					m_pEat = m_pOwner.m_pCoinExplode;
					m_pEat.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0, 0.04350281f, 0));
					
					foreach(ItemBullet pBlackItem in m_pBlackList)
					{
						SBulletInfo pInfo = new SBulletInfo(0);
						pInfo.m_fFlyTime = 1;
						pInfo.m_eType = EItemType.EIT_SmallRocket;
						pInfo.m_iTargetID = pBlackItem.m_iIndexInArray;
						
						StaticInfo.m_pGame.FireBullet(pInfo);
					}
					
					StaticInfo.m_pGame.m_fSilentTime = 3;
				}
			}
			else
			{
				m_iExplodeType = UnityEngine.Random.Range(1, 6);
			}
		}

		if(m_iExplodeType == 1)
		{
			// Type 1, first aid, needs a player with HP below full HP minus 1; otherwise the type
			// moves on to 2 to 5.
			if(null == pPlayer || pPlayer.GetHp() >= ConstantValues.m_iPlayerFullHP - 1)
			{
				m_iExplodeType = UnityEngine.Random.Range(2, 6);
			}
			else
			{
				m_pEat = m_pOwner.m_pFirstaidExplode;
				m_pEat.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0, 0.04350281f, 0));
				
				pPlayer.FirstAid();
			}
		}
		
		if(m_iExplodeType == 2)
		{
			// Type 2 grants the prop only when m_fSupermanOn is not positive; otherwise the type
			// falls to 3 to 5.
			if(pPlayer.m_fSupermanOn <= 0)
			{
				m_pEat = null;
				pPlayer.EatProp(EPropType.EIPT_SupperNature);
			}
			else
			{
				m_iExplodeType = UnityEngine.Random.Range(3, 6);
			}
		}
		
		if(m_iExplodeType == 3)
		{
			m_pEat = m_pOwner.m_pCoinExplode;
			m_pEat.transform.position = transform.position + Vector3.Scale(transform.localScale, new Vector3(0, 0.04350281f, 0));
			
			// Type 3 fires four fire bombs, with launcher 1, at random ground points inside the
			// player limits.
			for(int i = 0; i < 4; ++i)
			{
				SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
				pInfo.m_iLauncher = 1;
				pInfo.m_vEnd = new Vector3(	UnityEngine.Random.Range(-ConstantValues.m_v2PlayerLimit.x, ConstantValues.m_v2PlayerLimit.x),
														m_pOwner.GetLevelY(),
														UnityEngine.Random.Range(-ConstantValues.m_v2PlayerLimit.y, ConstantValues.m_v2PlayerLimit.y));
				pInfo.m_eType = EItemType.EIT_Bomb_Fire;
				
				m_pOwner.FireBullet(pInfo);
			}
		}
		
		if(m_iExplodeType == 4)
		{
			// Type 4 fires 30 coin trains. Steps of 0.1 rad trace about 2.9 rad of a radius-50
			// arc, each 10 to 30 units below level Y.
			for(int i = 0; i < 30; ++i)
			{
				m_pOwner.FireBullet( BulletPathPrepare.GetCoinTrainPath(
				                    new Vector3(Mathf.Sin((float)i * 0.1f), 0, Mathf.Cos((float)i * 0.1f)) * 50 + 
				                    new Vector3(0, m_pOwner.GetLevelY() - UnityEngine.Random.Range(10.0f, 30.0f), 0)));
			}
		}
		
		if(m_iExplodeType == 5)
		{
			m_pEat = null;
			
			pPlayer.EatBird();
		}
		
		// Types 2 and 5 clear m_pEat, so they emit nothing here.
		if(null != m_pEat)
		{
			m_pEat.Emit();
		}
		
		m_pMesh.enabled = false;
		// The menu shows the final type, after any fallthrough.
		ScaleFormMainMenu.GetMenu().ShowXMas(m_iExplodeType);
		
		StaticInfo.m_pSound.EatSound(m_pEatClip, UnityEngine.Random.Range(0.8f, 1.2f));
		
		// Explode is empty, so the box leaves play only through this countdown.
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;
	}

	public override void Explode ()
	{
	}

	public override void Gone ()
	{
		base.Gone();
		m_pMesh.enabled = false;
	}
	
	public override String GetNamePrefix ()
	{
		return "xmasbox";
	}
}
