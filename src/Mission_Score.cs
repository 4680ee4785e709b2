using UnityEngine;

/// <summary>
/// Score mission for single-player games. It is coherent, so across games its refresh events add to
/// the banked score.
/// </summary>
public class Mission_Score : IMissions
{
	public Mission_Score()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "score";

		m_eType = EMissionType.EMT_Score;
		m_bCorherentMission = true;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Score {0} pts", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( bMultiPlayer )
		{
			return false;
		}

		if( bOneGameMission )
		{
			// The per-grade rate itself grows with grade, so the target is roughly quadratic:
			// grade 4 gives a rate of 1300 and a target of 4*1300+1000 = 6200.
			float fMinus = 500.0f + iGrade * 200.0f;

			if( iGrade > 10 )
			{
				fMinus += iGrade * 50.0f;
			}

			m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * fMinus ) + 1000, 1000, 200000 );
		}
		else
		{
			// Across games: grade 3 gives 3*5000+5000 = 20000.
			m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 5000 ) + 5000, 5000, 1000000 );
		}

		m_sDescirb = string.Format( "Score {0} pts", m_iTarget );
		m_bOneGameMission = bOneGameMission;
		m_bMultiGameMission = bMultiPlayer;
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
