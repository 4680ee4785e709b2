/*
 * Defines the mission event and the base mission class. Init stores the owner and reloads saved
 * state. GenerateMission vets a candidate and lets a subclass pick the target, and events advance
 * progress through OnEventReceive. Game-lifecycle calls move progress between the live value and
 * the m_iOldProgress baseline, which keeps totals from finished games for missions spanning games
 * but rolls back an abandoned one.
 */
using UnityEngine;

/// <summary>
/// Constructors without a count report one occurrence to add; those with a count set m_bRefresh, so
/// the count replaces progress instead of adding to it.
/// </summary>
public struct SMissionEvent
{
	public int m_iCount;
	public bool m_bRefresh;
	/// <summary>
	/// Must equal the receiving mission's multiplayer flag, or the event is ignored.
	/// </summary>
	public bool m_bNetwork;

	public EPropType m_ePropInfo;
	public ItemBase.EItemType m_eItemInfo;
	public EMissionType m_eMissionType;

	public SMissionEvent( EMissionType eMission, bool bNetwork )
	{
		m_iCount = 1;
		m_ePropInfo = EPropType.EIPT_None;
		m_eMissionType = eMission;
		m_eItemInfo = ItemBase.EItemType.EIT_None;
		m_bRefresh = false;
		m_bNetwork = bNetwork;
	}

	public SMissionEvent( EMissionType eMission, EPropType eProp, bool bNetwork )
	{
		m_iCount = 1;
		m_ePropInfo = eProp;
		m_eMissionType = eMission;
		m_eItemInfo = ItemBase.EItemType.EIT_None;
		m_bRefresh = false;
		m_bNetwork = bNetwork;
	}

	public SMissionEvent( EMissionType eMission, ItemBase.EItemType eItem, bool bNetwork )
	{
		m_iCount = 1;
		m_ePropInfo = EPropType.EIPT_None;
		m_eMissionType = eMission;
		m_eItemInfo = eItem;
		m_bRefresh = false;
		m_bNetwork = bNetwork;
	}

	public SMissionEvent( EMissionType eMission, int iCount, bool bNetwork )
	{
		m_iCount = iCount;
		m_ePropInfo = EPropType.EIPT_None;
		m_eMissionType = eMission;
		m_eItemInfo = ItemBase.EItemType.EIT_None;
		m_bRefresh = true;
		m_bNetwork = bNetwork;
	}

	public SMissionEvent( EMissionType eMission, int iCount, EPropType eProp, bool bNetwork )
	{
		m_iCount = iCount;
		m_ePropInfo = eProp;
		m_eMissionType = eMission;
		m_eItemInfo = ItemBase.EItemType.EIT_None;
		m_bRefresh = true;
		m_bNetwork = bNetwork;
	}

	public SMissionEvent( EMissionType eMission, int iCount, ItemBase.EItemType eItem, bool bNetwork )
	{
		m_iCount = iCount;
		m_ePropInfo = EPropType.EIPT_None;
		m_eMissionType = eMission;
		m_eItemInfo = eItem;
		m_bRefresh = true;
		m_bNetwork = bNetwork;
	}
}

public class IMissions
{
	public EMissionType m_eType;

	public int m_iGrade;
	public int m_iProgress;
	public int m_iTarget;

	public bool m_bOneGameMission;
	public bool m_bMultiGameMission;
	public bool m_bCompleted;
	/// <summary>
	/// Set at game end from m_bCompleted; until then, OnGameNotFinish can still undo a completion.
	/// </summary>
	public bool m_bRealCompleted;
	public bool m_bCanBeFinal;

	public OMissionManager m_pOwner;

	/// <summary>
	/// Coherent missions track a running value; for those spanning games, refresh counts are added
	/// to the banked baseline.
	/// </summary>
	public bool m_bCorherentMission;
	public int m_iOldProgress;

	public string m_sDescirb = "what is it?";
	/// <summary>
	/// -1 means the mission holds no slot; zero or more is its index in the owner's current
	/// missions.
	/// </summary>
	public int m_iMissionIndex = -1;

	public string m_sSaveString = "mission";

	public IMissions()
	{
	}

	public virtual void Init( OMissionManager pOwner )
	{
		m_pOwner = pOwner;

		// Load reads keys built from m_sSaveString and may write into the owner's slots. So
		// subclasses set the key and type before calling this, and the owner is set here before
		// Load runs.
		Load();
	}

	public virtual void Load()
	{
		m_iMissionIndex			= PlayerPrefs.GetInt( "missiondata_" + m_sSaveString + "_index", -1 );
		m_bOneGameMission		= PlayerPrefs.GetInt( "missiondata_" + m_sSaveString + "_onegame", 0 ) == 1;
		m_bMultiGameMission		= PlayerPrefs.GetInt( "missiondata_" + m_sSaveString + "_multigame", 0 ) == 1;
		m_bCompleted			= PlayerPrefs.GetInt( "missiondata_" + m_sSaveString + "_complete", 0 ) == 1;
		m_bRealCompleted		= m_bCompleted;
		m_iGrade				= PlayerPrefs.GetInt( "missiondata_" + m_sSaveString + "_grade", -1 );
		m_iTarget				= PlayerPrefs.GetInt( "missiondata_" + m_sSaveString + "_target", -1 );
		m_iProgress				= PlayerPrefs.GetInt( "missiondata_" + m_sSaveString + "_progress", -1 );
		// For missions that span games, the saved total (written at a game end) is the baseline:
		// refresh events add to it and an unfinished game rolls back to it.
		m_iOldProgress			= !m_bOneGameMission ? m_iProgress : 0;

		if( m_iMissionIndex > -1 )
		{
			m_pOwner.m_pCurrentMissions[ m_iMissionIndex ] = this;
		}
	}

	public virtual void Save()
	{
		PlayerPrefs.SetInt( "missiondata_" + m_sSaveString + "_index", m_iMissionIndex );
		PlayerPrefs.SetInt( "missiondata_" + m_sSaveString + "_onegame", m_bOneGameMission ? 1 : 0 );
		PlayerPrefs.SetInt( "missiondata_" + m_sSaveString + "_multigame", m_bMultiGameMission ? 1 : 0 );
		PlayerPrefs.SetInt( "missiondata_" + m_sSaveString + "_complete", m_bCompleted ? 1 : 0 );
		PlayerPrefs.SetInt( "missiondata_" + m_sSaveString + "_grade", m_iGrade );
		PlayerPrefs.SetInt( "missiondata_" + m_sSaveString + "_target", m_iTarget );
		PlayerPrefs.SetInt( "missiondata_" + m_sSaveString + "_progress", m_iProgress );

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Rejects a candidate that is already active, unfit for a final slot, final in multiplayer,
	/// reported as a duplicate by the owner's HasSameMission, or of the same type as any of the
	/// three previous missions; only then does the subclass choose a target.
	/// </summary>
	public bool GenerateMission( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( m_iMissionIndex > -1 )
		{
			return false;
		}

		if( !m_bCanBeFinal && bFinalMission )
		{
			return false;
		}

		if( bFinalMission && bMultiPlayer )
		{
			return false;
		}

		if( m_pOwner.HasSameMission( this ) )
		{
			return false;
		}

		for( int i = 0; i < 3; ++i )
		{
			if( m_pOwner.m_pOldMissions[ i ] != null && m_eType == m_pOwner.m_pOldMissions[i].m_eType )
			{
				return false;
			}
		}

		bool bResult = GenerateMissionInner( iGrade, bOneGameMission, bFinalMission, bMultiPlayer, iMissionIndex );

		if( bResult )
		{
			// A new mission starts from nothing: the baseline of an earlier mission of this kind
			// (or the -1 of an empty profile) must not carry over.
			m_iOldProgress = 0;
			RecoardCache();
		}

		return bResult;
	}

	public virtual bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		return false;
	}

	/// <summary>
	/// One-game missions reset both progress and baseline; coherent multi-game missions return to
	/// the banked baseline.
	/// </summary>
	public virtual void OnGameRestart()
	{
		if( m_bOneGameMission )
		{
			m_iProgress = 0;
			m_iOldProgress = 0;
		}

		if( m_bCorherentMission && !m_bOneGameMission )
		{
			m_iProgress = m_iOldProgress;
		}
	}

	/// <summary>
	/// For an abandoned game, a completion not yet confirmed by OnGameEnd is cleared and multi-game
	/// progress falls back to the baseline: with baseline 3 and progress 5, progress becomes 3
	/// again.
	/// </summary>
	public virtual void OnGameNotFinish()
	{
		if( m_bOneGameMission )
		{
			m_iProgress = 0;
		}

		if( !m_bRealCompleted )
		{
			m_bCompleted = false;

			if( !m_bOneGameMission )
			{
				m_iProgress = m_iOldProgress;
			}
		}
	}

	/// <summary>
	/// Confirms any completion and banks multi-game progress as the new baseline.
	/// </summary>
	public virtual void OnGameEnd( EResultType eGameResult )
	{
		if( m_bCompleted )
		{
			m_bRealCompleted = true;
		}

		if( m_bCorherentMission && !m_bOneGameMission )
		{
			m_iOldProgress = m_iProgress;
		}

		if( !m_bOneGameMission )
		{
			m_iOldProgress = m_iProgress;
		}
	}

	public virtual void OnEventReceive( SMissionEvent sEvent )
	{
		// Drops events of another type, events for an inactive or already completed mission, and
		// events from the other network mode.
		if( sEvent.m_eMissionType != m_eType ||  m_iMissionIndex < 0 || m_bCompleted || sEvent.m_bNetwork != m_bMultiGameMission )
		{
			return;
		}

		OnEventReceiveInner( sEvent );
	}

	public void OnEventReceiveInner( SMissionEvent sEvent )
	{
		if( sEvent.m_bRefresh )
		{
			if( m_bCorherentMission && !m_bOneGameMission )
			{
				// Example: a banked 1200 points plus a refresh of 300 in this game gives 1500.
				m_iProgress = m_iOldProgress + sEvent.m_iCount;
			}
			else
			{
				m_iProgress = sEvent.m_iCount;
			}
		}
		else
		{
			m_iProgress += sEvent.m_iCount;
		}

		// Progress is capped at the target. Because the completed flag makes OnEventReceive drop
		// later events, the owner is notified once per completion through that path.
		if( m_iProgress >= m_iTarget )
		{
			m_iProgress = m_iTarget;
			m_bCompleted = true;
			m_pOwner.OnMissionComplete( m_iMissionIndex );
		}
	}

	public virtual bool IsCompleted()
	{
		return m_bCompleted;
	}

	public virtual string GetDiscribe()
	{
		// Example: "Perform 8 dashes in 1 game. (3/8)" while the mission is in progress.
		return m_bCompleted ? m_sDescirb + ( m_bOneGameMission ? " in 1 game." : "." ) + " (Completed!)" :
			m_sDescirb + ( m_bOneGameMission ? " in 1 game." : "." ) + " (" + m_iProgress.ToString() + "/" + m_iTarget.ToString() + ")";
	}

	public virtual void RecoardCache()
	{
		m_pOwner.RecordCache( (int)m_eType, m_bOneGameMission ? 1 : 0, -1 );
	}

	public virtual string GetMissionFlashString()
	{
		System.IFormatProvider pFormat = System.Globalization.CultureInfo.InvariantCulture;

		// The fields are the enum name, a mode code (0 single-player multi-game, 1 single-player
		// one-game, 2 multiplayer multi-game, 3 multiplayer one-game), progress (shown as the
		// target once completed), the target, and the item name. Invariant culture keeps the
		// digits plain.
		return m_eType.ToString() + "," + ( m_bMultiGameMission ? ( m_bOneGameMission ? "3" : "2" ) : ( m_bOneGameMission ? "1" : "0" ) ) + "," + ( m_bCompleted ? m_iTarget.ToString( pFormat ) : m_iProgress.ToString( pFormat ) ) + "," + m_iTarget.ToString( pFormat ) + "," + GetItemName();
	}

	public virtual string GetItemName()
	{
		return "Nothing";
	}
}
