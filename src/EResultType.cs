/*
 * Int-backed end-of-match result kinds for single-player, master-mode, online and native dual
 * play.
 */
using UnityEngine;

public enum EResultType : int
{
	ERT_SinglePlayer,
	ERT_MasterMode,
	ERT_Win,
	ERT_Lose,
	ERT_Deuce,
	ERT_Disconnet,
	ERT_NativeDeul1P,
	ERT_NativeDeul2P,
	ERT_NativeDeulDeuce
}
