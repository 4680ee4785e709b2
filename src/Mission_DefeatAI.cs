/*
 * Defeat-AI mission offered only outside multiplayer; its target grows slowly with grade, at twice
 * the rate when progress spans several games.
 */
using UnityEngine;

public class Mission_DefeatAI : IMissions
{
	public Mission_DefeatAI()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "defeatai";

		m_eType = EMissionType.EMT_DefeatAI;

		base.Init( pOwner );

		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Defeat {0} Sky Stormer{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		if( bMultiPlayer )
		{
			// Returning false makes GenerateMission reject this mission for the requested slot.
			return false;
		}

		if( bOneGameMission )
		{
			// Example: grade 12 gives floor(1.2)+1 = 2, which also pluralises the description.
			m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.1f ) + 1, 1, 5 );
		}
		else
		{
			m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.2f ) + 2, 2, 10 );
		}

		m_sDescirb = string.Format( "Defeat {0} Sky Stormer{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
		m_bOneGameMission = bOneGameMission;
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
