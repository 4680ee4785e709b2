using UnityEngine;

/// <summary>
/// Score-without-items mission, limited to single-player one-game missions and marked coherent
/// before saved state is loaded.
/// </summary>
public class Mission_ScoreOnItemUse : IMissions
{
	public Mission_ScoreOnItemUse()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "scorenoitemuse";

		m_eType = EMissionType.EMT_ScoreNoItemUse;

		m_bCorherentMission = true;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Score {0} pts with no items used", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		// Any other mode returns false, so GenerateMission rejects this mission.
		if( bOneGameMission && !bMultiPlayer )
		{
			float fMinus = 500.0f + iGrade * 150.0f;

			if( iGrade > 10 )
			{
				// Above grade 10 the rate gains another 50 per grade, which steepens the curve.
				fMinus += iGrade * 50.0f;
			}

			// Example: grade 2 gives a rate of 500+300 = 800 and a target of 2*800+500 = 2100.
			m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * fMinus ) + 500, 500, 150000 );
		}
		else
		{
			return false;
		}

		m_sDescirb = string.Format( "Score {0} pts with no items used", m_iTarget );
		m_bOneGameMission = true;
		m_bMultiGameMission = false;
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
