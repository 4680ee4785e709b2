using UnityEngine;

/// <summary>
/// Survival-time mission for a single game, allowed in both single-player and multiplayer; it is
/// coherent, and its target is in seconds.
/// </summary>
public class Mission_SurviveSec : IMissions
{
	public Mission_SurviveSec()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "survivesec";

		m_eType = EMissionType.EMT_SurviveSec;
		m_bCorherentMission = true;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Survive for {0} secs", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( !bOneGameMission )
		{
			return false;
		}

		m_bOneGameMission = true;
		m_bMultiGameMission = bMultiPlayer;

		// Example: grade 3 gives 15+40 = 55; grade 0 gives 40, which is raised to 45; grade 28 or
		// more reaches 180.
		m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 5 ) + 40, 45, 180 );

		m_sDescirb = string.Format( "Survive for {0} secs", m_iTarget );
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
