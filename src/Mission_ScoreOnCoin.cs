using UnityEngine;

/// <summary>
/// Score-without-coins mission, limited to single-player one-game missions. Its target curve
/// matches the no-item score mission and is gentler than the plain score mission's.
/// </summary>
public class Mission_ScoreOnCoin : IMissions
{
	public Mission_ScoreOnCoin()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "scorenocoin";

		m_eType = EMissionType.EMT_ScoreNoCoin;
		m_bCorherentMission = true;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Score {0} pts without collecting any coins", m_iTarget );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( bOneGameMission && !bMultiPlayer )
		{
			float fMinus = 500.0f + iGrade * 150.0f;

			if( iGrade > 10 )
			{
				fMinus += iGrade * 50.0f;
			}

			// Example: grade 12 gives a rate of 500+1800+600 = 2900 and a target of 12*2900+500 =
			// 35300, inside the 500 to 150000 range.
			m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * fMinus ) + 500, 500, 150000 );
		}
		else
		{
			return false;
		}

		m_sDescirb = string.Format( "Score {0} pts without collecting any coins", m_iTarget );
		m_bOneGameMission = true;
		m_bMultiGameMission = false;
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
