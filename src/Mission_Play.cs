using UnityEngine;

/// <summary>
/// Games-played mission, valid only for missions that span games and never for a final slot. Both
/// limits are checked here, and the false m_bCanBeFinal also enforces the final-slot one.
/// </summary>
public class Mission_Play : IMissions
{
	public Mission_Play()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "play";

		m_eType = EMissionType.EMT_Play;

		base.Init( pOwner );

		m_bCanBeFinal = false;

		m_sDescirb = string.Format( "Play {0} games", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( bOneGameMission || bFinalMission )
		{
			return false;
		}

		// Example: grade 10 gives floor(3)+1 = 4; grade 6 or below gives 1 or 2, which is raised
		// to 3.
		m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.3f ) + 1, 3, 10 );

		m_sDescirb = string.Format( "Play {0} games", m_iTarget );
		m_bOneGameMission = false;
		m_bMultiGameMission = bMultiPlayer;
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
