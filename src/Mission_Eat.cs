/*
 * Sets up a mission to pick up a target number of one kind of item, with the kind chosen at
 * random. GenerateMissionInner picks the kind and the target from a pool that depends on the
 * multiplayer and one-game flags. Save and Load store the kind in PlayerPrefs beside the base
 * class's own data. Init rebuilds the description from the kind and target as they stand when it
 * runs. OnEventReceive passes on only events for the chosen kind.
 */
using UnityEngine;
using System;

public class Mission_Eat : IMissions
{
	/// <summary>
	/// Holds an ItemBase.EItemType value as an int; -1 means no kind is chosen, and Load also falls
	/// back to -1 when nothing is saved.
	/// </summary>
	public int m_iItemType = -1;

	public Mission_Eat()
	{
	}

	//====================================================
	public override void Init(OMissionManager pOwner)
	{
		// Load and Save build their PlayerPrefs keys from this string, giving the key
		// missiondata_eat_itemtype.
		m_sSaveString = "eat";
		m_eType = EMissionType.EMT_PickupItem;
		
		base.Init(pOwner);

		m_bCanBeFinal = true;

		//describ
		string[] itemname = new string[] {"Chicken Drumstick","Medic Kit","Golden Star","Supply Crate","Gift Box"};

		// Maps the stored kind to an index into itemname; any kind not matched below, EIT_Bird or
		// -1 for example, keeps index 0 and reads as Chicken Drumstick.
		int id = 0;
		if((ItemBase.EItemType)m_iItemType == ItemBase.EItemType.EIT_FirstAid)
		{
			id = 1;
		}
		else if((ItemBase.EItemType)m_iItemType == ItemBase.EItemType.EIT_Star)
		{
			id = 2;
		}
		else if((ItemBase.EItemType)m_iItemType == ItemBase.EItemType.EIT_Case)
		{
			id = 3;
		}
		else if((ItemBase.EItemType)m_iItemType == ItemBase.EItemType.EIT_XmasBox)
		{
			id = 4;
		}

		// The plural "s" is added only when the target is above 1, so a target of 3 with a Medic
		// Kit gives "Pickup 3 Medic Kits".
		m_sDescirb = string.Format("Pickup {0} {1}{2}",m_iTarget,itemname[id],(m_iTarget > 1 ? "s" : string.Empty));
	}
	
	//====================================================
	public	override void Load()
	{
		// The kind is read before base.Load runs.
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
		ItemBase.EItemType[] itemlist = null;
		string[] itemnamelist = null;

		if(bMultiPlayer)
		{
			if(bOneGameMission)
			{
				// The one-game multiplayer pool leaves out the Supply Crate; itemlist and
				// itemnamelist must stay aligned index by index, because one random id reads both.
				itemlist = new ItemBase.EItemType[4];
				itemnamelist = new string[4];

				itemlist[0] = ItemBase.EItemType.EIT_Bird;
				itemlist[1] = ItemBase.EItemType.EIT_FirstAid;
				itemlist[2] = ItemBase.EItemType.EIT_XmasBox;
				itemlist[3] = ItemBase.EItemType.EIT_Star;
				
				itemnamelist[0] = "Chicken Drumstick";
				itemnamelist[1] = "Medic Kit";
				itemnamelist[2] = "Gift Box";
				itemnamelist[3] = "Golden Star";

				// With int arguments, Random.Range leaves out the upper bound, so id runs from 0
				// to Length - 1.
				int id = UnityEngine.Random.Range(0,itemlist.Length);
				m_iItemType = (int)itemlist[id];

				// Adds one to the target per ten grades, clamped to 1..3: grade 0 gives 1, grade
				// 15 gives floor(1.5)+1 = 2, and grade 25 or higher gives 3.
				m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.1f) + 1,1,3);
				
				//describ
				m_sDescirb = string.Format("Pickup {0} {1}{2}",m_iTarget,itemnamelist[id],(m_iTarget > 1 ? "s" : string.Empty));
			}
			else
			{
				// The multi-game pool holds all five kinds, in the same order as the name table in
				// Init.
				itemlist = new ItemBase.EItemType[5];
				itemnamelist = new string[5];

				itemlist[0] = ItemBase.EItemType.EIT_Bird;
				itemlist[1] = ItemBase.EItemType.EIT_FirstAid;
				itemlist[2] = ItemBase.EItemType.EIT_Star;
				itemlist[3] = ItemBase.EItemType.EIT_Case;
				itemlist[4] = ItemBase.EItemType.EIT_XmasBox;
				
				itemnamelist[0] = "Chicken Drumstick";
				itemnamelist[1] = "Medic Kit";
				itemnamelist[2] = "Golden Star";
				itemnamelist[3] = "Supply Crate";
				itemnamelist[4] = "Gift Box";

				int id = UnityEngine.Random.Range(0,itemlist.Length);
				m_iItemType = (int)itemlist[id];

				// Grade 0 gives 1, which the clamp raises to 2; grade 20 gives floor(4)+1 = 5;
				// from grade 35 the result reaches the cap of 8.
				m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.2f) + 1,2,8);
				
				//describ
				m_sDescirb = string.Format("Pickup {0} {1}",m_iTarget,itemnamelist[id]);
			}
		}
		else if(bOneGameMission)
		{
			// The single-player one-game pool has three kinds and leaves out the Golden Star and
			// the Supply Crate.
			itemlist = new ItemBase.EItemType[3];
			itemnamelist = new string[3];

			itemlist[0] = ItemBase.EItemType.EIT_Bird;
			itemlist[1] = ItemBase.EItemType.EIT_FirstAid;
			itemlist[2] = ItemBase.EItemType.EIT_XmasBox;
			
			itemnamelist[0] = "Chicken Drumstick";
			itemnamelist[1] = "Medic Kit";
			itemnamelist[2] = "Gift Box";

			//random
			int id = UnityEngine.Random.Range(0,itemlist.Length);
			m_iItemType = (int)itemlist[id];

			m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.1f) + 1,1,3);
			
			//describ
			m_sDescirb = string.Format("Pickup {0} {1}{2}",m_iTarget,itemnamelist[id],(m_iTarget > 1 ? "s" : string.Empty));
		}
		else
		{
			itemlist = new ItemBase.EItemType[5];
			itemnamelist = new string[5];

			itemlist[0] = ItemBase.EItemType.EIT_Bird;
			itemlist[1] = ItemBase.EItemType.EIT_FirstAid;
			itemlist[2] = ItemBase.EItemType.EIT_Star;
			itemlist[3] = ItemBase.EItemType.EIT_Case;
			itemlist[4] = ItemBase.EItemType.EIT_XmasBox;
			
			itemnamelist[0] = "Chicken Drumstick";
			itemnamelist[1] = "Medic Kit";
			itemnamelist[2] = "Golden Star";
			itemnamelist[3] = "Supply Crate";
			itemnamelist[4] = "Gift Box";

			int id = UnityEngine.Random.Range(0,itemlist.Length);
			m_iItemType = (int)itemlist[id];

			m_iTarget = Mathf.Clamp(Mathf.FloorToInt(iGrade * 0.2f) + 1,2,8);
			
			//describ
			m_sDescirb = string.Format("Pickup {0} {1}",m_iTarget,itemnamelist[id]);
		}

		//some flag
		m_bOneGameMission = bOneGameMission;
		// These flags and the index are kept for RecoardCache and the base class; progress and
		// completion are reset, so a fresh mission starts at zero.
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
		// Events for any other item kind are dropped here, so only pickups of the chosen kind
		// reach the base class's progress handling.
		if(m_iItemType != (int)sEvent.m_eItemInfo)
			return;

		base.OnEventReceive(sEvent);
	}

	//------------------------------
	public override void RecoardCache()
	{
		// Passes the mission type, the one-game flag as 1 or 0, and the item kind.
		m_pOwner.RecordCache((int)m_eType,(m_bOneGameMission ? 1 : 0),m_iItemType);
	}

	//--------------------------------
	public override string GetItemName()
	{
		// Returns the enum member's name, not the display name used in the description.
		return ((ItemBase.EItemType)m_iItemType).ToString();
	}
}
