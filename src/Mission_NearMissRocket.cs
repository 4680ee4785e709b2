using UnityEngine;

/// <summary>
/// Near-miss mission using the same target formulas as rocket destruction, but it can be a final
/// mission. GenerateMissionInner records the mode flags, picks the target from grade and mode, and
/// resets progress and both completion flags.
/// </summary>
public class Mission_NearMissRocket : IMissions
{
	public Mission_NearMissRocket()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "nearmissrocket";

		m_eType = EMissionType.EMT_NearMissRocket;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Have a near miss with {0} V-9 Rocket{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		m_bOneGameMission = bOneGameMission;
		m_bMultiGameMission = bMultiPlayer;

		if( bMultiPlayer )
		{
			if( m_bOneGameMission )
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.2f ) + 1, 1, 6 );
			}
			else
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.4f ) + 2, 3, 30 );
			}
		}
		else
		{
			if( m_bOneGameMission )
			{
				// Example: grade 9 in single-player one-game mode gives floor(2.25)+1 = 3; grade
				// 20 or more reaches the cap of 6.
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.25f ) + 1, 1, 6 );
			}
			else
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.5f ) + 2, 3, 30 );
			}
		}


		m_sDescirb = string.Format( "Have a near miss with {0} V-9 Rocket{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
