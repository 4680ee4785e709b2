using UnityEngine;

/// <summary>
/// No-damage-for-a-time mission, valid only as a single-player one-game mission; it marks itself
/// coherent before saved state is loaded.
/// </summary>
public class Mission_NoDamage : IMissions
{
	public Mission_NoDamage()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "nodamage";

		m_eType = EMissionType.EMT_SurviveNoDamage;
		m_bCorherentMission = true;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Take no damage for {0} secs", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( bOneGameMission && !bMultiPlayer )
		{
			// FloorToInt leaves an int unchanged, so the target is grade + 10 seconds: grade 12
			// gives 22, and grade 35 or more is capped at 45.
			m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade ) + 10, 10, 45 );
		}
		else
		{
			return false;
		}

		m_sDescirb = string.Format( "Take no damage for {0} secs", m_iTarget );
		m_bOneGameMission = true;
		m_bMultiGameMission = false;
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
