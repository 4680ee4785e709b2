/*
 * Int-backed mission goal kinds, from surviving and destroying targets to scoring and item use.
 * EMT_None is zero, and EMT_Max counts the entries declared before it.
 */
using UnityEngine;

public enum EMissionType : int
{
	EMT_None,
	EMT_SurviveSec,
	EMT_DestroyPlane,
	EMT_DestroyTurret,
	EMT_NearMissRocket,
	EMT_SurviveNoDamage,//SurviveDuration
	EMT_DefeatAI,
	EMT_ScoreNoCoin,
	EMT_ScoreNoItemUse,//Score
	EMT_Dash,
	EMT_Play,
	EMT_Score,
	EMT_PickupItem,
	EMT_UseItem,
	EMT_HitAI,
	EMT_DestoryRocket,
	EMT_Max	
}
