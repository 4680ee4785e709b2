/*
 * Edible pickup kinds with explicit int values; EEO_Max is two, the count of kinds before it.
 */
using UnityEngine;

public enum EEatObj : int
{
	EEO_Coin = 0,
	EEO_Xmas = 1,
	EEO_Max = 2,
}
