/*
 * Dash-count mission. Init sets the save key and type before base.Init loads saved state.
 * GenerateMissionInner picks a target from the grade, using 0.8 times the single-player rate in
 * multiplayer and a far larger target when progress spans games.
 */
using UnityEngine;

public class Mission_Dash : IMissions
{
	public Mission_Dash()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "dash";

		m_eType = EMissionType.EMT_Dash;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Perform {0} dashes", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( bMultiPlayer )
		{
			if( bOneGameMission )
			{
				// Example: grade 10 in multiplayer gives floor(5.6)+1 = 6; grade 0 gives 1, which
				// is raised to the minimum of 3.
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.56f ) + 1, 3, 20 );
			}
			else
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 2.4f ) + 10, 15, 100 );
			}
		}
		else
		{
			if( bOneGameMission )
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.7f ) + 1, 3, 20 );
			}
			else
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 3.0f ) + 10, 15, 100 );
			}
		}

		m_sDescirb = string.Format( "Perform {0} dashes", m_iTarget );
		m_bOneGameMission = bOneGameMission;
		m_bMultiGameMission = bMultiPlayer;
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
