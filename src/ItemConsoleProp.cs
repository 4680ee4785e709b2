/*
 * Sets up a console prop as a flying item that, at each launch, randomly becomes one of seven prop
 * kinds and shows only that kind's mesh. EditorFixComponents builds two parallel arrays indexed by
 * EConcoleProp, one of prop types and one of renderers. Launch picks the kind, and HitPlayer hands
 * the mapped prop type to the player. When the player accepts it, the item explodes locally,
 * starts a 0.8-second countdown before it is gone, and notifies the network peer. NetExplode runs
 * the same steps without sending anything.
 */
using UnityEngine;

public class ItemConsoleProp : ItemHorizenBullet
{
	public enum EConcoleProp
	{										
		ECP_SuperNature = 0,
		ECP_Fire,
		ECP_Ice,
		ECP_Stum,
		ECP_Confuse,
		ECP_Poison,
		ECP_Magnet,
		
		ECP_Max,
	};
		
	protected ParticleEmitter m_pEat = null;
	
	/// <summary>
	/// ECP_Max means no kind has been picked yet. GetPropType reports EIPT_None in that case.
	/// </summary>
	public EConcoleProp m_eCurrent = EConcoleProp.ECP_Max;
	
	public EPropType[] m_pMapTable = null;
	public Renderer[] m_pMeshes = null;
	
	public override void EditorFixComponents()
	{
		base.EditorFixComponents();
		m_eItemType = ItemBase.EItemType.EIT_ConsoleProp;
			
		// Both tables hold 7 entries, one for each EConcoleProp value below ECP_Max, in enum
		// order. Index 2 (ECP_Ice), for example, maps to EIPT_Grenede_Ice and IceMesh.
		m_pMapTable = new EPropType[7];
				
		m_pMapTable[0] = EPropType.EIPT_SupperNature;
		m_pMapTable[1] = EPropType.EIPT_Grenede_Fire;
		m_pMapTable[2] = EPropType.EIPT_Grenede_Ice;
		m_pMapTable[3] = EPropType.EIPT_Grenede_Stum;
		m_pMapTable[4] = EPropType.EIPT_Grenede_Confuse;
		m_pMapTable[5] = EPropType.EIPT_Grenede_Poison;
		m_pMapTable[6] = EPropType.EIPT_Magnet;
		
		m_pMeshes = new Renderer[7];
		// Each child is looked up by the path "<object name>/<child>". The children must exist,
		// because the renderer is read straight from the result.
		m_pMeshes[0] = GameObject.Find(this.gameObject.name + "/SupernatureMesh").renderer;
		m_pMeshes[1] = GameObject.Find(this.gameObject.name + "/FireMesh").renderer;
		m_pMeshes[2] = GameObject.Find(this.gameObject.name + "/IceMesh").renderer;
		m_pMeshes[3] = GameObject.Find(this.gameObject.name + "/StumMesh").renderer;
		m_pMeshes[4] = GameObject.Find(this.gameObject.name + "/ConfuseMesh").renderer;
		m_pMeshes[5] = GameObject.Find(this.gameObject.name + "/PoisonMesh").renderer;
		m_pMeshes[6] = GameObject.Find(this.gameObject.name + "/MagnetMesh").renderer;		
	}
	
	public override void FixComponents(OGameManager pOwner)
	{
		base.FixComponents(pOwner);
		
		// The explosion uses the owner's shared star emitter, which is moved to this item's
		// position whenever it fires.
		m_pEat = pOwner.m_pStarExplode;
		
		m_bCheckPlayer = true;
		m_bAttackable = false;
		m_fCheckHeightLow = 1.0f;
		m_fRadius = 0.6f;
		
	}	
	
	public override void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);
		
		this.transform.rotation = Quaternion.identity;
		
		foreach(Renderer r in m_pMeshes)
			r.enabled = false;
		
		// The integer Random.Range excludes its upper bound, so the kind is drawn from 0 to 6 and
		// always indexes both tables.
		m_eCurrent = (EConcoleProp)Random.Range(0, (int)EConcoleProp.ECP_Max);
		m_pMeshes[(int)m_eCurrent].enabled = true;
		
	}
	
	public override string GetNamePrefix()
	{
		return "consoleprop";
	}
	
	public override void NearPlayer(APlayer pPlayer)
	{
	}
	
	public override void HitPlayer(APlayer pPlayer)
	{		
		// The item explodes and leaves only if the player accepts the prop. On a refusal it stays
		// in play.
		if(pPlayer.EatConsoleProp(m_pMapTable[(int)m_eCurrent]))
		{		
			Explode();
		
			m_fBeforeGoneTime = 0.8f;
			m_eItemState = EItemState.EIS_BeforeGone;
		
			NetworkSendExplode();
		}
	}
	
	public override void Explode()
	{			
		m_pEat.transform.position = this.transform.position;
		m_pEat.Emit();
		
		foreach(Renderer r in m_pMeshes)
			r.enabled = false;	
		
	}
	
	public override void Gone()
	{		
		base.Gone();
		
		foreach(Renderer r in m_pMeshes)
			r.enabled = false;
	}

	public override void NetExplode()
	{
		Explode();
		
		m_fBeforeGoneTime = 0.8f;
		m_eItemState = EItemState.EIS_BeforeGone;	
	}
	
	public EPropType GetPropType()
	{
		if(m_eCurrent != EConcoleProp.ECP_Max)
			return m_pMapTable[(int)m_eCurrent];
		else
			return EPropType.EIPT_None;
	}
}
