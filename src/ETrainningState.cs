/*
 * Defines the training hint messages and the ordered steps of the training flow, from none through
 * move, dash, bird, bomb and storm to over.
 */
using UnityEngine;

public enum ETrainningHint : int
{
	ETH_PlaneComing,
	ETH_TimeToShoot,
	ETH_SkyStormerComing,
	ETH_TrainOver
}
public enum ETrainningState : int
{
	ETS_None,
	ETS_Move,
	ETS_MoveJoystick,
	ETS_Dash,
	ETS_Bird,
	ETS_Bomb,
	ETS_SkyStormWarning,
	ETS_SkyStorm,
	ETS_Over
}
