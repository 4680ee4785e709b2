/*
 * Rocket-destruction mission that cannot be chosen as a final mission. GenerateMissionInner stores
 * the one-game and multiplayer flags first and then branches on them. Its multiplayer multipliers
 * are 0.8 times the single-player ones.
 */
using UnityEngine;

public class Mission_DestoryRocket : IMissions
{
	public Mission_DestoryRocket()
		: base()
	{

	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "destoryrocket";

		m_eType = EMissionType.EMT_DestoryRocket;

		base.Init( pOwner );

		// Set after base.Init, so saved state cannot change it; GenerateMission refuses final
		// slots while this is false.
		m_bCanBeFinal = false;

		m_sDescirb = string.Format( "Destory {0} V-9 Rocket{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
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
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.25f ) + 1, 1, 6 );
			}
			else
			{
				// Example: grade 10 over several games gives floor(5)+2 = 7; grade 0 gives 2,
				// which is raised to the minimum of 3.
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.5f ) + 2, 3, 30 );
			}
		}

		m_sDescirb = string.Format( "Destory {0} V-9 Rocket{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
