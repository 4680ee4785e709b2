/*
 * Sets up a single-player mission to hit the AI opponent a target number of times with one prop
 * kind, chosen at random from seven. The kind is an EPropType value, stored as an int through a
 * byte cast. It is saved to PlayerPrefs and used as an index into the prop manager's list to get
 * the display name. OnEventReceive passes on only events whose prop matches.
 */
using UnityEngine;
using System;

public class Mission_HitAI : IMissions
{
	public int m_iItemType = -1;

	public Mission_HitAI()
	{
	}

	//====================================================	
	public override void Init(OMissionManager pOwner)
	{
		m_sSaveString = "hitai";
		m_eType = EMissionType.EMT_HitAI;
		
		base.Init(pOwner);

		m_bCanBeFinal = true;

		// The description is rebuilt only when a kind is set and the prop manager has an entry for
		// it; otherwise m_sDescirb keeps its earlier value.
		if(m_iItemType >= 0 && StaticInfo.m_pPropManager.m_pAllProps[m_iItemType] != null)
		{
			m_sDescirb = string.Format("Hit Sky Stormer with {0} {1}{2}",m_iTarget,StaticInfo.m_pPropManager.m_pAllProps[m_iItemType].m_sName,(m_iTarget > 1 ? "s" : string.Empty));
		}
	}
	
	//====================================================
	public	override void Load()
	{
		m_iItemType = PlayerPrefs.GetInt("missiondata_" + m_sSaveString + "_itemtype",-1);
		
		base.Load();
	}
	
	//====================================================
	public	override void Save()
	{
		PlayerPrefs.SetInt("missiondata_" + m_sSaveString + "_itemtype",m_iItemType);

		base.Save();
	}
	
	//====================================================
	public	override bool GenerateMissionInner(int iGrade,bool bOneGameMission,bool bFinalMission,bool bMultiPlayer,int iMissionIndex)
	{
		//no multiplayer mission hit ai.
		if(bMultiPlayer)
			return false;

		//item type
		EPropType[] eItems = new EPropType[7];

		// The pool holds six grenade kinds and the magnet; id picks one of them at random.
		eItems[0] = EPropType.EIPT_Grenede_Fire;
		eItems[1] = EPropType.EIPT_Grenede_Ice;
		eItems[2] = EPropType.EIPT_Grenede_Flash;
		eItems[3] = EPropType.EIPT_Grenede_Confuse;
		eItems[4] = EPropType.EIPT_Grenede_Poison;
		eItems[5] = EPropType.EIPT_Grenede_Stum;
		eItems[6] = EPropType.EIPT_Magnet;

		//random
		int id = UnityEngine.Random.Range(0,eItems.Length);
		// The byte cast keeps the value in 0..255, and that value then indexes m_pAllProps
		// directly.
		m_iItemType = (byte)eItems[id];

		//target
		if(bOneGameMission)
		{
			// For one game, grade 0 gives 1, grade 10 gives 3, and from grade 15 the target stays
			// at 4.
			m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.2f) + 1,1,4);
		}
		else
		{
			// Across games, grade 0 gives 3, grade 5 gives floor(3)+3 = 6, and from grade 15 the
			// target stays at 12.
			m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.6f) + 3,3,12);
		}

		//describ
		m_sDescirb = string.Format("Hit Sky Stormer with {0} {1}{2}",m_iTarget,StaticInfo.m_pPropManager.m_pAllProps[m_iItemType].m_sName,(m_iTarget > 1 ? "s" : string.Empty));
		
		//some flag
		m_bOneGameMission = bOneGameMission;
		m_iMissionIndex = iMissionIndex;
		
		//current progress
		m_iProgress = 0;
		
		//some refresh
		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}

	//----------------------------
	public override void OnEventReceive(SMissionEvent sEvent)
	{
		// The prop is cast to byte in the same way as at generation, so the stored value and the
		// event value compare alike.
		if(m_iItemType != (byte)sEvent.m_ePropInfo)
			return;

		base.OnEventReceive(sEvent);
	}

	//------------------------------
	public override void RecoardCache()
	{
		m_pOwner.RecordCache((int)m_eType,(m_bOneGameMission ? 1 : 0),m_iItemType);
	}

	//--------------------------------
	public override string GetItemName()
	{
		return ((EPropType)m_iItemType).ToString();
	}
}
