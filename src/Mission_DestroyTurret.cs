using UnityEngine;

/// <summary>
/// Turret-destruction mission that is never offered as a final mission. Its target range is narrow:
/// 4 to 12 in one game and 8 to 24 across games.
/// </summary>
public class Mission_DestroyTurret : IMissions
{
	public Mission_DestroyTurret()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "destroyturret";

		m_eType = EMissionType.EMT_DestroyTurret;

		base.Init( pOwner );

		m_bCanBeFinal = false;

		m_sDescirb = string.Format( "Destory {0} turrets in the Battle Zeppelin", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		m_bOneGameMission = bOneGameMission;
		// The flags are stored before the branches, which read the stored one-game flag.
		m_bMultiGameMission = bMultiPlayer;


		if( bMultiPlayer )
		{
			if( m_bOneGameMission )
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.24f ) + 1, 4, 12 );
			}
			else
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.8f ) + 4, 8, 24 );
			}
		}
		else
		{
			if( m_bOneGameMission )
			{
				// Example: grade 20 single-player gives floor(6)+1 = 7; any grade below 10 yields
				// 3 or less and is raised to 4.
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.3f ) + 1, 4, 12 );
			}
			else
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 1.0f ) + 4, 8, 24 );
			}
		}

		m_sDescirb = string.Format( "Destory {0} turrets in the Battle Zeppelin", m_iTarget );
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
