/*
 * Byte-backed kinds of network message, from ready and launch through position and pause to
 * surrender and airship spawn. Their values follow declaration order.
 */
using UnityEngine;

public enum ENetSendCase : byte
{
	ENSC_Ready,
	ENSC_Launch,
	ENSC_SyncNetworkID,
	ENSC_Explode,
	ENSC_Pos,
	ENSC_PlayerKilled,
	ENSC_Pause,
	ENSC_PauseReady,
	ENCS_Surrender,
	ENCS_ChooseSever,
	ENCS_SendPlayerID,
	ENCS_SpawnAirship
}
