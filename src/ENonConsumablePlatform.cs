/*
 * Platforms for non-consumable purchases, iOS and Ouya; ENCP_Max is two.
 */
using UnityEngine;

public enum ENonConsumablePlatform : int
{
	ENCP_IOS,
	ENCP_Ouya,
	ENCP_Max
}
