/*
 * A first-aid pickup on the horizontal bullet. Its mesh stays hidden until Launch. A hit plays the
 * first-aid burst and eat sound, heals the player through FirstAid, enters a 0.8 second BeforeGone
 * state and sends the explosion over the network. NetExplode repeats only the effect and the state
 * change, with no healing or resend.
 */
using UnityEngine;
using System;
public class ItemFirstAid : ItemHorizenBullet
{
	public Renderer m_pMesh;
	protected ParticleEmitter m_pEat;
	public AudioClip m_pEatClip;
	public ItemFirstAid()
	{
	}
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = EItemType.EIT_FirstAid;
		m_pMesh = GameObject.Find(this.name + "/Medikit").renderer;
	}
	public override void FixComponents( OGameManager pOwner )
	{
		base.FixComponents(pOwner);
		m_pEat = pOwner.m_pFirstaidExplode;
		m_pMesh.enabled = false;
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 1f;
		m_fRadius = 0.6f;
	}
	public override void Launch( APlayer pLauncher )
	{
		base.Launch(pLauncher);
		m_pMesh.enabled = true;
		this.transform.rotation = Quaternion.identity;
	}
	public override void NearPlayer( APlayer pPlayer )
	{
	}
	public override void HitPlayer( APlayer pPlayer )
	{
		Explode();
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = ItemBase.EItemState.EIS_BeforeGone;
		pPlayer.FirstAid();
		NetworkSendExplode();
	}
	public override void Explode()
	{
		// The burst emitter comes from the game manager, so it is moved here first. Its offset
		// scales with this item's scale.
		m_pEat.transform.position = this.transform.position + Vector3.Scale(this.transform.localScale, new Vector3(0, 0.04350281f, 0));
		m_pEat.Emit();
		m_pMesh.enabled = false;
		StaticInfo.m_pSound.EatSound(m_pEatClip, UnityEngine.Random.Range(0.8f, 1.2f));
	}
	public override void Gone()
	{
		base.Gone();
		m_pEat.emit = false;
		m_pMesh.enabled = false;
	}
	public override string GetNamePrefix()
	{
			return "firstaid";
	}
	public override void NetExplode()
	{
		Explode();
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = ItemBase.EItemState.EIS_BeforeGone;
	}
}
