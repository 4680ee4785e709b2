using UnityEngine;

/// <summary>
/// Fighter-destruction mission whose target rises with grade. Its multiplayer multipliers are 0.8
/// times the single-player ones, with a much steeper curve when progress spans games.
/// </summary>
public class Mission_DestroyPlane : IMissions
{
	public Mission_DestroyPlane()
		: base()
	{
	}

	public override void Init( OMissionManager pOwner )
	{
		m_sSaveString = "destroyplane";

		m_eType = EMissionType.EMT_DestroyPlane;

		base.Init( pOwner );

		// This mission may fill a final slot.
		m_bCanBeFinal = true;

		m_sDescirb = string.Format( "Destory {0} HE-113 Fighter{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
	}

	public override bool GenerateMissionInner( int iGrade, bool bOneGameMission, bool bFinalMission, bool bMultiPlayer, int iMissionIndex )
	{
		m_bOneGameMission = bOneGameMission;
		m_bMultiGameMission = bMultiPlayer;


		if( bMultiPlayer )
		{
			if( m_bOneGameMission )
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.4f ) + 1, 2, 15 );
			}
			else
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 1.6f ) + 4, 5, 60 );
			}
		}
		else
		{
			if( m_bOneGameMission )
			{
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 0.5f ) + 1, 2, 15 );
			}
			else
			{
				// Example: grade 7 gives floor(14)+4 = 18, within the 5 to 60 range; grade 28 or
				// more reaches the cap of 60.
				m_iTarget = Mathf.Clamp( Mathf.FloorToInt( iGrade * 2.0f ) + 4, 5, 60 );
			}
		}

		m_sDescirb = string.Format( "Destory {0} HE-113 Fighter{1}", m_iTarget, m_iTarget > 1 ? "s" : string.Empty );
		m_iMissionIndex = iMissionIndex;
		m_iProgress = 0;

		m_bCompleted = false;
		m_bRealCompleted = false;

		return true;
	}
}
