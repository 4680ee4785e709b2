/*
 * Sets up a mission to use one prop kind a target number of times, chosen at random from nine
 * kinds. Unlike the hit mission, it can be generated in multiplayer, where the targets grow more
 * slowly with grade. The prop kind is stored as an int through a byte cast and saved to
 * PlayerPrefs. It also indexes the prop manager's list to get the display name. The mission is
 * marked so it cannot be the final one.
 */
using UnityEngine;
using System;

public class Mission_UseItem : IMissions
{
	public int m_iItemType = -1;

	public Mission_UseItem()
	{
	}

	//====================================================	
	public override void Init(OMissionManager pOwner)
	{
		m_sSaveString = "useitem";
		m_eType = EMissionType.EMT_UseItem;
		
		base.Init(pOwner);

		// m_bCanBeFinal is false for this mission.
		m_bCanBeFinal = false;

		if(m_iItemType >= 0 && StaticInfo.m_pPropManager.m_pAllProps[m_iItemType] != null)
		{
			m_sDescirb = string.Format("Use {0} {1}{2}",m_iTarget,StaticInfo.m_pPropManager.m_pAllProps[m_iItemType].m_sName,(m_iTarget > 1 ? "s" : string.Empty));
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
		//item type
		EPropType[] eItems = new EPropType[9];

		eItems[0] = EPropType.EIPT_Grenede_Fire;
		eItems[1] = EPropType.EIPT_Grenede_Ice;
		eItems[2] = EPropType.EIPT_Grenede_Flash;
		eItems[3] = EPropType.EIPT_Grenede_Confuse;
		eItems[4] = EPropType.EIPT_Grenede_Poison;
		eItems[5] = EPropType.EIPT_Grenede_Stum;
		eItems[6] = EPropType.EIPT_Magnet;
		// The pool has seven grenade and magnet entries plus two more props; id picks one of the
		// nine at random.
		eItems[7] = EPropType.EIPT_SupperNature;
		eItems[8] = EPropType.EIPT_ParidiseBird;

		//random
		int id = UnityEngine.Random.Range(0,eItems.Length);
		m_iItemType = (byte)eItems[id];

		if(bMultiPlayer)
		{
			if(bOneGameMission)
			{
				// Grade 0 gives 1, and from grade 25 floor(4)+1 reaches the cap of 5.
				m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.16f) + 1,1,5);
			}
			else
			{
				// Grade 0 gives 3, grade 10 gives floor(4.8)+3 = 7, and from grade 25 floor(12)+3
				// reaches the cap of 15.
				m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.48f) + 3,3,15);
			}
		}
		else
		{
			//target
			if(bOneGameMission)
			{
				// Single player grows faster than multiplayer: from grade 20 floor(4)+1 already
				// reaches the cap of 5.
				m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.2f) + 1,1,5);
			}
			else
			{
				// Grade 0 gives 3, and from grade 20 floor(12)+3 reaches the cap of 15.
				m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.6f) + 3,3,15);
			}
		}

		//describ
		m_sDescirb = string.Format("Use {0} {1}{2}",m_iTarget,StaticInfo.m_pPropManager.m_pAllProps[m_iItemType].m_sName,(m_iTarget > 1 ? "s" : string.Empty));
		
		//some flag
		m_bOneGameMission = bOneGameMission;
		m_bMultiGameMission = bMultiPlayer;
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
		// Only uses of the chosen prop reach the base class; the byte cast matches how the kind
		// was stored.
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
