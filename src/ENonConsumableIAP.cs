/*
 * One non-consumable purchase kind; ENCIAP_Max, one, gives the count.
 */
using UnityEngine;

public enum ENonConsumableIAP : int
{
	ENCIAP_OuyaActivate,
	ENCIAP_Max
}
