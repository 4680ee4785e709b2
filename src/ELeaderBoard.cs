/*
 * Byte-backed leaderboard identifiers; ELB_Max is five, the number of boards declared before it.
 */
using UnityEngine;

public enum ELeaderBoard : byte
{
	ELB_bestscore,
	ELB_most_coins,
	ELB_survival_mode,
	ELB_bestscore_multi,
	ELB_win,
	ELB_Max
}
