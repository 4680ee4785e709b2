/*
 * Lists five target choices, with buffered variants kept as separate values.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public enum PhotonTargets
{
	All,
	Others,
	MasterClient,
	AllBuffered,
	OthersBuffered
}
